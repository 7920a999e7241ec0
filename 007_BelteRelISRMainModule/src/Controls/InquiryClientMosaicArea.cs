// System namespaces
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

// DevExpress namespaces
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.LookAndFeel;

// ISR namespaces
using BelteRel.ISR.Common;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.Engine;
using BelteRel.ISR.MainModule.ComponentModel.Controls;
using BelteRel.ISR.MainModule.Controls.Base;
using BelteRel.ISR.MainModule.Event.Args;
using BelteRel.ISR.MainModule.Properties;
using BelteRel.ISR.MainModule.Selection;

// Belterel namespaces
using BelteRel.Common;
using BelteRel.Common.EvArgs;
using BelteRel.Common.Nodes;
using BelteRel.Common.Tools;
using BelteRel.DataObjects;
using BelteRel.DAL;

namespace BelteRel.ISR.MainModule.Controls
{
    /// <summary>
    /// Das UserControl (eigentlich mehr Panel) zur Darstellung der Kacheln.
    /// </summary>
    internal partial class InquiryClientMosaicArea : ClientAreaBaseControl
    {
        /// <summary>
        /// Mit diesem Lock werden alle Zugriff auf die unten aufgefuehrten Strukturen synchronisiert.
        /// </summary>
        private object _areaLock = new object();

        /// <summary>
        /// Dieses Objekt-Lock wird verwendet, um den Frost-Zugriff abzusichern.
        /// </summary>
        private object _selectionStateLock = new object();

        /// <summary>
        /// Erhaelt die Aussage, ob die Selektion eingefroren ist oder nicht. Will man einen Bereich einsortieren, nachdem man ihn einfroren hat, so sollte man versuchen diese Variable abzufragen.
        /// </summary>
        private bool _selectionIsFrozen = false;

        public InquiryClientMosaicArea()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Erstellt ein skaliertenes Bild aus einer Imagedatei.
        /// </summary>
        /// <param name="pFileName">   Dateiname der Imagedatei </param>
        /// <returns>skaliertens Image</returns>
        private Image CreateScaledImage(String pFileName)
        {
            Image retValue = null;

            // Throws on a null file name; an empty name yields null so callers can fall back to a
            // placeholder picture.
            if (pFileName.Length > 0)
            {
                // Every tile picture is scaled to fit the 135 x 110 target used by the mosaic
                // tiles.
                Image source = Image.FromFile(pFileName);
                try
                {
                    retValue = ImageTools.CreateMinScaledImage(source, 135d, 110d);
                }
                finally
                {
                    source.Dispose();
                }
            }

            return retValue;
        }

        /// <summary>
        /// Erstellt ein skaliertenes Bild aus einer Image.
        /// </summary>
        /// <param name="pImage">   Image </param>
        /// <returns>skaliertens Image</returns>
        private Image CreateScaledImage(Image pImage)
        {
            Image retValue = null;

            if (pImage != null)
            {
                retValue = ImageTools.CreateMinScaledImage(pImage, 135d, 110d);
            }

            return retValue;
        }

        /// <summary>
        /// Fügt ein MosaikViewItemControl in das FlowLayout-Panel ein.
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        private bool addMosaikViewItem(MosaicViewItemControl control)
        {
            bool isNew = false;

            lock (_areaLock)
            {
                // Duplicate check is by reference equality of DataSource, so the same selection
                // node never gets a second tile; a different node for the same entity still would.
                IEnumerable<MosaicViewItemControl> mvicTest = pnlFlowLayout.Controls.OfType<MosaicViewItemControl>().Where(mvi => mvi.DataSource == control.DataSource);

                // A control whose node is already shown is not added and not disposed here; the
                // caller still receives it even though isNew is false.
                if (mvicTest.Count() == 0)
                {
                    pnlFlowLayout.Controls.Add(control);
                    isNew = true;
                }
            }

            return isNew;
        }

        /// <summary>
        /// Erstellt und initialisiert ein neues MosaikViewItemControl.
        /// </summary>
        /// <param name="selectionNode"></param>
        /// <returns></returns>
        private MosaicViewItemControl createInitAndAddMosaikViewItem(ISRSelectionNode selectionNode)
        {
            MosaicViewItemControl mviItem = new MosaicViewItemControl(toolTipControl, this.Root);

            mviItem.DataSource = selectionNode;

            mviItem.SetEstateImage(getImage(selectionNode));

            addMosaikViewItem(mviItem);

            Thread.Sleep(1);

            return mviItem;
        }

        /// <summary>
        /// Ermittelt die Bildressource aus der selection node
        /// </summary>
        /// <param name="pNode">Selection node</param>
        private Image getImage(ISRSelectionNode pNode)
        {
            Image image = null;

            // Only Contact and the three estate kinds are handled; any other selection kind
            // returns null and the tile gets no picture.
            switch (Root.SelectionKind)
            {
                case ISRSelectionKind.Contact:
                    if (pNode.AddressNode != null)
                    {
                        Image contactPicture = Root.FFApplication.getContactPicture(pNode.AddressNode.AddressDSN);
                        image = CreateScaledImage(contactPicture);
                        if (contactPicture != null) contactPicture.Dispose();

                        if (image == null)
                        {
                            image = Resources.no_contactpicture_mosaic;
                        }
                    }
                    else
                    {
                        image = Resources.no_contactpicture_mosaic;
                    }
                    break;
                case ISRSelectionKind.Estate:
                case ISRSelectionKind.EstateToInquiry:
                case ISRSelectionKind.EstateByInquiry:
                    if (pNode.EstateNode != null)
                    {
                        // An empty or null short picture name falls back to the placeholder; a
                        // name that points to a missing file throws from Image.FromFile.
                        if (String.IsNullOrEmpty(pNode.EstateNode.ShortPicFileName))
                            image = Resources.no_estate_picture_mosaic;
                        else
                            image = CreateScaledImage(pNode.EstateNode.ShortPicFileName);
                    }
                    else
                    {
                        image = Resources.no_estate_picture_mosaic;
                    }
                    break;
            }

            return image;
        }

        /// <summary>
        /// Ermittelt eine nach der Bewertung absteigend geordnete Liste von Objekten aus der SelectionNodes.
        /// </summary>
        /// <param name="pList"></param>
        /// <returns></returns>
        private List<ISRSelectionNode> getSortedList(ISRSelectionNode[] pList)
        {
            // Monitor.Enter with the ref flag guarantees Exit runs only if the lock was actually
            // taken, even if entering is interrupted.
            bool locked = false;
            try
            {
                Monitor.Enter(_areaLock, ref locked);

                // Sorted descending by TotalRating, so the best match comes first; equal ratings
                // keep their original order because OrderByDescending is stable.
                return pList.OrderByDescending(a => a.TotalRating).ToList();
            }
            finally
            {
                if (locked)
                {
                    Monitor.Exit(_areaLock);
                }
            }
        }

        /// <summary>
        /// Sortiert die Controls im FlowLayoutPanel
        /// </summary>
        /// <param name="forceSort"></param>
        private void sortMosaicControls(Boolean forceSort = false)
        {
            List<ISRSelectionNode> pList = getSortedList(this.Root.Selection.Childs());

            // Always true, so the panel is rebuilt on every call and forceSort has no effect.
            bool isSelectionSelected = true;

            // With no children the old tiles are left as they are rather than cleared.
            if (pList.Count == 0)
                return;

            if (isSelectionSelected || forceSort)
            {
                // All tiles are disposed and recreated in rating order, because FlowLayout places
                // controls in insertion order.
                pnlFlowLayout.DisposeControls();
                foreach (ISRSelectionNode pISRSelectionNode in pList)
                {
                    // Es sollen alle Ergebnisse angezeigt werden
                    createInitAndAddMosaikViewItem(pISRSelectionNode);
                }
            }
        }

        /// <summary>
        /// Ordnet die Kacheln neu im FlowLayout-Panel an.
        /// </summary>
        /// <param name="forceRealign"></param>
        private void realignMosaicItems(Boolean forceRealign = false)
        {
            // Leaves room for the vertical scrollbar so tiles never wrap under it.
            pnlFlowLayout.Width = cntScroll.Width - SystemInformation.VerticalScrollBarWidth;

            // Height is the lowest tile bottom plus bottom padding, e.g. a tile at Y=300 with
            // height 150 and padding 10 gives 460.
            Int32 maxY = 0;
            foreach (Control c in pnlFlowLayout.Controls)
            {
                if (c.Location.Y + c.Size.Height > maxY)
                {
                    maxY = c.Location.Y + c.Size.Height;
                }
            }
            maxY += pnlFlowLayout.Padding.Bottom;

            // Scroll is reset before moving the panel so the fixed 10,10 offset is measured from
            // the top of the content.
            cntScroll.VerticalScroll.Value = 0;
            pnlFlowLayout.Location = new System.Drawing.Point(10, 10);
            pnlFlowLayout.Height = maxY;
            pnlFlowLayout.Focus();
        }

        /// <summary>
        /// Load-Eventhandler zur Kachelansicht.
        /// Hier findet die erste Initialisierung der Kachelansicht statt.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InquiryClientMosaicArea_Load(object sender, EventArgs e)
        {
            this.cntScroll.HorizontalScroll.Visible = false;
            this.cntScroll.HorizontalScroll.Enabled = false;

            // Fortschrittsanzeige starten
            ISRProgressInfoManager.StartProgress(this.MainControl);

            try
            {
                // The header counters are bound to the selection, so their values update without
                // code here.
                hfcFind.DataBindings.Add("Value", this.Root.Selection, "SelectionNodesCount"); //Count der selektionNodes;
                hfcOffer.DataBindings.Add("Value", this.Root.Selection, "SelectionDoOfferCount"); //Count der im Expose enthaltenen selectionNodes

                // Handlers registered below are removed in the Disposed handler; both lists must
                // be kept in step or the selection keeps this control alive.
                this.Disposed += InquiryClientMosaicArea_Disposed;

                this.Root.Selection.ChildNodeAdded += Selection_ChildNodeAdded;
                this.Root.Selection.ChildNodeRemoved += Selection_ChildNodeRemoved;
                this.Root.Selection.UpdateStateChanged += Selection_UpdateStateChanged;
                this.Root.SelectionChanged += Root_SelectionChanged;

                hfcFind.DataBindings.Add("TitleMultiple", this.Root.Selection, "HfcFindTitleMulti");
                hfcFind.DataBindings.Add("TitleSingle", this.Root.Selection, "HfcFindTitleSingle");
                hfcOffer.DataBindings.Add("TitleMultiple", this.Root.Selection, "hfcOfferTitle");
                hfcOffer.DataBindings.Add("TitleSingle", this.Root.Selection, "hfcOfferTitle");

                switch (this.Root.SelectionKind)
                {
                    case ISRSelectionKind.Contact:
                        // Header titles depend on whether contacts or estates are listed; they are
                        // set after binding so the bound headers pick them up.
                        this.Root.Selection.HfcFindTitleMulti = this.Root.TranslateString("Interessenten gefunden");
                        this.Root.Selection.HfcFindTitleSingle = this.Root.TranslateString("Interessent gefunden");
                        break;
                    default:
                        this.Root.Selection.HfcFindTitleMulti = this.Root.TranslateString("Immobilien gefunden");
                        this.Root.Selection.HfcFindTitleSingle = this.Root.TranslateString("Immobilie gefunden");
                        break;
                }



                this.Root.Selection.HfcOfferTitle = this.Root.TranslateString("ausgewählt");

                lock (_areaLock)
                {
                    // Clears any tiles before the first layout so realign starts from an empty
                    // panel.
                    pnlFlowLayout.DisposeControls();
                }

                realignMosaicItems();


                // Size is taken from the parent, so the control must already be parented when Load
                // runs.
                this.Width = this.Parent.Width;
                this.Height = this.Parent.Height - 1;
                this.Update();

                // Builds tiles only if nothing was added meanwhile, avoiding a second full
                // rebuild.
                if (pnlFlowLayout.Controls.Count == 0)
                    sortMosaicControls();

                // The tooltip must know Root and its content type before the first hover.
                toolTipControl.Init(this.Root);
                toolTipControl.ToolTipType = typeof(Controls.Tooltip.SelectionAnalysis);
            }
            finally
            {
                // Fortschrittsanzeige stoppen
                ISRProgressInfoManager.StopProgress();
            }

        }

        /// <summary>
        /// Handles the SelectionChanged event of the Root control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="BelteRel.ISR.MainModule.Event.Args.ISRSelectionChangedEventArgs"/> instance containing the event data.</param>
        private void Root_SelectionChanged(object sender, ISRSelectionChangedEventArgs e)
        {
            lock (_areaLock)
            {
                pnlFlowLayout.DisposeControls();
            }
            return;
        }

        private void Selection_UpdateStateChanged(object sender, FFUpdateStateEventArgs e)
        {
            lock (_selectionStateLock)
            {
                // Frozen is true only between begin and end; any other state unfreezes.
                this._selectionIsFrozen = (e.UpdateState == BelteRel.Common.Enums.FFUpdateState.Frozen);
            }

            // On end the headers resume updating and tiles are rebuilt once for the whole batch.
            if (e.UpdateState == BelteRel.Common.Enums.FFUpdateState.Free)
            {
                this.hfcFind.EndUpdate();
                this.hfcOffer.EndUpdate();

                
                sortMosaicControls();
                realignMosaicItems();
            }

            if (e.UpdateState == BelteRel.Common.Enums.FFUpdateState.Frozen)
            {
                this.hfcFind.BeginUpdate();
                this.hfcOffer.BeginUpdate();

                // On begin the tiles are dropped so no stale tiles remain while the selection is
                // changing.
                pnlFlowLayout.DisposeControls();
            }
        }

        /// <summary>
        /// EventHandler für Entfernen eines Child-Nodes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Selection_ChildNodeRemoved(object sender, FFNodeEventArgs e)
        {

        }

        /// <summary>
        /// Eventhandler für Hinzufügen eines Child-Nodes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Selection_ChildNodeAdded(object sender, FFNodeEventArgs e)
        {
        }

        /// <summary>
        /// Reaktion bei Resize des ScrollControls (eigentlich den FlowLayout-Panels)
        /// .. eigentlich sollten diese und andere Schritte stattfinden, sobald sich der View aendert.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cntScroll_Resize(object sender, EventArgs e)
        {
            // Layout is always recalculated, but realignment is skipped while the selection is
            // frozen so no tiles are arranged mid-update.
            pnlFlowLayout.LayoutEngine.InitLayout(pnlFlowLayout, BoundsSpecified.All);
            lock (this._selectionStateLock)
            {
                if (!this._selectionIsFrozen)
                {
                    pnlFlowLayout.SuspendLayout();
                    pnlFlowLayout.ResumeLayout(true);

                    realignMosaicItems();
                }
            }
        }

        /// <summary>
        /// Behandelt das ToolTipController Ereignis bei Anzeige eines verfügbaren Info-Fensters
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolTipControl_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            System.Windows.Forms.Control c = e.SelectedControl;

            // Walks up at most ten parents from the hovered control to find the tile that contains
            // it.
            for (int i = 0; i < 10; i++)
            {
            
                if (c is MosaicViewItemControl)
                {
                    // The tooltip is parented two levels above the panel when possible, so it can
                    // draw outside the scroll area.
                    this.toolTipControl.ToolTipControlParent = this.pnlFlowLayout.Parent != null && this.pnlFlowLayout.Parent.Parent != null ? this.pnlFlowLayout.Parent.Parent : this.pnlFlowLayout.Parent;
                    this.toolTipControl.ToolTipControl.BringToFront();

                    ((MosaicViewItemControl)c).DataSource.SetFocus();

                    Controls.Tooltip.SelectionAnalysis infoControl = ((Controls.Tooltip.SelectionAnalysis)this.toolTipControl.ToolTipControl);
                    // An empty Tag marks the tooltip as shown; "Hide" below marks it hidden.
                    this.toolTipControl.ToolTipControl.Tag = string.Empty;
                    Point tooltipLocation = new System.Drawing.Point(this.PointToClient(System.Windows.Forms.Control.MousePosition).X, this.PointToClient(System.Windows.Forms.Control.MousePosition).Y);

                    // The position is adjusted so the tooltip fits inside the parent's bounds.
                    ToolTipUserControl.CalcTooltipLocation(ref tooltipLocation, infoControl.Size, this.Parent.Height, this.Parent.Width, this.Root.ViewKind);
                    this.toolTipControl.ToolTipControl.Location = tooltipLocation;
                    // Empty info lets the controller show the custom control instead of text.
                    e.Info = new ToolTipControlInfo(string.Empty, string.Empty);
                    break;
                }

                c = c.Parent;
                if (c == null)
                    break;
            }

            // Wenn das Tooltip nicht über der Kachel erscheint -> true setzen, damit verschwindet es wenns nach einem Tooltip nichts mehr zum Anzeigen gibt
            if (!(c is MosaicViewItemControl))
            {
                this.toolTipControl.ToolTipControl.Tag = "Hide";
                this.toolTipControl.ToolTipControl.Hide();
            }
        }

        /// <summary>
        /// Event-Methode die dann gefeuert wird, wenn die UserControl gedisposed wird.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InquiryClientMosaicArea_Disposed(object sender, EventArgs e)
        {
            // Eventhandler für Manipulation der Child-Nodes entfernen.
            this.Root.Selection.ChildNodeAdded -= Selection_ChildNodeAdded;
            this.Root.Selection.ChildNodeRemoved -= Selection_ChildNodeRemoved;
            this.Root.Selection.UpdateStateChanged -= Selection_UpdateStateChanged;
            this.Root.SelectionChanged -= Root_SelectionChanged;

            pnlFlowLayout.DisposeControls();
        }

        private void pnlFlowLayout_ControlRemoved(object sender, ControlEventArgs e)
        {
            if (this.pnlFlowLayout.Controls.Count == 0)
            {
                // An empty panel shrinks to zero size so no blank scroll area remains.
                this.pnlFlowLayout.Height = 0;
                this.pnlFlowLayout.Width = 0;
            }
        }

        public override ISRSelectionNode getSelectionNodeByRow(int iRow)
        {
            // Indexes the unsorted child list, so the row number does not follow the rating order
            // of the tiles; an out-of-range row throws.
            return this.Root.Selection.Childs()[iRow];
        }
    }
}
