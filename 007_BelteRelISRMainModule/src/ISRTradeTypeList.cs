using System.Collections.Generic;
using System.Linq;
using BelteRel.DataObjects.Enum;

namespace BelteRel.ISR.MainModule
{
    public class ISRTradeType
    {
        internal ISRTradeType(TradeType tradeType, string caption)
        {
            TradeType = tradeType;
            Caption = caption;
        }

        public TradeType TradeType { get; private set; }

        public string Caption { get; private set; }
    }

    /// <summary>
    /// The trade types (EART) with their translated captions: purchase, rent, or both.
    /// </summary>
    public class ISRTradeTypeList : ISRBaseNode
    {
        private readonly List<ISRTradeType> _tradeTypes = new List<ISRTradeType>();

        protected override void OnAdd()
        {
            base.OnAdd();
            _tradeTypes.Add(new ISRTradeType(TradeType.Purchase, TranslateString("Kauf")));
            _tradeTypes.Add(new ISRTradeType(TradeType.Rent, TranslateString("Miete")));
            _tradeTypes.Add(new ISRTradeType(TradeType.PurchaseRent, TranslateString("Kauf/Miete")));
        }

        /// <summary>
        /// Null for a code that is no trade type.
        /// </summary>
        public ISRTradeType GetByTradeType(TradeType tradeType)
        {
            return _tradeTypes.FirstOrDefault(a => a.TradeType == tradeType);
        }
    }
}
