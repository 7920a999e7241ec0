namespace BelteRel.ISR.MainModule.ComponentModel.Controls.Base
{
    using BelteRel.Common.Structs;
    using BelteRel.ISR.Common.Enums;
    using DataSet.Inquiries;

    /// <summary>
    /// Quick selection for a date field. The input is typed as in the host's detail field, e.g.
    /// "AB 01.01.2020" or "01.01.2020 BIS 31.12.2020"; the engine's parser turns it into the date
    /// range of the inquiry detail.
    /// </summary>
    public class QuickSelDateControl : QuickSelTextControl
    {
        protected override void SaveTo(DSInquiryDet inquiryDet)
        {
            string input = txtValue.Text.Trim();
            if (input == string.Empty)
            {
                base.SaveTo(inquiryDet);
                return;
            }

            FFParseData parseData;
            using (var parseInput = new BelteRel.ISR.Engine.ParseEingabe(Root, input, ISRFeldartType.Date))
            {
                parseData = parseInput.ParseInput();
            }

            inquiryDet.Input = input;
            inquiryDet.FromInput = parseData.FromInput;
            inquiryDet.ToInput = parseData.ToInput;
            inquiryDet.FromNumber = parseData.FromNumber;
            inquiryDet.ToNumber = parseData.ToNumber;
        }
    }
}
