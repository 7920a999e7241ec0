/*
 * Plain data object for one activity record. It holds only properties and has no logic: Guid links
 * to related records, dates, costs and audit fields for the owner and the last modifier.
 */
using System;
using System.Collections.Generic;

namespace BelteRel.DataObjects.CRM
{
    /// <summary>
    /// An activity (table AKT) with the characteristics linked to it through AKTMKM.
    /// </summary>
    public class Activity : IPrimaryKey
    {
        public Guid DSN { get; set; }
        public string Identifier { get; set; }
        public string Subject { get; set; }
        public string Note { get; set; }
        public string Keywords1 { get; set; }
        public string Keywords2 { get; set; }
        /// <summary>
        /// Guid links are value types, so a link that is not set holds Guid.Empty, not null.
        /// </summary>
        public Guid ActivityTypeDSN { get; set; }
        public Guid Address1DSN { get; set; }
        public Guid Address2DSN { get; set; }
        public Guid EstateDSN { get; set; }
        public Guid ProjectDSN { get; set; }
        public Guid ContractDSN { get; set; }
        public Guid DocumentDSN { get; set; }
        public Guid ParentActivityDSN { get; set; }
        /// <summary>
        /// This is also a Guid link, even though its name does not end in DSN.
        /// </summary>
        public Guid PropertyAssist { get; set; }
        public bool Done { get; set; }
        /// <summary>
        /// Dates that are not set hold DateTime.MinValue, because DateTime cannot be null.
        /// </summary>
        public DateTime ActivityDateFrom { get; set; }
        public DateTime ActivityDateTo { get; set; }
        public DateTime Reminder { get; set; }
        public int Priority { get; set; }
        public double Costs { get; set; }
        public double Distance { get; set; }
        public string AuthorityDescription { get; set; }
        /// <summary>
        /// Owner and modifier are each stored twice: once as a Guid and once as a name.
        /// </summary>
        public DateTime Owned { get; set; }
        public DateTime Modified { get; set; }
        public Guid Owner_DSN { get; set; }
        public Guid Modifier_DSN { get; set; }
        public string Owner_Name { get; set; }
        public string Modifier_Name { get; set; }
        public int PeriodInterval { get; set; }
        public int PeriodType { get; set; }
        /// <summary>
        /// Starts as an empty list, so it is only null if a caller assigns null.
        /// </summary>
        public List<Characteristic> Characteristics { get; set; } = new List<Characteristic>();
    }
}
