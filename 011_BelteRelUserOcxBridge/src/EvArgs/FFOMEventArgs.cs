/*
 * Wraps the arguments of an OM call for handlers: the message short is cast to OMType without a
 * range check and P is widened to int.
 */
using BelteRel.UserOcxBridge.Enums;
using System;

namespace BelteRel.UserOcxBridge.EvArgs
{
    public class FFOMEventArgs : EventArgs
    {
        internal FFOMEventArgs(short getmsg, short p, object sstr, bool cancel)
        {
            this.Mode = (OMType)getmsg;
            this.P = p;
            this.Sstr = sstr;
            this.Cancel = cancel;
        }
        public OMType Mode { get; private set; }
        public int P { get; private set; }
        public object Sstr { get; private set; }
        /// <summary>
        /// The setter is private, so a handler reads Cancel but cannot change it through these
        /// arguments.
        /// </summary>
        public bool Cancel { get; private set; }
    }
}
