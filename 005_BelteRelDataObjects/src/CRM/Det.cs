using System;
using BelteRel.DataObjects.Enum;

namespace BelteRel.DataObjects.CRM
{
    /// <summary>
    /// A detail row: the value of one field type (FLDART) for a record, held in the record table's
    /// DET table.
    /// </summary>
    public class Det : IPrimaryKey
    {
        public Guid DSN { get; set; }
        public Guid FieldTypeDsn { get; set; }
        public Guid FieldTypeOptionDsn { get; set; }
        public Guid LinkDsn { get; set; }
        public string Input { get; set; }
        public string FromInput { get; set; }
        public string ToInput { get; set; }
        public double FromNumber { get; set; }
        public double ToNumber { get; set; }
    }

    public class ActivityDet : Det
    {
        public Guid ActivityDSN { get; set; }
    }

    public class ContractDet : Det
    {
        public Guid ContractDsn { get; set; }
    }

    public class DocumentDet : Det
    {
        public Guid DocumentDsn { get; set; }
    }

    public class ProjectDet : Det
    {
        public Guid ProjectDsn { get; set; }
    }

    public class EstateDet : Det
    {
        public Guid EstateDsn { get; set; }
        public FieldTypeOption FieldTypeOption { get; set; }
        public bool IsMustField { get; set; }
        public int Quantifier { get; set; }
    }

    public class InquiryDet : Det
    {
        public Guid InquiryDsn { get; set; }
        public string ACL { get; set; }
        public bool IsMustField { get; set; }
        public int Quantifier { get; set; }
    }

    /// <summary>
    /// A field of a property assistant (table EMSKDet).
    /// </summary>
    public class PropertyAssistDet : Det
    {
        public Guid PropertyAssistDSN { get; set; }
        public bool MandatoryField { get; set; }
        public int Backcolor { get; set; }
        public string FieldTypeOPFilter { get; set; }
        public string DefaultACL { get; set; }
        public bool QuickSelEnabled { get; set; }
    }

    /// <summary>
    /// An estate detail that links to another record (OBJDET.LINK_DSN), with its field type.
    /// </summary>
    public class LinkDet
    {
        public Guid Link_DSN { get; set; }
        public string FieldName { get; set; }
        public bool Active { get; set; }
        public FieldTypeType FieldType { get; set; }
    }
}
