/*
 * Serializable holder for one selection result, keyed by inquiry, address and estate GUIDs, with
 * document type, pool flag, rating and detail records. The constructor starts Details as an empty
 * list, not null.
 */
using System;
using System.Collections.Generic;

namespace BelteRel.ISR.MainModule.Container
{
    [Serializable]
    public class CntSelectionItem
    {
        public CntSelectionItem()
        {
            Details = new List<CntSelectionDetail>();
        }

        /// <summary>
        /// Gibt an welche das Auswahlkriterium in den Vergleiche enthalten sind.
        /// </summary>
        public List<CntSelectionDetail> Details { get; set; }

        public System.Guid InquiryDsn { get; set; }
        public System.Guid AddressDsn { get; set; }
        public System.Guid EstateDsn { get; set; }
        public ISRDocumentType DocumentType { get; set; }
		public bool InPool { get; set; }
        public int SelectionRating { get; set; }

    }
}
