/*
 * Plain attachments are 1 and Word templates are 2; no member has value zero.
 */
using System;

namespace BelteRel.DataObjects.Enum
{
    public enum BusinessProcessStepAttachmentType
    {
        Attachment = 1,
        WordTemplate = 2
    }
}
