/*
 * Notification severities numbered one to four, with Error first; zero has no member.
 */
using System;

namespace BelteRel.DataObjects.Enum
{
    public enum NotificationType
    {
        Error = 1,
        Warning,
        State,
        Information
    }
}
