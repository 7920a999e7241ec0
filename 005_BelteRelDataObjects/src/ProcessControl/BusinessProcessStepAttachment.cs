/*
 * Pairs a key with an attachment file name; BusinessProcessStep uses this type for both its
 * Attachments and WordTemplates lists, and the key starts as Guid.Empty.
 */
using System;

namespace BelteRel.DataObjects.ProcessControl
{
    public class BusinessProcessStepAttachment : IPrimaryKey
    {
        private Guid _DSN;
        private string _AttachmentFileName;

        public Guid DSN { get { return _DSN; } set { _DSN = value; } }
        public string AttachmentFileName { get { return _AttachmentFileName; } set { _AttachmentFileName = value; } }
    }
}
