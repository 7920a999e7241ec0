/*
 * Declares an IRepoItem with helper operations on a DSInquiry. It builds engine
 * ISRSelektionOptions from an inquiry and produces the estate-type info caption, tooltip title and
 * tooltip text. It also finds, lists and updates DSInquiryDet entries by DSFieldType or
 * DSFieldTypeOption.
 */
using BelteRel.Common.ComponentModel.Base;
using BelteRel.Common.Enums;
using BelteRel.ISR.Engine;
using BelteRel.ISR.MainModule.DataSet.FieldTypes;
using BelteRel.ISR.MainModule.DataSet.Inquiries;
using System;

namespace BelteRel.ISR.MainModule.DataSet.Interfaces
{
    public interface IDSInquiryTools : IRepoItem
    {
        ISRSelektionOptions BuildEngineOptions(DSInquiry inquiry);
        String GetEstateTypeInfoCaption(DSInquiry inquiry);
        String GetEstateTypeToolTipCaption(DSInquiry inquiry);
        String GetEstateTypeToolTipTitle(DSInquiry inquiry);
        DSInquiryDet[] GetEstateTypeDets(DSInquiry inquiry);
        /// <summary>
        /// autoCreate is optional and stays false unless the caller passes true.
        /// </summary>
        DSInquiryDet GetDet(DSInquiry inquiry, DSFieldType fieldType, Boolean autoCreate = false);
        DSInquiryDet GetDet(DSInquiry inquiry, DSFieldTypeOption fieldTypeOption, Boolean autoCreate = false);
        DSInquiryDet[] GetDets(DSInquiry inquiry, DSFieldType fieldType);
        void UpdateDets(DSInquiry inquiry, DSFieldTypeOption[] fldOp, DSFieldType fieldType);
        void UpdateDetsWithQuickSelEnabled(DSInquiry inquiry);
    }
}
