/*
 * A child node of an ISRSelectionNode that stands for one detail of a selection. It keeps itself
 * listed in its parent's Details collection as it is added or deleted. It turns stored identifiers
 * into display text by looking up the field type, the estate detail or the inquiry detail. The
 * root's SelectionKind decides whether the estate or the inquiry side supplies the value. It also
 * shows the rating bullet and description that the rating calculation leaves in its rating
 * properties, using ISRSelectionRating.
 */
using System;
using System.Linq.Expressions;

using BelteRel.Common;
using BelteRel.Common.Nodes;

using BelteRel.DataObjects;

using BelteRel.ISR.MainModule.DataSet;
using BelteRel.ISR.MainModule.DataSet.Estates;
using BelteRel.ISR.MainModule.DataSet.FieldTypes;
using BelteRel.ISR.MainModule.DataSet.Inquiries;
using BelteRel.ISR.MainModule.Selection.Internal;
using System.Drawing;
using BelteRel.ISR.MainModule.Properties;

namespace BelteRel.ISR.MainModule.Selection
{
    public class ISRSelectionDetailNode : ISRBaseNode
    {
        /// <summary>
        /// Static, so the translated placeholder is shared by every detail node once any node has
        /// translated it.
        /// </summary>
        private static string _noValueText;

        /// <summary>
        /// Keeps the parent's Details list in step with the node tree, adding this node after the
        /// base add has run.
        /// </summary>
        protected override void OnAdd()
        {
            base.OnAdd();
            Parent().Details.Add(this);
        }

        /// <summary>
        /// The node is taken out of the parent's Details before the base delete runs.
        /// </summary>
        protected override void OnDelete()
        {
            Parent().Details.Remove(this);
            base.OnDelete();
        }
        /// <summary>
        /// Hides the base accessor; the "as" cast yields null when the parent is not an
        /// ISRSelectionNode, and OnAdd and OnDelete would then throw.
        /// </summary>
        public new ISRSelectionNode Parent()
        {
            return base.Parent() as ISRSelectionNode;
        }
        public new ISRSelectionDetailNode PrevSibling()
        {
            return base.PrevSibling() as ISRSelectionDetailNode;
        }

        public new ISRSelectionDetailNode NextSibling()
        {
            return base.NextSibling() as ISRSelectionDetailNode;
        }

        /// <summary>
        /// Values are read and written through the base node's GetValue and SetValue, keyed by the
        /// property expression.
        /// </summary>
        public Guid InquiryDetDSN { get { return GetValue(() => InquiryDetDSN); } set { SetValue(() => InquiryDetDSN, value); } }
        public Guid EstateDetDSN { get { return GetValue(() => EstateDetDSN); } set { SetValue(() => EstateDetDSN, value); } }

        // fieldttype
        public Guid FieldTypeDSN { get { return GetValue(() => FieldTypeDSN); } set { SetValue(() => FieldTypeDSN, value); } }
        public Guid InqDetFieldTypeOpDSN { get { return GetValue(() => InqDetFieldTypeOpDSN); } set { SetValue(() => InqDetFieldTypeOpDSN, value); } }
        public Guid EstDetFieldTypeOpDSN { get { return GetValue(() => EstDetFieldTypeOpDSN); } set { SetValue(() => EstDetFieldTypeOpDSN, value); } }

        public string FieldTypeName
        {
            get
            {
                // Resolves FieldTypeDSN against the root data set's field types and returns an
                // empty string when no match is found.
                var FTe = Root().DataSet.FieldTypes.GetDataNode(FieldTypeDSN);
                if (FTe == null)
                    return string.Empty;
                return FTe.Name;
            }
        }

        public string InquiryValue
        {
            get
            {
                // Translates "keine Angabe" on first read and reuses it afterwards.
                if (string.IsNullOrEmpty(_noValueText))
                    _noValueText = Root().TranslateString("keine Angabe");
                // For every selection kind other than New_Estates the value comes from the estate
                // detail, and for New_Estates it comes from the inquiry detail.
                if (Root().SelectionKind != Common.Enums.ISRSelectionKind.New_Estates)
                {
                    var EstDetail = GetNode<DSEstateDet>(EstateDetDSN);
                    if (EstDetail != null)
                    {                        
                        // An empty option identifier means free input, so the typed Input is
                        // returned. Otherwise the chosen option's description is returned, or the
                        // placeholder if the option is missing.
                        if (EstDetail.FieldTypeOptionDSN == Guid.Empty)
                            return EstDetail == null ? _noValueText : EstDetail.Input;
                        return EstDetail == null || EstDetail.FieldTypeOp == null ? _noValueText : EstDetail.FieldTypeOp.Description;
                    }
                    return _noValueText;
                }
                else
                {               
                    // Inquiry details expose the option through FieldTypeOption, not through
                    // FieldTypeOp as estate details do.
                    var InqDetail = GetNode<DSInquiryDet>(InquiryDetDSN);
                    if (InqDetail != null)
                    {
                        if (InqDetail.FieldTypeOptionDSN == Guid.Empty)
                            return InqDetail == null ? _noValueText : InqDetail.Input;
                        return InqDetail == null || InqDetail.FieldTypeOption == null ? _noValueText : InqDetail.FieldTypeOption.Description;
                    }
                    return _noValueText;
                }
            }
        }

        public Image RatingBullet
        {
            get {
                // Details left out of the rating get no bullet. Otherwise a BestPartialRating of 0
                // or more gives the plus bullet and a negative value gives the minus bullet.
                if (DetailIntregatedIntoRating)
                {
                    if (ISRSelectionRating.IsPartialRatingPositive(BestPartialRating))
                        return BelteRel.ISR.MainModule.Properties.Resources.bullet_plus;
                    else
                        return BelteRel.ISR.MainModule.Properties.Resources.bullet_minus;
                }
                return null;
            }
        }

        public string RatingDescription
        {
            get
            {
                if (DetailIntregatedIntoRating)
                    return ISRSelectionRating.GetPartialRatingDescription(Root(), BestPartialRating, RunningRatingValue);               
                return string.Empty;
            }
        }

        // wird das detail bei der rating-bewertung eingebracht,
        // false wird nur bei einem optionsegment verwendet, wenn als besseres detail gewertet wurde.
        public bool DetailIntregatedIntoRating { get; set; }

        /* 
         RunningRatingValue für das Rating Key (detailIntregatedIntoRating noch berücksichtigt) 
                            ohne den besten Wert aus der Optionssegment-Gruppe
         Individuelle Punktebewertung des Datensatzes
         */

        public int RunningRatingValue { get; set; }
        public int PartialRatingValue { get; set; }

        /*
         * Nur bei Options-Segmenten,
         * oder als merker bei der Rating-Berechnung wer der beste Segment-Wert ist.
         */
        public int BestPartialRating { get; set; }
    }
}
