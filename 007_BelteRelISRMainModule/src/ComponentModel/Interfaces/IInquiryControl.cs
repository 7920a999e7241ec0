/*
 * Describes a control bound to a whole DSInquiry. It inherits both IDSDataNodeRef<DSInquiry> and
 * IDSDataNodeRef, so its node can be read as a typed DataNode or as a plain DSDataNode. Inquiry is
 * a further typed getter.
 */
using System.ComponentModel.Design.Serialization;
using BelteRel.ISR.MainModule.DataSet;
using BelteRel.ISR.MainModule.DataSet.Addresses;
using BelteRel.ISR.MainModule.DataSet.Enums;
using BelteRel.ISR.MainModule.DataSet.FieldTypes;
using BelteRel.ISR.MainModule.DataSet.Generic;
using BelteRel.ISR.MainModule.DataSet.Inquiries;
using BelteRel.ISR.MainModule.Properties;
using BelteRel.ISR.MainModule.DataSet.Interfaces;
using BelteRel.ISR.MainModule.Structs;

namespace BelteRel.ISR.MainModule.ComponentModel.Interfaces
{
    public interface IInquiryControl : IDSDataNodeRef<DSInquiry>, IDSDataNodeRef
    {
        DSInquiry Inquiry { get; }
    }
}
