/*
 * Lets one object expose both a DSInquiry and a DSInquiryDet.
 */
using BelteRel.ISR.MainModule.DataSet.Inquiries;

namespace BelteRel.ISR.MainModule.ComponentModel.Interfaces
{
    public interface IInquiryRef
    {
        DSInquiry Inquiry { get; }
        DSInquiryDet InquiryDet { get; }
    }
}
