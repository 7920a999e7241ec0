using System;

namespace BelteRel.DataObjects.CRM
{
    /// <summary>
    /// One choice of an option field type (table FLDARTOP).
    /// </summary>
    public class FieldTypeOption : IPrimaryKey
    {
        public Guid DSN { get; set; }
        public Guid FieldTypeDSN { get; set; }
        public string Description { get; set; }
        public string Value { get; set; }
        public string Short { get; set; }
    }
}
