using System;
using BelteRel.DataObjects.Enum;

namespace BelteRel.DataObjects.CRM
{
    /// <summary>
    /// How an address wants to be contacted (table ContactType).
    /// </summary>
    public class ContactType : IPrimaryKey
    {
        public Guid DSN { get; set; }
        public PreferredContactType Preferred { get; set; }
        public bool AllowedTelephone { get; set; }
        public bool AllowedEMail { get; set; }
        public bool AllowedLetter { get; set; }
        public bool AllowedFax { get; set; }
    }
}
