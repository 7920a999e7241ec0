/*
 * Turns a stored inquiry and its child detail rows (dets) into an Engine.ISRSelektionOptions
 * object, and keeps those dets in step with field types and field type options. BuildEngineOptions
 * copies the root's current selection and the settings first. It then adds one option value per
 * det, rewriting each det's from/to values through Engine.ParseEingabe on the way. The GetDet,
 * UpdateDets and quick-selection methods look dets up by field type DSN and option DSN and add
 * missing ones as children of the inquiry. The caption and tooltip methods build display text from
 * the property assist, the trade type and the estate-type dets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using BelteRel.Common.Classic;
using BelteRel.Common.ComponentModel;
using BelteRel.Common.ComponentModel.Base;
using BelteRel.Common.Nodes;
using BelteRel.ISR.MainModule.DataSet.FieldTypes;
using BelteRel.ISR.MainModule.DataSet.Inquiries;
using BelteRel.ISR.MainModule.DataSet.Interfaces;
using BelteRel.ISR.MainModule.DataSet.PropertyAssists;
using BelteRel.ISR.MainModule.Settings;

namespace BelteRel.ISR.MainModule.DataSet.Internal
{
    internal class DSInquiryTools : IDSInquiryTools, IRepoItem
    {
        #region Members

        /// <summary>
        /// Looks up the root node by its fixed ID on every access; the caption methods use it for
        /// the language pack, while the other methods take the root from the inquiry.
        /// </summary>
        private ISRRootNode root { get { return FFNode.GetNode<ISRRootNode>(ISRRootNode.RootNodeId); } }

        #endregion

        #region Methods

        /// <summary>
        /// Copies the inquiry-level filters into the engine options: the root's current estate,
        /// inquiry and address DSNs, the priority range, the list and offer thresholds, and the
        /// flag settings.
        /// </summary>
        private void updateInquiryOptions(DSInquiry inquiry, Engine.ISRSelektionOptions options)
        {
            ISRRootNode root = inquiry.Root();
            ISRSettings settings = root.Settings;

            options.FullRefresh = true;

            //selection 
            options.SelectionEstateDsn = root.CurrentEstateDsn;
            options.SelectionInquiryDsn = root.CurrentInquiryDsn;
            options.SelectionAddressDsn = root.CurrentAddressDsn;

            //Prio
            options.PrioMin = settings.InquiryMinPriority;
            options.PrioMax = settings.InquiryMaxPriority;

            //Main
            options.ListeAb = settings.InListFrom;
            options.KurzAb = settings.ShortOfferFrom;
            options.LangAb = settings.LongOfferFrom;

            options.AktiveAnfragen = settings.ActiveInquiries;
            options.AlgAnfragen = settings.Allgemein;
            options.Insertion = settings.Insertion;
            options.ZweifelObjekt = settings.Zweifel;

            // Without a division setting, the estate division number is set to null; the inquiry
            // division below follows the same rule.
            if (settings.DivisionEstate != null)
            {
                options.AbteilungsNrObjekte = settings.DivisionEstate.DivisionNo;
            }
            else
            {
                options.AbteilungsNrObjekte = null;
            }

            if (settings.DivisionInquiry != null)
            {
                options.AbteilungsNrAnfragen = settings.DivisionInquiry.DivisionNo;
            }
            else
            {
                options.AbteilungsNrAnfragen = null;
            }
        }

        /// <summary>
        /// Parses the det before copying it, so the from/to strings and numbers copied below are
        /// the ones the parser wrote back into the det, not the raw input.
        /// </summary>
        private void updateInquiryDetOptions(DSInquiryDet inquiryDet, Engine.ISRSelektionOptions options)
        {
            ISRRootNode root = inquiryDet.Root();
            FFApplicationAdapter application = root.FFApplication;
            parseAndFillInquiryDet(inquiryDet);

            Engine.ISRInquiryDetOptionValue iov = new Engine.ISRInquiryDetOptionValue();

            iov.FieldTypeDSN = inquiryDet.FieldTypeDSN;
            iov.FieldTypeOpDSN = inquiryDet.FieldTypeOptionDSN;
            iov.FieldTypeType = inquiryDet.FieldType.Type;

            iov.Value = inquiryDet.Input;
            iov.FromNo = inquiryDet.FromNumber;
            iov.ToNo = inquiryDet.ToNumber;
            iov.FromStr = inquiryDet.FromInput;
            iov.ToStr = inquiryDet.ToInput;

            // Casting the double quantifier to ISRWeightType drops any fractional part, so 2.0 and
            // 2.7 both become weight value 2.
            iov.Weigthing = (BelteRel.ISR.Common.Enums.ISRWeightType)inquiryDet.Quantifier;

            options.InquiryDetOptions.Add(iov);
        }

        /// <summary>
        /// Runs Engine.ParseEingabe over the det's input, field type and current from/to values,
        /// then writes the parser's results back into FromInput, ToInput, FromNumber and ToNumber
        /// before the using block disposes the parser.
        /// </summary>
        private void parseAndFillInquiryDet(DSInquiryDet inquiryDet)
        {
            ISRRootNode root = inquiryDet.Root();
            FFApplicationAdapter application = root.FFApplication;

            string vonStr = inquiryDet.FromInput;
            string bisStr = inquiryDet.ToInput;

            double vonNum = inquiryDet.FromNumber;
            double bisNum = inquiryDet.ToNumber;

            using (Engine.ParseEingabe parser = new Engine.ParseEingabe(root, inquiryDet.Input, (BelteRel.ISR.Common.Enums.ISRFeldartType)inquiryDet.FieldType.Type, vonNum, bisNum, vonStr, bisStr))
            {
                parser.ParseAndFill();

                inquiryDet.FromInput = parser.VonStr;
                inquiryDet.ToInput = parser.BisStr;
                inquiryDet.FromNumber = parser.VonNum;
                inquiryDet.ToNumber = parser.BisNum;
            }
        }

        #endregion

        #region IDSInquiryTools Members

        /// <summary>
        /// Builds new options: inquiry-level values first, then one det value per child in Childs()
        /// order, reparsing each det as a side effect.
        /// </summary>
        Engine.ISRSelektionOptions IDSInquiryTools.BuildEngineOptions(DSInquiry inquiry)
        {
            Engine.ISRSelektionOptions engineOptions = new Engine.ISRSelektionOptions();

            updateInquiryOptions(inquiry, engineOptions);

            foreach (DSInquiryDet inquiryDet in inquiry.Childs())
                updateInquiryDetOptions(inquiryDet, engineOptions);

            return engineOptions;
        }

        /// <summary>
        /// With a named property assist, returns the translated assist name, " - " and the trade
        /// type caption; otherwise returns the translated prompt text.
        /// </summary>
        string IDSInquiryTools.GetEstateTypeInfoCaption(DSInquiry inquiry)
        {
            if (inquiry.PropertyAssist != null && !string.IsNullOrEmpty(inquiry.PropertyAssist.Name))
            {
                return root.FFApplication.LanguagePack.TranslateValue(BelteRel.Common.Enums.FFGUITableType.ISRDataSet,
                    inquiry.PropertyAssist.Name) + " - " + inquiry.Root().TradeTypes.GetByTradeType(inquiry.TradeType).Caption;
            }
            else
                return root.FFApplication.LanguagePack.TranslateStringUnicode("Objektarten wählen");
        }

        string IDSInquiryTools.GetEstateTypeToolTipCaption(DSInquiry inquiry)
        {
            StringBuilder stringBuilder = new StringBuilder();
            // Adds one line per estate-type det: a coloured bullet and the translated option
            // description. Dets with an empty option DSN, or whose option node is not found, add
            // nothing, and an inquiry without children gives an empty string.
            if (inquiry.ChildsCount > 0)
            {
                DSFieldTypeOption fieldTypeOption;
                string txt, txtColor;
                foreach (DSInquiryDet det in BelteRel.Common.ComponentModel.FFRegistry.Get<IDSInquiryTools>().GetEstateTypeDets(inquiry))
                {
                    fieldTypeOption = null;
                    if (det.FieldTypeOptionDSN != Guid.Empty)
                    {
                        fieldTypeOption = FFNode.GetNode<DSFieldTypeOption>(det.FieldTypeOptionDSN);
                        if (fieldTypeOption != null)
                        {
                            txt = fieldTypeOption.Description;
                            txt = root.FFApplication.LanguagePack.TranslateValue(BelteRel.Common.Enums.FFGUITableType.ISRDataSet, txt);
                            // A quantifier equal to Ja gets a white bullet and no weight caption.
                            // A quantifier below Ja gets the first colour. One whose integer part
                            // equals ZwingendesMustfield gets the second colour, and any other
                            // value gets the third. All three of these append the translated
                            // caption of the matching weight.
                            if (det.Quantifier != (double)BelteRel.ISR.Common.Enums.ISRWeightType.Ja)
                            {
                                txtColor = (det.Quantifier < (double)BelteRel.ISR.Common.Enums.ISRWeightType.Ja ? "#9ce7bc"
                                    : ((int)det.Quantifier == (int)BelteRel.ISR.Common.Enums.ISRWeightType.ZwingendesMustfield ? "#c61e14" : "#f4d28b"));

                                txt = "<color=" + txtColor + "><b>•  </b></color>" + txt + "  -  "
                                    + root.TranslateString(root.WeightList.GetByWeightType((BelteRel.ISR.Common.Enums.ISRWeightType)det.Quantifier).Caption);
                            }
                            else
                            {
                                txt = "<color=#ffffff><b>•  </b></color>" + txt;
                            }

                            stringBuilder.AppendLine(txt);
                        }
                    }
                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns "assist name - trade type caption", both translated, only when PropertyAssistDSN
        /// is set and resolves in the data set; otherwise returns an empty string.
        /// </summary>
        string IDSInquiryTools.GetEstateTypeToolTipTitle(DSInquiry inquiry)
        {
            StringBuilder stringBuilder = new StringBuilder();

            ISRRootNode root = inquiry.Root();
            ISRDataSet dataSet = root.DataSet;

            DSPropertyAssist propertyAssist = null;
            if (inquiry.PropertyAssistDSN != Guid.Empty)
            {
                propertyAssist = dataSet.PropertyAssists.GetDataNode(inquiry.PropertyAssistDSN);
            }
            if (propertyAssist != null)
            {
                BelteRel.Common.Classic.FFLanguagePackAdapter languagePack = root.FFApplication.LanguagePack;
                var tradeType = root.TradeTypes.GetByTradeType(inquiry.TradeType);

                stringBuilder.Append(languagePack.TranslateValue(BelteRel.Common.Enums.FFGUITableType.ISRDataSet, propertyAssist.Name));
                stringBuilder.Append(" - ");
                stringBuilder.Append(languagePack.TranslateStringUnicode(tradeType.Caption));
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Collects the dets of the default estate field type that GetFilteredFieldTypeOptions
        /// allows for the inquiry's property assist. A det matches when its field type DSN equals
        /// the option parent's and its option DSN equals the option's node ID. Results follow
        /// option order, then child order.
        /// </summary>
        DSInquiryDet[] IDSInquiryTools.GetEstateTypeDets(DSInquiry inquiry)
        {
            List<DSInquiryDet> dets = new List<DSInquiryDet>();
            ISRRootNode root = inquiry.Root();
            ISRDataSet dataSet = root.DataSet;

            DSPropertyAssist propertyAssist = dataSet.PropertyAssists.GetDataNode(inquiry.PropertyAssistDSN);
            DSFieldType fieldType = dataSet.FieldTypes.GetDataNode(root.Settings.DefaultEstateTypeDSN);
            DSFieldTypeOption[] fieldTypeOptions = dataSet.GetFilteredFieldTypeOptions(fieldType, propertyAssist);

            fieldTypeOptions = dataSet.GetFilteredFieldTypeOptions(fieldType, propertyAssist);
            foreach (DSFieldTypeOption fieldTypeOption in fieldTypeOptions)
            {
                fieldType = fieldTypeOption.Parent();
                foreach (DSInquiryDet det in inquiry.Childs())
                {
                    if (det.FieldTypeDSN == fieldTypeOption.Parent().FieldTypeDSN && det.FieldTypeOptionDSN == fieldTypeOption.NodeID)
                    {
                        dets.Add(det);
                    }
                }
            }

            return dets.ToArray();
        }

        /// <summary>
        /// Matches on the parent field type's DSN and the option's FieldTypOptionDSN. If nothing
        /// matches and autoCreate is true, a det holding just those two keys is added; otherwise
        /// null is returned.
        /// </summary>
        DSInquiryDet IDSInquiryTools.GetDet(DSInquiry inquiry, DSFieldTypeOption fieldTypeOption, bool autoCreate)
        {
            if (inquiry == null)
                throw new ArgumentNullException("inquiry");
            if (fieldTypeOption == null)
                throw new ArgumentNullException("fieldTypeOption");

            DSFieldType fieldType = fieldTypeOption.Parent();

            DSInquiryDet det = inquiry.Childs().FirstOrDefault(a => (a.FieldTypeDSN == fieldType.FieldTypeDSN && fieldTypeOption.FieldTypOptionDSN == a.FieldTypeOptionDSN));
            if (det == null)
            {
                if (autoCreate)
                {
                    det = new DSInquiryDet();
                    det.FieldTypeDSN = fieldType.FieldTypeDSN;
                    det.FieldTypeOptionDSN = fieldTypeOption.FieldTypOptionDSN;
                    inquiry.AddChild(det);
                }
            }

            return det;
        }

        /// <summary>
        /// Ignores option DSNs, so the first det of the field type in child order is returned. A
        /// created det takes IsMustField from Must and a quantifier of Loading + 1, so Loading 2
        /// gives 3; both apply only if det.FieldType resolves.
        /// </summary>
        DSInquiryDet IDSInquiryTools.GetDet(DSInquiry inquiry, DSFieldType fieldType, bool autoCreate)
        {
            if (inquiry == null)
                throw new ArgumentNullException("inquiry");
            if (fieldType == null)
                throw new ArgumentNullException("fieldType");

            DSInquiryDet det = inquiry.Childs().FirstOrDefault(a => (a.FieldTypeDSN == fieldType.FieldTypeDSN));
            if (det == null)
            {
                if (autoCreate)
                {
                    det = new DSInquiryDet();
                    det.FieldTypeDSN = fieldType.FieldTypeDSN;
                    inquiry.AddChild(det);

                    DSFieldType ft = det.FieldType;
                    if (ft != null)
                    {
                        det.Quantifier = ft.Loading + 1;
                        det.IsMustField = ft.Must;
                    }
                }
            }

            return det;
        }

        /// <summary>
        /// Makes the dets of one field type match fldOp. Matched dets are reused, missing ones are
        /// created, and unmatched dets of that type are marked for database delete and deleted.
        /// Example: existing A and B with fldOp [B, C] leave B refreshed, add C and delete A. A
        /// null or empty fldOp deletes them all.
        /// </summary>
        void IDSInquiryTools.UpdateDets(DSInquiry inquiry, DSFieldTypeOption[] fldOp, DSFieldType fieldType)
        {
            DSFieldType ftItem = null;
            List<DSInquiryDet> list = inquiry.Childs().Where(a => a.FieldType == fieldType).Select(a => a).ToList();

            if ((fldOp ?? new DSFieldTypeOption[0]).Length > 0)
            {
                // Every option is looked up under the first option's parent field type, so fldOp
                // is expected to hold options of one field type.
                ftItem = fldOp[0].Parent();
            }

            foreach (DSFieldTypeOption ftoItem in (fldOp ?? new DSFieldTypeOption[0]))
            {
                DSInquiryDet det = inquiry.Childs().FirstOrDefault(a => (ftItem.NodeID == a.FieldTypeDSN && ftoItem.NodeID == a.FieldTypeOptionDSN));

                if (det != null)
                {
                    // Taking the det off the list spares it from the delete pass at the end.
                    if (list.IndexOf(det) > -1)
                        list.Remove(det);

                    det.FieldTypeDSN = ftItem.FieldTypeDSN;
                    det.FieldTypeOptionDSN = ftoItem.NodeID;

                    // Reused and new dets both get the option's Value in all three input fields
                    // and 0 for both numbers.
                    det.Input = ftoItem.Value;
                    det.FromInput = ftoItem.Value;
                    det.ToInput = ftoItem.Value;

                    det.FromNumber = 0;
                    det.ToNumber = 0;
                }
                else
                {
                    det = new DSInquiryDet();
                    inquiry.AddChild(det);

                    det.FieldTypeDSN = ftItem.FieldTypeDSN;
                    det.FieldTypeOptionDSN = ftoItem.NodeID;

                    DSFieldType ft = det.FieldType;
                    if (ft != null)
                    {
                        det.IsMustField = ft.Must;
                        det.Quantifier = ft.Loading + 1;
                    }

                    det.Input = ftoItem.Value;
                    det.FromInput = ftoItem.Value;
                    det.ToInput = ftoItem.Value;

                    det.FromNumber = 0;
                    det.ToNumber = 0;
                }
            }

            while (list.Count > 0)
            {
                list[0].MarkForDBDelete = true;
                list[0].Delete();
                list.RemoveAt(0);
            }
        }

        DSInquiryDet[] IDSInquiryTools.GetDets(DSInquiry inquiry, DSFieldType fieldType)
        {
            return inquiry.Childs().Where(a => a.FieldType == fieldType).ToArray();
        }

        /// <summary>
        /// For each property assist detail with QuickSelEnabled, makes sure a det exists for its
        /// field type. Existing dets are left as they are, and new ones get only the field type
        /// DSN, without the quantifier or must-field defaults that GetDet sets. PropertyAssist must
        /// be set, since it is dereferenced without a check.
        /// </summary>
        void IDSInquiryTools.UpdateDetsWithQuickSelEnabled(DSInquiry inquiry)
        {
            DSPropertyAssist propertyAssist = inquiry.PropertyAssist;

            DSPropertyAssistDet[] dets = propertyAssist.Childs().Where(a => a.QuickSelEnabled).ToArray();

            foreach (DSPropertyAssistDet paDet in dets)
            {
                DSInquiryDet det = inquiry.Childs().FirstOrDefault(a => a.FieldTypeDSN == paDet.FieldTypeDSN);
                if (det == null)
                {
                    det = new DSInquiryDet();

                    det.FieldTypeDSN = paDet.FieldTypeDSN;

                    inquiry.AddChild(det);
                }
            }
        }

        #endregion
    }

    internal class DSInquiryToolsRegInfo : IRegInfo
    {
        #region Members

        private IDSInquiryTools _repoItem;

        #endregion

        #region IRegInfo Members

        /// <summary>
        /// Creates the tools object on the first call and returns that same instance on later calls
        /// to this registration object.
        /// </summary>
        IRepoItem IRegInfo.GetRepoItem()
        {
            if (_repoItem == null)
                _repoItem = new DSInquiryTools();

            return _repoItem;
        }

        Type IRegInfo.RepoItemType
        {
            get { return typeof(IDSInquiryTools); }
        }

        #endregion
    }
}
