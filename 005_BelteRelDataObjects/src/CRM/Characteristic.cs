/*
 * Holds one characteristic with its display colours and one availability flag per kind of record.
 * There is no logic, so every value is only what a reader sets.
 */
using System;
using System.Drawing;

namespace BelteRel.DataObjects.CRM
{
    /// <summary>
    /// A characteristic (tag, table MKM) and the kinds of records it may be given to.
    /// </summary>
    public class Characteristic : IPrimaryKey
    {
        /// <summary>
        /// The Guid key; Guid.Empty until assigned.
        /// </summary>
        public Guid DSN { get; set; }
        public string Name { get; set; }
        public string Abbreviation { get; set; }
        public string CharacteristicGroup { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// BackColor and FrontColor are System.Drawing.Color structs, so an unset one equals
        /// Color.Empty, not black.
        /// </summary>
        public Color BackColor { get; set; }
        public Color FrontColor { get; set; }
        /// <summary>
        /// There are nine IsAvailableFor flags. They all start false, so a new characteristic has
        /// none of them set until a reader assigns them.
        /// </summary>
        public bool IsAvailableForAdresses { get; set; }
        public bool IsAvailableForAktivities { get; set; }
        public bool IsAvailableForContracts { get; set; }
        public bool IsAvailableForDetails { get; set; }
        public bool IsAvailableForDocuments { get; set; }
        public bool IsAvailableForInqueries { get; set; }
        public bool IsAvailableForObjects { get; set; }
        public bool IsAvailableForProcesses { get; set; }
        public bool IsAvailableForProjects { get; set; }
        public string Note { get; set; }
        /// <summary>
        /// Sort is held as a string, so any order taken from it follows text comparison, not
        /// numeric comparison.
        /// </summary>
        public string Sort { get; set; }
        public string UserName { get; set; }
        public DateTime Owned { get; set; }
        public DateTime Modified { get; set; }
    }
}
