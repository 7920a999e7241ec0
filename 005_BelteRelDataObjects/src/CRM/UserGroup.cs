using System;

namespace BelteRel.DataObjects.CRM
{
    /// <summary>
    /// A group of users (table Gruppen).
    /// </summary>
    public class UserGroup : IPrimaryKey
    {
        public Guid DSN { get; set; }
        public string GroupName { get; set; }
    }
}
