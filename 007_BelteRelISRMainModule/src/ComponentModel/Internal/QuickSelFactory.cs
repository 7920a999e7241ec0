/*
 * Builds quick-selection filter controls for the detail rows of an inquiry, picking the control
 * class from each field type's kind and creating it by reflection. The array method first makes
 * one fixed, non-removable control for each property-assist field flagged for quick selection, and
 * adds a new detail to the inquiry when none matches, so calling it changes the inquiry. It then
 * makes removable controls for the other details that already hold a range or input value. Price
 * fields that belong to the inquiry's own trade type are skipped in both passes. The registration
 * class hands out one lazily created factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelteRel.Common.ComponentModel.Base;
using BelteRel.ISR.MainModule.ComponentModel.Controls;
using BelteRel.ISR.MainModule.ComponentModel.Controls.Base;
using BelteRel.ISR.MainModule.DataSet;
namespace BelteRel.ISR.MainModule.ComponentModel.Internal
{
    internal class QuickSelFactory : Interfaces.IQuickSelFactory, IRepoItem
    {
        #region Interfaces.IQuickSelFactory Members

        /// <summary>
        /// Rejects null arguments and throws InvalidOperationException when the detail has no field
        /// type or when its kind has no control mapping. Unlike the array method, it does not apply
        /// the trade-type hiding rule and does not set RemovableEnabled.
        /// </summary>
        Interfaces.IQuickSelControl Interfaces.IQuickSelFactory.CreateQuickSelControl(
            DataSet.Inquiries.DSInquiryDet inquiryDet, DevExpress.Utils.Menu.IDXMenuManager menuManager)
        {
            if (inquiryDet == null)
            {
                throw new ArgumentNullException("inquiryDet");
            }
            if (menuManager == null)
            {
                throw new ArgumentNullException("menuManager");
            }
            Interfaces.IQuickSelControl control = null;


            DataSet.FieldTypes.DSFieldType fieldType = inquiryDet.FieldType;
            if (fieldType == null)
            {
                throw new InvalidOperationException("IQuickSelFactory.CreateQuickSelControl FieldType is not assigned");
            }

            Type qsType = getControlTypeByFieldType(fieldType.Type);

            if (qsType == null)
            {
                throw new InvalidOperationException("IQuickSelFactory.CreateQuickSelControl quickSelControlType not found");
            }
            // The mapped type needs a public parameterless constructor for Activator, and it must
            // implement IQuickSelControl or the cast throws.
            control = (Interfaces.IQuickSelControl)Activator.CreateInstance(qsType);
            control.Init(inquiryDet, menuManager);
            return control;
        }

        Interfaces.IQuickSelControl[] Interfaces.IQuickSelFactory.CreateQuickSelControls(
            DataSet.Inquiries.DSInquiry inquiry,
            DevExpress.Utils.Menu.IDXMenuManager menuManager)
        {
            List<Interfaces.IQuickSelControl> controls = new List<Interfaces.IQuickSelControl>();
            List<Interfaces.IQuickSelControl> inControls = new List<Interfaces.IQuickSelControl>();
            if (inquiry == null)
            {
                throw new ArgumentNullException("inquiry");
            }

            if (menuManager == null)
            {
                throw new ArgumentNullException("menuManager");
            }
            // The root provides the Settings GUIDs used for the exclusions in the second pass and
            // for the trade-type hiding check.
            ISRRootNode root = inquiry.Root();
            ISRDataSet dataSet = root.DataSet;
            // Only property-assist entries with QuickSelEnabled get a fixed control; their order
            // here does not matter because the result is sorted later.
            DataSet.PropertyAssists.DSPropertyAssistDet[] paDets =
                (from a in inquiry.PropertyAssist.Childs()
                 where
                     a.QuickSelEnabled
                 select a).ToArray();
            foreach (DataSet.PropertyAssists.DSPropertyAssistDet paDet in paDets)
            {
                // The first detail with an equal FieldType wins, so several details sharing one
                // field type still yield one fixed control.
                DataSet.Inquiries.DSInquiryDet inqDet = (from a in inquiry.Childs()
                                                         where a.FieldType == paDet.FieldType
                                                         select a).FirstOrDefault();
                if (inqDet == null)
                {
                    inqDet = new BelteRel.ISR.MainModule.DataSet.Inquiries.DSInquiryDet();
                    inqDet.FieldTypeDSN = paDet.FieldTypeDSN;
                    // The new detail has no option selected, and it is attached to the inquiry
                    // before FieldType is read.
                    inqDet.FieldTypeOptionDSN = Guid.Empty;
                    inquiry.AddChild(inqDet);
                    var fieldType = inqDet.FieldType;
                    if (fieldType != null)
                    {
                        inqDet.IsMustField = fieldType.Must;
                        // Quantifier is Loading plus one; for example, Loading 0 gives 1 and
                        // Loading 2 gives 3.
                        inqDet.Quantifier = fieldType.Loading + 1;
                    }
                }

                Type qsType = getControlTypeByFieldType(inqDet.FieldType.Type);
                if (qsType != null)
                {
                    if (!isHideFieldType(root, inqDet))
                    {
                        Interfaces.IQuickSelControl control = (Interfaces.IQuickSelControl)Activator.CreateInstance(qsType);
                        control.Init(inqDet, menuManager);
                        control.RemovableEnabled = false;
                        controls.Add(control);
                    }
                }
            }
            // This second pass covers details that got no fixed control. Post code, default estate
            // type and geo field types from Settings are left out, and so is any detail without
            // assigned data.
            foreach (DataSet.Inquiries.DSInquiryDet inqDet in inquiry.Childs())
            {
                // Finds a match by comparing each control's InquiryDet reference with this detail,
                // scanning the fixed list once per detail.
                if (controls.FirstOrDefault(a => a.InquiryDet == inqDet) == null &&
                        inqDet.FieldTypeDSN != root.Settings.CountryPlacePostCodeDSN &&
                        inqDet.FieldTypeDSN != root.Settings.DefaultEstateTypeDSN &&
                        inqDet.FieldTypeDSN != root.Settings.GeoFieldTypeDSN &&
                        inqDet.IsDataAssigned)
                {
                    Type qsType = getControlTypeByFieldType(inqDet.FieldType.Type);
                    if (qsType != null)
                    {
                        if (!isHideFieldType(root, inqDet))
                        {
                            // At least one bound must be set: a nonzero from or to number, or a
                            // non-empty from or to input. A detail with 0, 0 and empty inputs gets
                            // no control.
                            if ((inqDet.FromNumber != 0) ||
                                (inqDet.ToNumber != 0) ||
                                !string.IsNullOrEmpty(inqDet.FromInput) ||
                                !string.IsNullOrEmpty(inqDet.ToInput))
                            {
                                Interfaces.IQuickSelControl control = (Interfaces.IQuickSelControl)Activator.CreateInstance(qsType);
                                control.RemovableEnabled = true;
                                control.Init(inqDet, menuManager);
                                inControls.Add(control);
                            }
                        }
                    }
                }
            }

            // Each group is sorted by field type Sort, then Name, and the fixed group comes first.
            // A removable control with Sort 1 still follows a fixed one with Sort 5.
            List<Interfaces.IQuickSelControl> retVal = new List<Interfaces.IQuickSelControl>();
            Interfaces.IQuickSelControl[] arControls =
                (from c in controls
                 orderby c.InquiryDet.FieldType.Sort, c.InquiryDet.FieldType.Name
                 select c).ToArray();


            retVal.AddRange(arControls);

            Interfaces.IQuickSelControl[] arInControls =
                (from d in inControls
                 orderby d.InquiryDet.FieldType.Sort, d.InquiryDet.FieldType.Name
                 select d).ToArray();

            retVal.AddRange(arInControls);

            return retVal.ToArray();
        }

        /// <summary>
        /// Empties the given collection before adding the new controls. Each cast requires the
        /// quick-selection control to be a WinForms Control.
        /// </summary>
        void Interfaces.IQuickSelFactory.CreateQuickSelControls(
            DataSet.Inquiries.DSInquiry inquiry,
            DevExpress.Utils.Menu.IDXMenuManager menuManager,
            System.Windows.Forms.Control.ControlCollection controls)
        {
            // The call goes through the interface because the array overload is implemented
            // explicitly and has no public name on the class.
            Interfaces.IQuickSelControl[] qsControls = ((Interfaces.IQuickSelFactory)this).CreateQuickSelControls(inquiry, menuManager);
            controls.Clear();
            foreach (Interfaces.IQuickSelControl control in qsControls)
            {
                controls.Add((System.Windows.Forms.Control)control);
            }
        }


        #endregion
        /// <summary>
        /// Number and Currency share the track-range control. Any kind not listed returns null: the
        /// array method then skips the detail, while the single-control method throws.
        /// </summary>
        private Type getControlTypeByFieldType(DataObjects.Enum.FieldTypeType fieldType)
        {
            switch (fieldType)
            {
                case BelteRel.DataObjects.Enum.FieldTypeType.Number:
                    {
                        return typeof(QuickSelTrackRangeControl);
                    }
                case BelteRel.DataObjects.Enum.FieldTypeType.Currency:
                    {
                        return typeof(QuickSelTrackRangeControl);
                    }

                case BelteRel.DataObjects.Enum.FieldTypeType.Date:
                    {
                        return typeof(QuickSelDateControl);
                    }
                case BelteRel.DataObjects.Enum.FieldTypeType.YesNo:
                    {
                        return typeof(QuickSelBooleanControl);
                    }
                case BelteRel.DataObjects.Enum.FieldTypeType.Option:
                    {
                        return typeof(QuickSelComboControl);
                    }
                case BelteRel.DataObjects.Enum.FieldTypeType.Text:
                    {
                        return typeof(QuickSelTextControl);
                    }
            }
            return null;
        }

        /// <summary>
        /// Parent() gives the inquiry whose trade type is checked. A rent inquiry hides its four
        /// rent price field types, a purchase inquiry hides its three purchase ones, and other
        /// trade types hide nothing.
        /// </summary>
        private bool isHideFieldType(ISRRootNode root, DataSet.Inquiries.DSInquiryDet dsInquiryDet)
        {
            if (dsInquiryDet.Parent().TradeType == BelteRel.DataObjects.Enum.TradeType.Rent)
            {
                if (dsInquiryDet.FieldTypeDSN == root.Settings.RentPriceFieldTypeDSN ||
                    dsInquiryDet.FieldTypeDSN == root.Settings.RentPricePerSquareMeterFieldTypeDSN ||
                    dsInquiryDet.FieldTypeDSN == root.Settings.AnnualLeaseFieldTypeDSN ||
                    dsInquiryDet.FieldTypeDSN == root.Settings.RentCustomFieldTypeDSN)
                {
                    return true;
                }
            }

            if (dsInquiryDet.Parent().TradeType == BelteRel.DataObjects.Enum.TradeType.Purchase)
            {
                if (dsInquiryDet.FieldTypeDSN == root.Settings.PurchasePriceFieldTypeDSN ||
                    dsInquiryDet.FieldTypeDSN == root.Settings.PurchasePriceSquareMeterFieldTypeDSN ||
                    dsInquiryDet.FieldTypeDSN == root.Settings.PurchaseCustomFieldTypeDSN)
                {
                    return true;
                }
            }
            return false;
        }

    }

    /// <summary>
    /// GetRepoItem creates the factory on its first call and returns that same instance on later
    /// calls of this registration object. The type key it registers is the interface, not the
    /// concrete class.
    /// </summary>
    internal class QuickSelFactoryRegInfo : IRegInfo
    {
        Interfaces.IQuickSelFactory _repoItem;

        #region IRegInfo Members

        IRepoItem IRegInfo.GetRepoItem()
        {
            if (_repoItem == null)
            {
                _repoItem = new QuickSelFactory();
            }
            return _repoItem;
        }

        Type IRegInfo.RepoItemType
        {
            get { return typeof(Interfaces.IQuickSelFactory); }
        }

        #endregion

    }
}
