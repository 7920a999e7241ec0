/*
 * Exposes one text value, picked by Index, through a getter and a setter delegate, and caches the
 * last value read; the class is marked obsolete.
 */
using BelteRel.UserOcxBridge.Interfaces;
using System;

namespace BelteRel.UserOcxBridge.Adapters
{
    [Obsolete("wird von der Schnittstelle nicht unterstützt - vb6 Aufruf wird vorher schon abgeblockt")]
    internal class FFTextAdapter : IFFTextAdapter
    {

        private Action<int, string> _onSetText;
        private Func<int, string> _onGetText;
        public int Index { get; private set; }
        private string _curValue = "";

        public FFTextAdapter(Action<int, string> onSetText, Func<int, string> onGetText, int index)
        {
            this._onGetText = onGetText;
            this._onSetText = onSetText;
            this.Index = index;
        }

        public string Text
        {
            get
            {
                // Each read fetches the text afresh and stores it as the cached value that the
                // setter compares against.
                this._curValue = this._onGetText(this.Index);
                return this._curValue;
            }
            set
            {
                // The comparison uses the value from the most recent read of Text, not the current
                // text; only the getter changes that cache.
                if (this._curValue != value)
                {
                    this._onSetText(this.Index, value);
                }
            }
        }        
    }
}
