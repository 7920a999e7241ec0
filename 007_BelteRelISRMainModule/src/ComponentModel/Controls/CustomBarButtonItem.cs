using System;
using BelteRel.DataObjects.Enum;
using DevExpress.XtraBars;

namespace BelteRel.ISR.MainModule.ComponentModel.Controls
{
    /// <summary>
    /// Menu entry of the estate type popup; it carries the property assist (EMSK) and the trade
    /// type that a click sets on the inquiry.
    /// </summary>
    public class CustomBarButtonItem : BarButtonItem
    {
        public Guid CustomEmskDSN { get; set; }

        public TradeType CustomTradeType { get; set; }
    }
}
