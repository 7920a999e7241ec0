// Stand-in for GMap.NET (GMap.NET, .MapProviders, .WindowsForms, .WindowsForms.Markers): the map
// types that 007 calls. GMapControl draws no tiles (no network); it shows its overlays' markers at
// their Web-Mercator positions around Position at the current Zoom on a plain EmptyTileColor
// background, with dragging, wheel zoom and marker enter/leave events.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using GMap.NET.MapProviders;

namespace GMap.NET
{
    public enum AccessMode { ServerOnly, ServerAndCache, CacheOnly }
    public enum MouseWheelZoomType { MousePositionAndCenter, MousePositionWithoutCenter, ViewCenter }

    public delegate void MapZoomChanged();

    public struct PointLatLng
    {
        public PointLatLng(double lat, double lng)
        {
            Lat = lat;
            Lng = lng;
        }

        /// <summary>
        /// Unlike GMap.NET, where Lat and Lng are public properties with setters, here they are
        /// internal and read-only, so code outside this stub can neither read nor change a
        /// position's coordinates.
        /// </summary>
        internal double Lat { get; }
        internal double Lng { get; }
    }

    public class GMaps
    {
        private GMaps() { }

        public static GMaps Instance { get; } = new GMaps();
        public AccessMode Mode { get; set; } = AccessMode.ServerAndCache;
    }
}

namespace GMap.NET.MapProviders
{
    public class GMapProvider
    {
        internal GMapProvider() { }

        /// <summary>Proxy for tile requests; kept only, since no tiles are fetched.</summary>
        public static IWebProxy WebProxy { get; set; }
    }

    public static class GMapProviders
    {
        public static readonly GMapProvider OpenStreetMapQuest = new GMapProvider();
    }
}

namespace GMap.NET.WindowsForms
{
    public enum HelperLineOptions { DontShow, ShowAlways, ShowOnModifierKey }
    public enum ScaleModes { Integer, Fractional, Dynamic }

    public delegate void MarkerEnter(GMapMarker item);
    public delegate void MarkerLeave(GMapMarker item);

    public abstract class GMapMarker
    {
        private PointLatLng _position;

        internal GMapMarker(PointLatLng position)
        {
            _position = position;
        }

        public PointLatLng Position
        {
            get => _position;
            set
            {
                _position = value;
                Overlay?.Control?.Invalidate();
            }
        }

        public GMapOverlay Overlay { get; internal set; }
        public object Tag { get; set; }

        /// <summary>Size of the drawn area and its offset from the position's pixel.</summary>
        internal Size Size { get; set; }
        internal Point Offset { get; set; }

        internal abstract void OnRender(Graphics g, Rectangle area);
    }

    public class GMapOverlay
    {
        public GMapOverlay(string id)
        {
            Id = id;
            Markers.CollectionChanged += (s, e) =>
            {
                // A removed marker keeps its Overlay, as 007's MyMarker still uses it after removing itself.
                if (e.NewItems != null)
                    foreach (GMapMarker marker in e.NewItems) marker.Overlay = this;
                Control?.MarkersChanged();
            };
        }

        public string Id { get; }
        public ObservableCollection<GMapMarker> Markers { get; } = new ObservableCollection<GMapMarker>();
        internal GMapControl Control { get; set; }
    }

    public class GMapControl : UserControl
    {
        private const double TileSize = 256;
        private PointLatLng _position;
        private double _zoom = 2;
        private GMapMarker _markerUnderMouse;
        private Point _dragStart;
        private PointLatLng _dragStartPosition;
        private bool _dragging;

        public GMapControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            Overlays.CollectionChanged += (s, e) =>
            {
                if (e.NewItems != null)
                    foreach (GMapOverlay overlay in e.NewItems) overlay.Control = this;
                MarkersChanged();
            };
        }

        public ObservableCollection<GMapOverlay> Overlays { get; } = new ObservableCollection<GMapOverlay>();
        public GMapProvider MapProvider { get; set; }
        /// <summary>
        /// Bearing, GrayScaleMode and NegativeMode are only stored in this stub and change nothing
        /// that is drawn, whereas GMap.NET rotates the map by Bearing and applies the gray-scale
        /// and negative color modes to its tiles.
        /// </summary>
        public float Bearing { get; set; }
        public bool CanDragMap { get; set; } = true;
        public MouseButtons DragButton { get; set; } = MouseButtons.Right;
        public Color EmptyTileColor { get; set; } = Color.Navy;
        public bool GrayScaleMode { get; set; }
        public HelperLineOptions HelperLineOption { get; set; }
        public bool IgnoreMarkerOnMouseWheel { get; set; }
        public int LevelsKeepInMemmory { get; set; } = 5;
        public bool MarkersEnabled { get; set; } = true;
        public int MaxZoom { get; set; } = 17;
        public int MinZoom { get; set; } = 2;
        public MouseWheelZoomType MouseWheelZoomType { get; set; }
        public bool NegativeMode { get; set; }
        public bool PolygonsEnabled { get; set; } = true;
        public int RetryLoadTile { get; set; }
        public bool RoutesEnabled { get; set; } = true;
        public ScaleModes ScaleMode { get; set; }
        public Color SelectedAreaFillColor { get; set; }
        public bool ShowCenter { get; set; } = true;
        public bool ShowTileGridLines { get; set; }

        public event MapZoomChanged OnMapZoomChanged;
        public event MarkerEnter OnMarkerEnter;
        public event MarkerLeave OnMarkerLeave;

        public PointLatLng Position
        {
            get => _position;
            set
            {
                _position = value;
                Invalidate();
            }
        }

        public double Zoom
        {
            get => _zoom;
            set
            {
                double zoom = ScaleMode == ScaleModes.Integer ? Math.Round(value) : value;
                if (MaxZoom >= MinZoom) zoom = Math.Max(MinZoom, Math.Min(MaxZoom, zoom));
                if (zoom == _zoom) return;
                _zoom = zoom;
                Invalidate();
                OnMapZoomChanged?.Invoke();
            }
        }

        /// <summary>Centers on the overlay's markers and zooms in as far as they all fit.</summary>
        public bool ZoomAndCenterMarkers(string overlayId)
        {
            var points = Overlays.Where(o => overlayId == null || o.Id == overlayId)
                .SelectMany(o => o.Markers).Select(m => m.Position).ToList();
            if (points.Count == 0) return false;
            double north = points.Max(p => p.Lat), south = points.Min(p => p.Lat);
            double east = points.Max(p => p.Lng), west = points.Min(p => p.Lng);
            int zoom = Math.Max(MinZoom, 0);
            for (int z = Math.Max(MaxZoom, zoom); z >= zoom; z--)
            {
                PointF nw = Project(new PointLatLng(north, west), z), se = Project(new PointLatLng(south, east), z);
                if (se.X - nw.X <= Math.Max(1, Width - 40) && se.Y - nw.Y <= Math.Max(1, Height - 80))
                {
                    zoom = z;
                    break;
                }
            }
            PointF a = Project(new PointLatLng(north, west), zoom), b = Project(new PointLatLng(south, east), zoom);
            _position = Unproject(new PointF((a.X + b.X) / 2, (a.Y + b.Y) / 2 - 12), zoom);
            Invalidate();
            Zoom = zoom;
            return true;
        }

        internal void MarkersChanged() => Invalidate();

        /// <summary>Web-Mercator pixel of a position at a zoom level.</summary>
        private static PointF Project(PointLatLng point, double zoom)
        {
            double size = TileSize * Math.Pow(2, zoom);
            double lat = Math.Max(-85.05112878, Math.Min(85.05112878, point.Lat)) * Math.PI / 180;
            double x = (point.Lng + 180) / 360 * size;
            double y = (1 - Math.Log(Math.Tan(lat) + 1 / Math.Cos(lat)) / Math.PI) / 2 * size;
            return new PointF((float)x, (float)y);
        }

        private static PointLatLng Unproject(PointF pixel, double zoom)
        {
            double size = TileSize * Math.Pow(2, zoom);
            double lng = pixel.X / size * 360 - 180;
            double n = Math.PI * (1 - 2 * pixel.Y / size);
            return new PointLatLng(Math.Atan(Math.Sinh(n)) * 180 / Math.PI, lng);
        }

        private Point ToScreen(PointLatLng point)
        {
            PointF p = Project(point, _zoom), c = Project(_position, _zoom);
            return new Point((int)Math.Round(p.X - c.X + Width / 2.0), (int)Math.Round(p.Y - c.Y + Height / 2.0));
        }

        private PointLatLng FromScreen(Point point)
        {
            PointF c = Project(_position, _zoom);
            return Unproject(new PointF((float)(c.X + point.X - Width / 2.0), (float)(c.Y + point.Y - Height / 2.0)), _zoom);
        }

        private Rectangle MarkerArea(GMapMarker marker)
        {
            Point p = ToScreen(marker.Position);
            return new Rectangle(p.X + marker.Offset.X, p.Y + marker.Offset.Y, marker.Size.Width, marker.Size.Height);
        }

        private GMapMarker MarkerAt(Point point) =>
            !MarkersEnabled ? null : Overlays.SelectMany(o => o.Markers).LastOrDefault(m => MarkerArea(m).Contains(point));

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(EmptyTileColor);
            if (MarkersEnabled)
            {
                foreach (GMapMarker marker in Overlays.SelectMany(o => o.Markers).ToList())
                {
                    Rectangle area = MarkerArea(marker);
                    if (area.IntersectsWith(ClientRectangle)) marker.OnRender(e.Graphics, area);
                }
            }
            if (ShowCenter)
            {
                int x = Width / 2, y = Height / 2;
                e.Graphics.DrawLine(Pens.Red, x - 5, y, x + 5, y);
                e.Graphics.DrawLine(Pens.Red, x, y - 5, x, y + 5);
            }
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (CanDragMap && e.Button == DragButton)
            {
                _dragging = true;
                _dragStart = e.Location;
                _dragStartPosition = _position;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _dragging = false;
            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_dragging)
            {
                PointF start = Project(_dragStartPosition, _zoom);
                Position = Unproject(new PointF(start.X - (e.X - _dragStart.X), start.Y - (e.Y - _dragStart.Y)), _zoom);
            }
            GMapMarker marker = MarkerAt(e.Location);
            if (marker == _markerUnderMouse) return;
            if (_markerUnderMouse != null) OnMarkerLeave?.Invoke(_markerUnderMouse);
            _markerUnderMouse = marker;
            if (marker != null) OnMarkerEnter?.Invoke(marker);
            Cursor = marker != null ? Cursors.Hand : Cursors.Default;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (_markerUnderMouse == null) return;
            GMapMarker marker = _markerUnderMouse;
            _markerUnderMouse = null;
            OnMarkerLeave?.Invoke(marker);
        }

        /// <summary>Zooms one level per notch; the point under the mouse stays put unless centered on the view.</summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!IgnoreMarkerOnMouseWheel && MarkerAt(e.Location) != null) return;
            PointLatLng anchor = FromScreen(e.Location);
            Zoom = _zoom + Math.Sign(e.Delta);
            if (MouseWheelZoomType == MouseWheelZoomType.ViewCenter) return;
            if (MouseWheelZoomType == MouseWheelZoomType.MousePositionAndCenter)
            {
                Position = anchor;
                return;
            }
            PointF a = Project(anchor, _zoom);
            Position = Unproject(new PointF((float)(a.X - (e.X - Width / 2.0)), (float)(a.Y - (e.Y - Height / 2.0))), _zoom);
        }
    }
}

namespace GMap.NET.WindowsForms.Markers
{
    /// <summary>Marker drawn with its bitmap, the bitmap's bottom center at the position.</summary>
    public class GMarkerGoogle : GMapMarker
    {
        private readonly Bitmap _bitmap;

        public GMarkerGoogle(PointLatLng position, Bitmap bitmap) : base(position)
        {
            _bitmap = bitmap;
            Size = bitmap?.Size ?? new Size(20, 34);
            Offset = new Point(-Size.Width / 2, -Size.Height);
        }

        internal override void OnRender(Graphics g, Rectangle area)
        {
            if (_bitmap != null)
            {
                g.DrawImage(_bitmap, area);
                return;
            }
            g.FillEllipse(Brushes.Red, area.X, area.Y, area.Width, area.Width);
        }
    }
}

// Namespaces that 007 only imports; each needs a type to exist.
namespace GMap.NET.WindowsForms.ToolTips { internal static class NamespaceAnchor { } }
