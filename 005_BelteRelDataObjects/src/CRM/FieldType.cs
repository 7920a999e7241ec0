/*
 * Holds one detail field type as plain settable properties. There is no validation or logic, so
 * defaults are the language's zero values.
 */
using System;
using BelteRel.DataObjects.Enum;

namespace BelteRel.DataObjects.CRM
{
    /// <summary>
    /// A field type of the detail fields (table FLDART).
    /// </summary>
    public class FieldType : IPrimaryKey
    {
        public Guid DSN { get; set; }
        public string Name { get; set; }
        public bool Active { get; set; }
        /// <summary>
        /// Type is the FieldTypeType enum; an unset object holds that enum's zero value.
        /// </summary>
        public FieldTypeType Type { get; set; }
        public string LabelExtern { get; set; }
        public string Format { get; set; }
        /// <summary>
        /// Interval and Must are plain flags, false on a new object.
        /// </summary>
        public bool Interval { get; set; }
        public int Loading { get; set; }
        public string Plausibility { get; set; }
        public bool SelectionRelevant { get; set; }
        public bool Selection { get; set; }
        public string Formatting { get; set; }
        public string Sort { get; set; }
        public bool Must { get; set; }
    }
}
