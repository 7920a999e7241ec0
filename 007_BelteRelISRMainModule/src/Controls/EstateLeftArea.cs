/*
 * Shows the selected estate's caption, provider, address, price and picture, and keeps them
 * current. Load subscribes to Root.PropertyChanged, and each change of SelectionEstate rebuilds
 * the label bindings and reloads the picture; Disposed removes that subscription again. Clicking
 * the picture or caption asks Root.FFApplication to show the estate, and clicking the provider row
 * shows its address. Buttons that are visible only under a debugger fill selection options from
 * Root.Settings and run Root.ExecuteSelection.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using BelteRel.Common.Tools;
using BelteRel.ISR.Engine;
using BelteRel.ISR.MainModule.Controls.Base;
using BelteRel.ISR.MainModule.DataSet.Estates;
using BelteRel.ISR.MainModule.Forms;
using BelteRel.UserOcxBridge.Interfaces;
using System.Drawing.Drawing2D;
using BelteRel.Common.Classic;

namespace BelteRel.ISR.MainModule.Controls
{
    public partial class EstateLeftArea : LeftAreaBaseControl
    {
        #region Ctor

        /// <summary>
        /// The four button rows are decided once, here: attaching a debugger later does not reveal
        /// them.
        /// </summary>
        public EstateLeftArea()
        {
            InitializeComponent();
            btSimulateFFActivateEvent.Visible = Debugger.IsAttached;
            btOptions.Visible = Debugger.IsAttached;
            btExec.Visible = Debugger.IsAttached;
            btnSave.Visible = Debugger.IsAttached;
        }


        /// <summary>
        /// The Disposed handler is what unhooks rootPropertyChanged, so Root does not keep calling
        /// into a disposed control. Binding and image loading run last, so the first selection is
        /// shown without waiting for a change event.
        /// </summary>
        private void EstateLeftControl_Load(object sender, EventArgs e)
        {
            Root.PropertyChanged += rootPropertyChanged;

            this.Disposed += EstateLeftArea_Disposed;

            pceMainImage.Properties.NullText = Root.TranslateString("Kein Bild vorhanden");

            renewDataBindings();
            reloadEstateImage();
        }

        /// <summary>
        /// Changes to any other Root property are ignored.
        /// </summary>
        private void rootPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectionEstate")
            {
                renewDataBindings();
                reloadEstateImage();
            }
        }

        #endregion

        #region Data binding

        /// <summary>
        /// Each binding is tied to the SelectionEstate instance present at this call, so a new
        /// selection needs new bindings. Clear comes first because WinForms rejects a second
        /// binding to the same control property. Binding Visible to the *Exists flags hides a whole
        /// row, and since the rows dock to the top and auto-size, the rows below move up.
        /// </summary>
        private void renewDataBindings()
        {
            lbEstateCaption.DataBindings.Clear();
            lbEstateCaption.DataBindings.Add("Text", Root.SelectionEstate, "IDTitleCaption");

            lbAdressCaption.DataBindings.Clear(); 
            lbAdressCaption.DataBindings.Add("Text", Root.SelectionEstate, "AddressCaption");

            lbProviderCaption.DataBindings.Clear();
            lbProviderCaption.DataBindings.Add("Text", Root.SelectionEstate, "ProspectCaption");

            lbPriceCaption.DataBindings.Clear();
            lbPriceCaption.DataBindings.Add("Text", Root.SelectionEstate, "PriceCaption");

            pncAddress.DataBindings.Clear();
            pncAddress.DataBindings.Add("Visible", Root.SelectionEstate, "AddressCaptionExists");

            pncProvider.DataBindings.Clear();
            pncProvider.DataBindings.Add("Visible", Root.SelectionEstate, "ProspectCaptionExists");

            pncPrice.DataBindings.Clear();
            pncPrice.DataBindings.Add("Visible", Root.SelectionEstate, "PriceCaptionExists");
        }



        /// <summary>
        /// The picture is scaled with a 140 by 140 limit, and the editor is sized to the image plus
        /// 10 pixels. For example, a 140 x 93 result gives a 150 x 103 editor. With no selection or
        /// no file, the code falls through to the empty state.
        /// </summary>
        private void reloadEstateImage()
        {
            Image img;
            DSEstate estate = Root.SelectionEstate;
            if (estate!=null)
            {
                if (File.Exists(estate.ShortPicFileName))
                {
                    Image srcImg = Image.FromFile(Root.SelectionEstate.ShortPicFileName);
                    img = ImageTools.CreateScaledImage(srcImg, 140, 140);
                    // Image.FromFile keeps the file locked until the image is disposed, so the
                    // source is released once the scaled copy exists.
                    srcImg.Dispose();
                    this.pceMainImage.Size = new Size(img.Width + 10, img.Height + 10);
                    this.pceMainImage.Image = img;
                    return;
                }
            }
          
            // The translated NullText is shown whenever the image is null.
            pceMainImage.Properties.NullText = Root.TranslateString("Kein Bild vorhanden");
            pceMainImage.Image = null;
        }

        #endregion

        #region Eventhandler

        /// <summary>
        /// Walks up the parent chain to the hosting control and calls its Form_Activate. The casts
        /// throw if this area is hosted in any other layout.
        /// </summary>
        private void btSimulateFFActivateEvent_Click(object sender, EventArgs e)
        {
            Panel xPnlMain = (System.Windows.Forms.Panel)this.Parent;
            UserControl xCtrlMain = (ISRMainControl)xPnlMain.Parent.Parent;
            IFFUserOcx xIFFUserOcx = (IFFUserOcx)xCtrlMain;
            xIFFUserOcx.Form_Activate();
        }

        /// <summary>
        /// Does nothing when no FFApplication is available.
        /// </summary>
        private void eventClick_JumpToObject(object sender, EventArgs e)
        {
            FFApplicationAdapter ffApp = Root.FFApplication;
            if (ffApp != null) ffApp.ObjShowDSN(Root.CurrentEstateDsn);
        }

        private void eventClick_JumpToAdress1(object sender, EventArgs e)
        {
            FFApplicationAdapter ffApp = Root.FFApplication;
            // Like the picture, this does nothing when no property is selected.
            if (ffApp != null && Root.SelectionEstate != null) ffApp.ADShowDSN(Root.SelectionEstate.Address1DSN);
        }

        #endregion

        #region Options und Exec

        /// <summary>
        /// Each run builds fresh options, so no values carry over from an earlier run.
        /// </summary>
        private void executeSelection()
        {
            ISRSelektionOptions options = new ISRSelektionOptions();
            UpdateSelectionOptions(options);
            this.Root.ExecuteSelection(options, true);
        }

        /// <summary>
        /// The selection runs only when the dialog closes with OK.
        /// </summary>
        private void btOptions_Click(object sender, EventArgs e)
        {
            ISROptionsForm frmOptions = new ISROptionsForm(Root);
            if (frmOptions.ShowDialog() == DialogResult.OK)
            {
                executeSelection();
            }
        }

        private void btExec_Click(object sender, EventArgs e)
        {
            executeSelection();
        }

        #endregion

        /// <summary>
        /// The base values are filled first, then overwritten or extended here. A division number
        /// stays null when no division is set.
        /// </summary>
        protected override void UpdateSelectionOptions(ISRSelektionOptions options)
        {
            base.UpdateSelectionOptions(options);
            options.FullRefresh = true;
            options.SelectionEstateDsn = Root.CurrentEstateDsn;
            options.SelectionInquiryDsn = Root.CurrentInquiryDsn;
            options.SelectionAddressDsn = Root.CurrentAddressDsn;
            options.PrioMin = Root.Settings.EstateMinPriority;
            options.PrioMax = Root.Settings.EstateMaxPriority;
            options.ListeAb = Root.Settings.InListFrom;
            options.KurzAb = Root.Settings.ShortOfferFrom;
            options.LangAb = Root.Settings.LongOfferFrom;
            options.AktiveAnfragen = Root.Settings.ActiveInquiries;
            options.AktiveObjekte = Root.Settings.ActiveEstates;
            options.AlgAnfragen = Root.Settings.Allgemein;
            options.Insertion = Root.Settings.Insertion;
            options.ZweifelObjekt = Root.Settings.Zweifel;

            options.AbteilungsNrObjekte = Root.Settings.DivisionEstate!=null? Root.Settings.DivisionEstate.DivisionNo : (int?) null;
            options.AbteilungsNrAnfragen = Root.Settings.DivisionInquiry != null ? Root.Settings.DivisionInquiry.DivisionNo : (int?)null;
        }

        private void EstateLeftArea_Disposed(object sender, EventArgs e)
        {
            Root.PropertyChanged -= rootPropertyChanged;
        }
    }
}
