/*
 * Lets callers read and write a tab selection as a short property by forwarding to the getter and
 * setter delegates passed to the constructor.
 */
using BelteRel.UserOcxBridge.Interfaces;
using System;

namespace BelteRel.UserOcxBridge.Adapters
{
    public class FFTabAdapter : IFFTabAdapter
    {
        private Func<int> _onGetSelectedItemIndex;
        private Action<int> _onSetSelectedItemIndex;

        public FFTabAdapter(Func<int> onGetSelectedItemIndex, Action<int> onSetSelectedItemIndex)
        {
            this._onGetSelectedItemIndex = onGetSelectedItemIndex;
            this._onSetSelectedItemIndex = onSetSelectedItemIndex;
        }

        public short SelectedItem
        {
            get
            {
                // Convert.ToInt16 throws OverflowException when the index is outside the short
                // range, for example 40000.
                return Convert.ToInt16(this._onGetSelectedItemIndex());
            }
            set
            {
                // The setter delegate runs only when the current index differs, so assigning the
                // index already selected makes no call.
                if (this._onGetSelectedItemIndex() != value)
                {
                    this._onSetSelectedItemIndex(value);
                }
            }
        }
    }
}
