/*
 * Describes a control bound to a single DSInquiryDet. It inherits the generic and non-generic
 * IDSDataNodeRef, so its node can be read typed or as a plain DSDataNode. InquiryDet is a further
 * typed getter for code that works with inquiry controls.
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
    public interface IInquiryDetControl : IDSDataNodeRef<DSInquiryDet>, IDSDataNodeRef
    {
        DSInquiryDet InquiryDet { get; }
    }
}
