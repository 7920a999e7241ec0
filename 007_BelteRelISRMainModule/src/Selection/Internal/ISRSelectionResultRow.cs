/*
 * A plain data holder for one selection result, holding offer counts and dates, a caption, a
 * rating and a prospect status, all settable.
 */
using System;

namespace BelteRel.ISR.MainModule.Selection.Internal
{
    internal class ISRSelectionResultRow
    {
        public short CountShortOffer { get; set; }
        public short CountLongOffer { get; set; }
        public DateTime LastLongOffer { get; set; }
        public DateTime LastShortOffer { get; set; }
        public string Caption { get; set; }
        public short Rating { get; set; }
        public short ProspectStatus { get; set; }
    }
}
