using System;
using System.Collections.Generic;
using System.Drawing;
using BelteRel.ISR.MainModule.DataSet.Addresses;
using BelteRel.ISR.MainModule.DataSet.Estates;
using BelteRel.ISR.MainModule.DataSet.Inquiries;
using BelteRel.ISR.MainModule.Properties;

namespace BelteRel.ISR.MainModule.Selection
{
    /// <summary>
    /// One hit of a selection run: an inquiry (with its address) and an estate, their rating and
    /// the criteria details, and whether and with which document it is to be offered.
    /// </summary>
    public class ISRSelectionNode : ISRBaseNode
    {
        private readonly List<ISRSelectionDetailNode> _details = new List<ISRSelectionDetailNode>();

        public Guid InquiryDSN { get { return GetValue(() => InquiryDSN); } set { SetValue(() => InquiryDSN, value); } }
        public Guid EstateDSN { get { return GetValue(() => EstateDSN); } set { SetValue(() => EstateDSN, value); } }
        public Guid AddressDSN { get { return GetValue(() => AddressDSN); } set { SetValue(() => AddressDSN, value); } }

        /// <summary>
        /// The records are loaded into the data set on first use; an empty DSN gives null.
        /// </summary>
        public DSInquiry InquiryNode
        {
            get { return InquiryDSN == Guid.Empty ? null : Root().DataSet.Inquiries.GetDataNode(InquiryDSN); }
        }

        public DSEstate EstateNode
        {
            get { return EstateDSN == Guid.Empty ? null : Root().DataSet.Estates.GetDataNode(EstateDSN); }
        }

        public DSAddress AddressNode
        {
            get { return AddressDSN == Guid.Empty ? null : Root().DataSet.Addresses.GetDataNode(AddressDSN); }
        }

        public int TotalRating { get { return GetValue(() => TotalRating); } set { SetValue(() => TotalRating, value); } }

        public string RatingDescription { get { return GetValue(() => RatingDescription); } set { SetValue(() => RatingDescription, value); } }

        /// <summary>
        /// The host's ability scale from the total rating, in the bands of the rating captions:
        /// 1 "Eher nicht" and below, 2 "Vielleicht"/"Durchaus", 3 "OK", 4 "gut"/"Sehr gut", 5
        /// "Ideal"/"Genial".
        /// </summary>
        public short Ability
        {
            get
            {
                var rating = TotalRating;
                if (rating >= 150) return 5;
                if (rating >= 101) return 4;
                if (rating >= 95) return 3;
                if (rating >= 70) return 2;
                return 1;
            }
        }

        public Image AbilityImage
        {
            get
            {
                switch (Ability)
                {
                    case 5: return Resources._5_Sterne_61x13px;
                    case 4: return Resources._4_Sterne_61x13px;
                    case 3: return Resources._3_Sterne_61x13px;
                    case 2: return Resources._2_Sterne_61x13px;
                    default: return Resources._1_Sterne_61x13px;
                }
            }
        }

        public string AheadOffered
        {
            get { return GetValue(() => AheadOffered) ?? string.Empty; }
            set { SetValue(() => AheadOffered, value); }
        }

        public bool DoOffer
        {
            get { return GetValue(() => DoOffer); }
            set
            {
                if (SetValue(() => DoOffer, value))
                {
                    var list = Parent() as ISRSelectionList;
                    if (list != null)
                        list.UpdateDoOfferCount();
                }
            }
        }

        public ISRDocument Document
        {
            get { return GetValue(() => Document); }
            set { SetValue(() => Document, value); }
        }

        public List<ISRSelectionDetailNode> Details
        {
            get { return _details; }
        }
    }
}
