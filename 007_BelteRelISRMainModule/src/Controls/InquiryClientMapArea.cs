/*
 * Keeps a map in step with the selection held by Root.Selection, with one marker per selected
 * estate that has positive coordinates. gMapControl_Load sets up the map, the marker overlay and
 * the proxy, and the control's Load handler then binds the header counters, adds markers for the
 * existing selection and subscribes to later additions and removals. MyMarker swaps a marker's
 * icon whenever its node's DoOffer flag changes. Mouse handlers share ToolTipX/ToolTipY,
 * MarkerPosition and dblClickMarker: entering a marker starts a 500 ms timer that shows the
 * SelectionAnalysis panel, moving away hides it, and a double-click opens the estate under the
 * cursor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BelteRel.Common.Nodes;
using BelteRel.Common.Nodes.Interfaces;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using GMap.NET;
using GMap.NET.MapProviders;
using System.Net;
using GMap.NET.WindowsForms.ToolTips;
using BelteRel.ISR.MainModule.Selection;
using BelteRel.ISR.MainModule.Controls.Base;
using BelteRel.ISR.MainModule.Controls.Tooltip;

namespace BelteRel.ISR.MainModule.Controls
{
    internal partial class InquiryClientMapArea : ClientAreaBaseControl
    {
        /// <summary>
        /// Created in gMapControl_Load and null until then; the marker add, find and remove code
        /// all works on it.
        /// </summary>
        GMapOverlay markersOverlay;
        /// <summary>
        /// Marker currently under the cursor, set on enter and cleared on leave, so a double-click
        /// on empty map does nothing.
        /// </summary>
        GMarkerGoogle dblClickMarker;
        SelectionAnalysis selAn = new SelectionAnalysis();
        /// <summary>
        /// Marker tagged with its selection node that replaces itself with an offer or no-offer
        /// icon when the node's DoOffer changes.
        /// </summary>
        private class MyMarker : GMarkerGoogle
        {
            private GMarkerGoogle _markDoOffer;
            private GMarkerGoogle _markDoNoOffer;
            public ISRSelectionNode Node { get; private set; }
            public MyMarker(PointLatLng pnl, Bitmap bmp, ISRSelectionNode node)
                : base(pnl, bmp)
            {
                Node = node;
                Tag = node;
                Node.PropertyChanged += Node_PropertyChanged;
            }
            private void Node_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                // The property name is compared case-insensitively, so "DoOffer" and "doOffer"
                // both trigger the swap.
                if (e.PropertyName.ToLower() == "dooffer")
                {
                    // Both replacement markers are built once, on the first change, and reused
                    // afterwards; each is tagged with the same node so node-ID lookups still find
                    // it.
                    if (_markDoOffer == null) { _markDoOffer = new GMarkerGoogle(this.Position, Properties.Resources.condominium.ToBitmap()); _markDoOffer.Tag = Node; }
                    if (_markDoNoOffer == null) { _markDoNoOffer = new GMarkerGoogle(this.Position, Properties.Resources.condominium_light.ToBitmap()); _markDoNoOffer.Tag = Node; }
                    GMarkerGoogle markDoOffer;
                    GMarkerGoogle markDoNOOffer;
                    if (Node.DoOffer)
                    {
                        markDoOffer = _markDoOffer;
                        markDoNOOffer = _markDoNoOffer;
                        _markDoOffer.Position = Position;
                    }
                    else
                    {
                        markDoOffer = _markDoNoOffer;
                        markDoNOOffer = _markDoOffer;
                        _markDoNoOffer.Position = Position; 
                    }
                    if (Overlay != null)
                    {
                        for (int i = 0; i < Overlay.Markers.Count; i++)
                        {
                            // The two replacements and this marker share one node ID, so this
                            // removes every marker for the node before the chosen one is added.
                            if (((INode)Overlay.Markers[i].Tag).NodeID == ((INode)markDoNOOffer.Tag).NodeID) Overlay.Markers.Remove(Overlay.Markers[i]);
                        }
                        Overlay.Markers.Add(markDoOffer);
                    }

                }
            }
            
        }
        /// <summary>
        /// Last cursor position over the map, written by MouseMove and read when a marker is
        /// entered.
        /// </summary>
        int ToolTipX, ToolTipY;
        /// <summary>
        /// Cursor position recorded on marker enter; MouseMove measures its distance from it to
        /// decide when to hide the tooltip.
        /// </summary>
        System.Drawing.Point MarkerPosition;
        public InquiryClientMapArea()
        {
            InitializeComponent();
        }

        private void gMapControl_Load(object sender, EventArgs e)
        {
            gMapControl.MapProvider = GMap.NET.MapProviders.GMapProviders.OpenStreetMapQuest;
            
            GMaps.Instance.Mode = GMap.NET.AccessMode.ServerAndCache;
            gMapControl.OnMarkerEnter += new MarkerEnter(gMapControl_OnMarkerEnter);
            gMapControl.OnMarkerLeave += new MarkerLeave(gMapControl_OnMarkerLeave);
            gMapControl.DoubleClick += new EventHandler(gMapControl_DoubleClick);
            gMapControl.DragButton = MouseButtons.Left;
            gMapControl.ShowCenter = false;
            //Setup Marker Overlays
            markersOverlay = new GMapOverlay("markers");
            gMapControl.Overlays.Add(markersOverlay);

            gMapControl.IgnoreMarkerOnMouseWheel = true;

            gMapControl.Position = new PointLatLng(50, 7);

            // A proxy failure does not stop the map loading: a null argument is only logged as an
            // error, and any other exception is logged as a warning and also shown to the user.
            try
            {
                var proxyRepo = new BelteRel.Proxy.Shared.ProxyRepository(Root.AdoNetConnectionString);
                var proxySettings = proxyRepo.GetSettings(null);
                GMapProvider.WebProxy = BelteRel.Proxy.Shared.ProxyHelper.GetWorkingProxy(proxySettings, null);
            }
            catch (ArgumentNullException argEx)
            {
                Root.Log(BelteRel.Common.Messaging.FFLogMsgType.Error, "ArgumentNull Exception bei Proxy-Einstellungen in Map Ansicht" + Environment.NewLine + argEx.ToString());
            }
            catch (Exception ex)
            {
                Root.Log(BelteRel.Common.Messaging.FFLogMsgType.Warning, "Exception bei Proxy-Einstellungen in Map Ansicht" + Environment.NewLine + ex.ToString());
                Root.showMessageBox("Proxy-Einstellungen", "Beim Laden der Proxy-Einstellungen ist ein Fehler aufgetreten. Bitte prüfen Sie Ihre Proxy-Einstellungen.");
            }
            // Reparents the zoom slider onto the map so it floats over the map instead of sitting
            // in the header panel.
            panelControlZoomer.Parent = gMapControl;

            estateSelected.Text = Root.TranslateString(estateSelected.Text);
            estateNotSelected.Text = Root.TranslateString(estateNotSelected.Text);

        }
        /// <summary>
        /// Ensures StartProgress runs once per burst of tile loads; OnTileLoadComplete clears it so
        /// the next burst starts progress again.
        /// </summary>
        bool _tileLoadStartRaised = false;
        private void gMapControl_OnTileLoadStart()
        {
            if (!_tileLoadStartRaised)
            {
                _tileLoadStartRaised = true;
                ISRProgressInfoManager.StartProgress(MainControl);
            }
        }

        private void gMapControl_OnTileLoadComplete(long ElapsedMilliseconds)
        {
            _tileLoadStartRaised = false;
            ISRProgressInfoManager.StopProgress();
        }

        private void InquiryClientMapArea_Load(object sender, EventArgs e)
        {
            
            // The counters bind to selection properties, so they update as the selection changes
            // without code here.
            hfcFind.DataBindings.Add("Value", Root.Selection, "SelectionNodesCount");
            hfcFind.TitleSingle = Root.TranslateString("Immobilie gefunden");
            hfcFind.TitleMultiple = Root.TranslateString("Immobilien gefunden");

            hfcOffer.DataBindings.Add("Value", Root.Selection, "SelectionDoOfferCount");
            hfcOffer.TitleSingle = Root.TranslateString("ausgewählt");
            hfcOffer.TitleMultiple = Root.TranslateString("ausgewählt");

            Root.Selection.ChildNodeAdded += new EventHandler<FFNodeEventArgs>(Selection_ChildNodeAdded);
            Root.Selection.ChildNodeRemoved += new EventHandler<FFNodeEventArgs>(Selection_ChildNodeRemoved);
            
            // Markers for the existing selection skip auto-zoom; a single ZoomAndCenterMarkers
            // call follows once all are added.
            foreach (ISRSelectionNode selectionNode in Root.Selection.Childs())
            { 
                createMarker(selectionNode, false);
            }
            gMapControl.ZoomAndCenterMarkers(markersOverlay.Id.ToString());

            // The analysis panel goes on the map's parent so it can be drawn above the map, and
            // stays hidden until the tooltip timer fires.
            selAn.Parent = gMapControl.Parent;
            selAn.BringToFront();
            selAn.Init(Root);
            selAn.Hide();


        }

        private void Selection_ChildNodeRemoved(object sender, FFNodeEventArgs e)
        {
            // Only the first marker matching the node ID is removed.
            GMapMarker marker = FindMarkerByNode((ISRSelectionNode)e.Node);
            if (marker != null)
            {
                markersOverlay.Markers.Remove(marker);
            }

        }
        /// <summary>
        /// Linear search by NodeID over the overlay; returns the first match or null when the node
        /// has no marker, for example because its coordinates were filtered out.
        /// </summary>
        private GMapMarker FindMarkerByNode(ISRSelectionNode node)
        {
            for (int i = 0; i < markersOverlay.Markers.Count; i++)
            {
                GMapMarker marker = (GMapMarker)markersOverlay.Markers[i];
                if (((INode)marker.Tag).NodeID == node.NodeID)
                {
                    return markersOverlay.Markers[i];
                }
            }
            return null;
        }
        private void Selection_ChildNodeAdded(object sender, FFNodeEventArgs e)
        {
            ISRSelectionNode selectionNode = (ISRSelectionNode)e.Node;
            if (selectionNode != null)
            {
                // Nodes added later zoom and re-centre the map on every addition.
                createMarker(selectionNode);
            }
        }

        private void createMarker(ISRSelectionNode selectionNode, bool doAutoZoom = true)
        {
            Bitmap bmp;
            if (selectionNode.EstateNode != null)
            {
                // Both coordinates must be strictly positive, so a node at 0 or with a negative
                // latitude or longitude gets no marker.
                if (selectionNode.EstateNode.GeoCoordinate.Latitude > 0 && selectionNode.EstateNode.GeoCoordinate.Longitude > 0)
                {
                    if (selectionNode.DoOffer)
                    {
                        bmp = Properties.Resources.condominium.ToBitmap();
                    }
                    else
                    {
                        bmp = Properties.Resources.condominium_light.ToBitmap();
                    }

                    GMarkerGoogle marker = new MyMarker(new PointLatLng(selectionNode.EstateNode.GeoCoordinate.Latitude, selectionNode.EstateNode.GeoCoordinate.Longitude), bmp, selectionNode);
                    markersOverlay.Markers.Add((GMapMarker)marker);
                    if (doAutoZoom) gMapControl.ZoomAndCenterMarkers(markersOverlay.Id.ToString());
                }
            }
        }

        private void gMapControl_DoubleClick(object sender, EventArgs e)
        {
            if (dblClickMarker != null)
            {
                var app = Root.FFApplication;

                if (app != null)
                {
                    // Opens the estate by the EstateDSN of the node tagged on the marker under the
                    // cursor.
                    app.ObjShowDSN(((ISRSelectionNode)dblClickMarker.Tag).EstateDSN);
                }
            }
        }

        private void gMapControl_OnMarkerLeave(GMapMarker item)
        {
            dblClickMarker = null;
        }

        private void gMapControl_OnMarkerEnter(GMapMarker item)
        {
            timerTooltip.Enabled = true;
            timerTooltip.Start();
            // Uses the cursor position from the last MouseMove, not the marker's geographic
            // position.
            var pos = new System.Drawing.Point(ToolTipX, ToolTipY);
            MarkerPosition = pos;
            dblClickMarker = (GMarkerGoogle)item;
            selAn.Hide();
            ((ISRSelectionNode)dblClickMarker.Tag).SetFocus();


            // Adjusts pos in place so the panel fits inside the map's height and width;
            // MarkerPosition keeps the unadjusted cursor point.
            ToolTipUserControl.CalcTooltipLocation(
                           ref pos,
                           selAn.Size,
                           gMapControl.Height,
                           gMapControl.Width,
                            Root.ViewKind
                           );
            selAn.Location = pos;
        }

        private void gMapControl_MouseMove(object sender, MouseEventArgs e)
        {
            ToolTipX = e.X;
            ToolTipY = e.Y;
            // The tooltip stays while the cursor is within 30% of the entry point on each axis:
            // with an entry at (200, 100), it hides once X leaves 140 to 260 or Y leaves 70 to
            // 130.
            if(ToolTipX > MarkerPosition.X * 1.3 || ToolTipX < MarkerPosition.X * 0.7 || ToolTipY > MarkerPosition.Y * 1.3 || ToolTipY < MarkerPosition.Y * 0.7)
            {
                selAn.Hide();
                timerTooltip.Enabled = false;
                timerTooltip.Stop();
            }
        }

        private void gMapControl_MouseDown(object sender, MouseEventArgs e)
        {
            selAn.Hide();
        }

        private void gMapControl_OnMapZoomChanged()
        {
            selAn.Hide();
            // Fractional zoom is truncated for the slider; both the slider and the map span 3 to
            // 18, so the value stays in range.
            zoomTrackBarControlZoomer.Value = (int)gMapControl.Zoom;
        }

        private void zoomTrackBarControlZoomer_ValueChanged(object sender, EventArgs e)
        {
            // Setting the slider from OnMapZoomChanged fires this too, writing the whole-number
            // zoom back to the map.
            gMapControl.Zoom = zoomTrackBarControlZoomer.Value;
        }

        private void timerTooltip_Tick(object sender, EventArgs e)
        {
            // Acts as a one-shot delay: the timer stops on its first tick, so the panel shows once
            // per marker enter.
            timerTooltip.Enabled = false;
            timerTooltip.Stop();
            selAn.Show();
        }

        public override ISRSelectionNode getSelectionNodeByRow(Int32 iRow)
        {
            // Indexes the selection's children directly, so iRow must be within their count.
            return Root.Selection.Childs()[iRow];
        }

    }
}
