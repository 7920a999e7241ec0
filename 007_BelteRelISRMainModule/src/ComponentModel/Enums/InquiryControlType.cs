/*
 * The four kinds of inquiry control that IInquiryControlsFactory can create.
 */
namespace BelteRel.ISR.MainModule.ComponentModel.Enums
{
    enum InquiryControlType
    {
        Geo,
        PostCode,
        QuickSel,
        EstateType,
    }
}
