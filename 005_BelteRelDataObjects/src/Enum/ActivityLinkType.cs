/*
 * Explicit values 0 to 6 name the kinds of object an activity link can point to.
 */
using System;

namespace BelteRel.DataObjects.Enum
{
    public enum ActivityLinkType
    {
        Address = 0,
        Estate = 1,
        Activity = 2,
        Project = 3,
        Document = 4,
        Inquiry = 5,
        Contract = 6
    }
}
