/*
 * Serializable top-level selection holder with inquiry, estate and address GUIDs, a rating and an
 * item list. The constructor creates that list empty, so Items is not null until it is reassigned.
 */
using System;
using System.Collections.Generic;
using BelteRel.Common.Nodes;

namespace BelteRel.ISR.MainModule.Container
{
    [Serializable]
    public class SelectionContainer
    {

        public SelectionContainer()
		{
            Items = new List<CntSelectionItem>();
		}
        public Guid InquiryDsn { get; set; }
        public Guid EstateDsn { get; set; }
        public Guid AddressDsn { get; set; }

        public int SelectionRating { get; set; }
    
		public List<CntSelectionItem> Items {get;set;}
    }
}
