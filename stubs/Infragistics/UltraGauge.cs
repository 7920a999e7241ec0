// Stand-in for the Infragistics controls (Infragistics.Win.UltraWinGauge and Infragistics.UltraGauge.Resources):
// the radial gauge parts a designer sets; UltraGauge paints each radial gauge as its dial, the coloured ranges
// of its scales, the axis labels and the needles at their values, on a WinForms control.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.UltraGauge.Resources;

namespace Infragistics.UltraGauge.Resources
{
    public enum Measure { Default, Percent }
    public enum RadialLabelOrientation { Default, Horizontal }
    public enum Gradient { Default, Vertical }

    public abstract class BrushElement
    {
        public Rectangle RelativeBounds { get; set; }
        public Measure RelativeBoundsMeasure { get; set; }
        internal abstract Color Fill { get; }
    }

    public class SolidFillBrushElement : BrushElement
    {
        public Color Color { get; set; }
        internal override Color Fill => Color;
    }

    public class SimpleGradientBrushElement : BrushElement
    {
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
        public Gradient GradientStyle { get; set; }
        /// <summary>
        /// Only EndColor is used, so the gradient is painted as one flat colour, unlike
        /// Infragistics; RadialGradientBrushElement likewise gives only its SurroundColor.
        /// </summary>
        internal override Color Fill => EndColor;
    }

    public class RadialGradientBrushElement : BrushElement
    {
        public Color CenterColor { get; set; }
        public Color SurroundColor { get; set; }
        public PointF CenterPoint { get; set; }
        public PointF FocusScales { get; set; }
        internal override Color Fill => SurroundColor;
    }

    public class BrushElementGroup : BrushElement
    {
        public List<BrushElement> BrushElements { get; } = new List<BrushElement>();
        internal override Color Fill => BrushElements.Select(b => b.Fill).LastOrDefault();
    }

    /// <summary>A gauge part filled by its brush elements (the last one shows).</summary>
    public class BrushedElement
    {
        public List<BrushElement> BrushElements { get; } = new List<BrushElement>();
        internal Color Fill => BrushElements.Select(b => b.Fill).LastOrDefault();
    }

    public class StrokeElement : BrushedElement
    {
        public Color Color { get; set; }
        public double Thickness { get; set; }
    }

    public class StrokedElement : BrushedElement
    {
        public StrokeElement StrokeElement { get; set; } = new StrokeElement();
    }

    public class RadialGaugeDial : StrokedElement
    {
        public double StartAngle { get; set; }
        public Measure BoundsMeasure { get; set; }
        public double CornerExtent { get; set; }
        public double InnerExtent { get; set; }
    }

    /// <summary>
    /// There is no StartValue in this stub, so Paint maps values from 0 up to EndValue.
    /// </summary>
    public class NumericAxis
    {
        public double EndValue { get; set; }
        public double TickmarkInterval { get; set; }
    }

    public class GaugeShadow : BrushedElement
    {
        public int Depth { get; set; }
    }

    public class RadialGaugeScaleLabels : BrushedElement
    {
        public double Extent { get; set; }
        public Font Font { get; set; }
        public RadialLabelOrientation Orientation { get; set; }
        public GaugeShadow Shadow { get; } = new GaugeShadow();
        public double SpanMaximum { get; set; }
    }

    public class RadialGaugeTickmarks : StrokedElement
    {
        public double StartExtent { get; set; }
        public double EndExtent { get; set; }
        public int StartWidth { get; set; }
        public double Frequency { get; set; }
    }

    public class RadialGaugeNeedleAnchor : StrokedElement
    {
        public double Radius { get; set; }
        public Measure RadiusMeasure { get; set; }
    }

    public class RadialGaugeNeedle : StrokedElement
    {
        /// <summary>
        /// Only stored: the needle cannot be dragged in this stub, unlike Infragistics.
        /// </summary>
        public bool AllowDrag { get; set; }
        public RadialGaugeNeedleAnchor Anchor { get; } = new RadialGaugeNeedleAnchor();
        public RadialGaugeNeedleAnchor BackAnchor { get; } = new RadialGaugeNeedleAnchor();
        public double EndExtent { get; set; }
        public double MidExtent { get; set; }
        public double MidWidth { get; set; }
        public double StartWidth { get; set; }
        public int Precision { get; set; }
        public object Value { get; set; }
        public Measure WidthMeasure { get; set; }
    }

    public class RadialGaugeRange : StrokedElement
    {
        public object StartValue { get; set; }
        public object EndValue { get; set; }
        public double InnerExtentStart { get; set; }
        public double InnerExtentEnd { get; set; }
        public double OuterExtent { get; set; }
    }

    public class RadialGaugeScale : BrushedElement
    {
        public List<NumericAxis> Axes { get; } = new List<NumericAxis>();
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
        public RadialGaugeScaleLabels Labels { get; } = new RadialGaugeScaleLabels();
        public RadialGaugeTickmarks MajorTickmarks { get; } = new RadialGaugeTickmarks();
        public RadialGaugeTickmarks MinorTickmarks { get; } = new RadialGaugeTickmarks();
        public List<RadialGaugeNeedle> Markers { get; } = new List<RadialGaugeNeedle>();
        public List<RadialGaugeRange> Ranges { get; } = new List<RadialGaugeRange>();
    }

    public abstract class Gauge : StrokedElement
    {
        internal abstract void Paint(Graphics g, RectangleF bounds);
    }

    public class RadialGauge : Gauge
    {
        public RadialGaugeDial Dial { get; } = new RadialGaugeDial();
        /// <summary>
        /// The stub never paints OverDial, the stroke elements, the tickmarks, the shadows or the
        /// needle anchors.
        /// </summary>
        public RadialGaugeDial OverDial { get; } = new RadialGaugeDial();
        public List<RadialGaugeScale> Scales { get; } = new List<RadialGaugeScale>();

        /// <summary>Angles in degrees clockwise from three o'clock; extents in percent of the radius.</summary>
        internal override void Paint(Graphics g, RectangleF bounds)
        {
            float radius = Math.Min(bounds.Width, bounds.Height) / 2;
            PointF center = new PointF(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
            Func<double, RectangleF> circle = extent => new RectangleF(center.X - radius * (float)extent / 100, center.Y - radius * (float)extent / 100, radius * (float)extent / 50, radius * (float)extent / 50);
            using (Brush dial = new SolidBrush(Dial.Fill.IsEmpty ? Color.LightGray : Dial.Fill)) g.FillEllipse(dial, circle(100));
            foreach (RadialGaugeScale scale in Scales)
            {
                double end = scale.Axes.Count > 0 ? scale.Axes[0].EndValue : 100;
                Func<object, float> angle = v => (float)(scale.StartAngle + (scale.EndAngle - scale.StartAngle) * Convert.ToDouble(v) / end);
                foreach (RadialGaugeRange range in scale.Ranges)
                    using (Brush brush = new SolidBrush(range.Fill)) g.FillPie(brush, Rectangle.Round(circle(range.OuterExtent)), angle(range.StartValue), angle(range.EndValue) - angle(range.StartValue));
                // The scale's label Font and Orientation are ignored. The text is drawn upright in
                // a generic sans-serif font sized to the radius.
                using (Brush text = new SolidBrush(scale.Labels.Fill.IsEmpty ? Color.Black : scale.Labels.Fill))
                using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(6, radius / 10), GraphicsUnit.Pixel))
                    for (double v = 0; scale.Axes.Count > 0 && scale.Axes[0].TickmarkInterval > 0 && v <= end; v += scale.Axes[0].TickmarkInterval)
                    {
                        double a = angle(v) * Math.PI / 180, r = radius * scale.Labels.Extent / 100;
                        SizeF size = g.MeasureString(v.ToString(), font);
                        g.DrawString(v.ToString(), font, text, center.X + (float)(r * Math.Cos(a)) - size.Width / 2, center.Y + (float)(r * Math.Sin(a)) - size.Height / 2);
                    }
                foreach (RadialGaugeNeedle needle in scale.Markers.Where(n => n.Value != null))
                {
                    double a = angle(needle.Value) * Math.PI / 180, r = radius * needle.EndExtent / 100;
                    using (Pen pen = new Pen(needle.Fill.IsEmpty ? Color.Black : needle.Fill, Math.Max(2, radius / 30)))
                        g.DrawLine(pen, center, new PointF(center.X + (float)(r * Math.Cos(a)), center.Y + (float)(r * Math.Sin(a))));
                }
            }
        }
    }
}

namespace Infragistics.Win.UltraWinGauge
{
    public class UltraGauge : Control
    {
        public UltraGauge()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public List<Gauge> Gauges { get; } = new List<Gauge>();

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (Gauge gauge in Gauges) gauge.Paint(e.Graphics, ClientRectangle);
        }
    }
}
