/*
 * Holds one inquiry row as settable properties with no logic. Its Guid references to the address,
 * owner, modifier and property assistant stay Guid.Empty until assigned.
 */
using System;
using BelteRel.DataObjects.Enum;

namespace BelteRel.DataObjects.CRM
{
    /// <summary>
    /// An inquiry (table ANF): what an address is looking for.
    /// </summary>
    public class Inquiry : IPrimaryKey
    {
        public Guid DSN { get; set; }
        public string Identifier { get; set; }
        public bool Active { get; set; }
        public Guid AddressDSN { get; set; }
        /// <summary>
        /// Both dates default to DateTime.MinValue on a new object.
        /// </summary>
        public DateTime CreationDate { get; set; }
        public DateTime Modified { get; set; }
        public int Department { get; set; }
        public string ManualSelection { get; set; }
        public string Notice { get; set; }
        public int Priority { get; set; }
        public string ProspectHeadline { get; set; }
        /// <summary>
        /// TradeType is an enum value, so an unset inquiry holds that enum's zero value.
        /// </summary>
        public TradeType TradeType { get; set; }
        public bool Transfer { get; set; }
        public string ACL { get; set; }
        public Guid OwnerDSN { get; set; }
        public Guid Modifier_DSN { get; set; }
        /// <summary>
        /// This is a plain Guid, not a loaded PropertyAssist object.
        /// </summary>
        public Guid PropertyAssistDSN { get; set; }
    }
}
