namespace BelteRel.Solution.Classic.UserInterface.Controls.Cockpit
{
    partial class GaugeBox
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.UltraGauge.Resources.RadialGauge radialGauge1 = new Infragistics.UltraGauge.Resources.RadialGauge();
            Infragistics.UltraGauge.Resources.BrushElementGroup brushElementGroup1 = new Infragistics.UltraGauge.Resources.BrushElementGroup();
            Infragistics.UltraGauge.Resources.SimpleGradientBrushElement simpleGradientBrushElement1 = new Infragistics.UltraGauge.Resources.SimpleGradientBrushElement();
            Infragistics.UltraGauge.Resources.SimpleGradientBrushElement simpleGradientBrushElement2 = new Infragistics.UltraGauge.Resources.SimpleGradientBrushElement();
            Infragistics.UltraGauge.Resources.SimpleGradientBrushElement simpleGradientBrushElement3 = new Infragistics.UltraGauge.Resources.SimpleGradientBrushElement();
            Infragistics.UltraGauge.Resources.RadialGradientBrushElement radialGradientBrushElement1 = new Infragistics.UltraGauge.Resources.RadialGradientBrushElement();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GaugeBox));
            Infragistics.UltraGauge.Resources.BrushElementGroup brushElementGroup2 = new Infragistics.UltraGauge.Resources.BrushElementGroup();
            Infragistics.UltraGauge.Resources.RadialGradientBrushElement radialGradientBrushElement2 = new Infragistics.UltraGauge.Resources.RadialGradientBrushElement();
            Infragistics.UltraGauge.Resources.RadialGaugeScale radialGaugeScale1 = new Infragistics.UltraGauge.Resources.RadialGaugeScale();
            Infragistics.UltraGauge.Resources.NumericAxis numericAxis1 = new Infragistics.UltraGauge.Resources.NumericAxis();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement1 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement2 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement3 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement4 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement5 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.RadialGaugeNeedle radialGaugeNeedle1 = new Infragistics.UltraGauge.Resources.RadialGaugeNeedle();
            Infragistics.UltraGauge.Resources.SimpleGradientBrushElement simpleGradientBrushElement4 = new Infragistics.UltraGauge.Resources.SimpleGradientBrushElement();
            Infragistics.UltraGauge.Resources.SimpleGradientBrushElement simpleGradientBrushElement5 = new Infragistics.UltraGauge.Resources.SimpleGradientBrushElement();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement6 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement7 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement8 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.RadialGaugeRange radialGaugeRange1 = new Infragistics.UltraGauge.Resources.RadialGaugeRange();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement9 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.StrokeElement strokeElement1 = new Infragistics.UltraGauge.Resources.StrokeElement();
            Infragistics.UltraGauge.Resources.RadialGaugeRange radialGaugeRange2 = new Infragistics.UltraGauge.Resources.RadialGaugeRange();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement10 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.RadialGaugeRange radialGaugeRange3 = new Infragistics.UltraGauge.Resources.RadialGaugeRange();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement11 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.StrokeElement strokeElement2 = new Infragistics.UltraGauge.Resources.StrokeElement();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lHeader = new System.Windows.Forms.Label();
            this.ultraGauge1 = new Infragistics.Win.UltraWinGauge.UltraGauge();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lHeader, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.ultraGauge1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(538, 366);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lHeader
            // 
            this.lHeader.AutoSize = true;
            this.lHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(30)))), ((int)(((byte)(20)))));
            this.lHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lHeader.Font = new System.Drawing.Font("FrutigerNext LT Regular", 18F);
            this.lHeader.ForeColor = System.Drawing.Color.White;
            this.lHeader.Location = new System.Drawing.Point(0, 0);
            this.lHeader.Margin = new System.Windows.Forms.Padding(0);
            this.lHeader.Name = "lHeader";
            this.lHeader.Size = new System.Drawing.Size(538, 30);
            this.lHeader.TabIndex = 0;
            this.lHeader.Text = "Header";
            this.lHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ultraGauge1
            // 
            this.ultraGauge1.BackColor = System.Drawing.Color.Transparent;
            this.ultraGauge1.Dock = System.Windows.Forms.DockStyle.Fill;
            simpleGradientBrushElement1.EndColor = System.Drawing.Color.DimGray;
            simpleGradientBrushElement1.RelativeBounds = new System.Drawing.Rectangle(0, 0, 100, 100);
            simpleGradientBrushElement1.RelativeBoundsMeasure = Infragistics.UltraGauge.Resources.Measure.Percent;
            simpleGradientBrushElement1.StartColor = System.Drawing.Color.DarkGray;
            simpleGradientBrushElement2.EndColor = System.Drawing.Color.LightGray;
            simpleGradientBrushElement2.RelativeBounds = new System.Drawing.Rectangle(2, 2, 96, 96);
            simpleGradientBrushElement2.RelativeBoundsMeasure = Infragistics.UltraGauge.Resources.Measure.Percent;
            simpleGradientBrushElement2.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            simpleGradientBrushElement3.EndColor = System.Drawing.Color.White;
            simpleGradientBrushElement3.RelativeBounds = new System.Drawing.Rectangle(3, 3, 94, 94);
            simpleGradientBrushElement3.RelativeBoundsMeasure = Infragistics.UltraGauge.Resources.Measure.Percent;
            simpleGradientBrushElement3.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            brushElementGroup1.BrushElements.Add(simpleGradientBrushElement1);
            brushElementGroup1.BrushElements.Add(simpleGradientBrushElement2);
            brushElementGroup1.BrushElements.Add(simpleGradientBrushElement3);
            radialGauge1.Dial.BrushElements.Add(brushElementGroup1);
            radialGauge1.Dial.StartAngle = 180D;
            radialGradientBrushElement1.CenterPoint = ((System.Drawing.PointF)(resources.GetObject("radialGradientBrushElement1.CenterPoint")));
            radialGradientBrushElement1.FocusScales = ((System.Drawing.PointF)(resources.GetObject("radialGradientBrushElement1.FocusScales")));
            radialGradientBrushElement1.SurroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(241)))), ((int)(((byte)(245)))));
            radialGauge1.Dial.StrokeElement.BrushElements.Add(radialGradientBrushElement1);
            radialGauge1.OverDial.BoundsMeasure = Infragistics.UltraGauge.Resources.Measure.Percent;
            radialGradientBrushElement2.CenterColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            radialGradientBrushElement2.CenterPoint = ((System.Drawing.PointF)(resources.GetObject("radialGradientBrushElement2.CenterPoint")));
            radialGradientBrushElement2.FocusScales = ((System.Drawing.PointF)(resources.GetObject("radialGradientBrushElement2.FocusScales")));
            radialGradientBrushElement2.RelativeBounds = new System.Drawing.Rectangle(11, 11, 50, 50);
            radialGradientBrushElement2.RelativeBoundsMeasure = Infragistics.UltraGauge.Resources.Measure.Percent;
            radialGradientBrushElement2.SurroundColor = System.Drawing.Color.Transparent;
            brushElementGroup2.BrushElements.Add(radialGradientBrushElement2);
            radialGauge1.OverDial.BrushElements.Add(brushElementGroup2);
            radialGauge1.OverDial.CornerExtent = 0D;
            radialGauge1.OverDial.InnerExtent = 0D;
            radialGauge1.OverDial.StartAngle = 180D;
            radialGauge1.OverDial.StrokeElement.Thickness = 0D;
            numericAxis1.EndValue = 200D;
            numericAxis1.TickmarkInterval = 20D;
            radialGaugeScale1.Axes.Add(numericAxis1);
            radialGaugeScale1.BrushElements.Add(solidFillBrushElement1);
            radialGaugeScale1.EndAngle = 360D;
            solidFillBrushElement2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(30)))), ((int)(((byte)(30)))));
            radialGaugeScale1.Labels.BrushElements.Add(solidFillBrushElement2);
            radialGaugeScale1.Labels.Extent = 82D;
            radialGaugeScale1.Labels.Font = new System.Drawing.Font("Franklin Gothic Medium", 26F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            radialGaugeScale1.Labels.Orientation = Infragistics.UltraGauge.Resources.RadialLabelOrientation.Horizontal;
            radialGaugeScale1.Labels.Shadow.BrushElements.Add(solidFillBrushElement3);
            radialGaugeScale1.Labels.Shadow.Depth = 2;
            radialGaugeScale1.Labels.SpanMaximum = 26D;
            solidFillBrushElement4.Color = System.Drawing.Color.White;
            radialGaugeScale1.MajorTickmarks.BrushElements.Add(solidFillBrushElement4);
            radialGaugeScale1.MajorTickmarks.EndExtent = 70D;
            radialGaugeScale1.MajorTickmarks.StartExtent = 64D;
            radialGaugeScale1.MajorTickmarks.StartWidth = 2;
            solidFillBrushElement5.Color = System.Drawing.Color.White;
            radialGaugeScale1.MajorTickmarks.StrokeElement.BrushElements.Add(solidFillBrushElement5);
            radialGaugeScale1.MajorTickmarks.StrokeElement.Color = System.Drawing.Color.DimGray;
            radialGaugeNeedle1.AllowDrag = true;
            simpleGradientBrushElement4.EndColor = System.Drawing.Color.DarkGray;
            simpleGradientBrushElement4.GradientStyle = Infragistics.UltraGauge.Resources.Gradient.Vertical;
            simpleGradientBrushElement4.StartColor = System.Drawing.Color.Black;
            radialGaugeNeedle1.Anchor.BrushElements.Add(simpleGradientBrushElement4);
            radialGaugeNeedle1.Anchor.Radius = 15D;
            radialGaugeNeedle1.Anchor.RadiusMeasure = Infragistics.UltraGauge.Resources.Measure.Percent;
            radialGaugeNeedle1.Anchor.StrokeElement.Color = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            radialGaugeNeedle1.Anchor.StrokeElement.Thickness = 0D;
            simpleGradientBrushElement5.EndColor = System.Drawing.Color.Black;
            simpleGradientBrushElement5.GradientStyle = Infragistics.UltraGauge.Resources.Gradient.Vertical;
            simpleGradientBrushElement5.StartColor = System.Drawing.Color.DarkGray;
            radialGaugeNeedle1.BackAnchor.BrushElements.Add(simpleGradientBrushElement5);
            radialGaugeNeedle1.BackAnchor.Radius = 20D;
            radialGaugeNeedle1.BackAnchor.RadiusMeasure = Infragistics.UltraGauge.Resources.Measure.Percent;
            solidFillBrushElement6.Color = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(96)))), ((int)(((byte)(100)))));
            radialGaugeNeedle1.BrushElements.Add(solidFillBrushElement6);
            radialGaugeNeedle1.EndExtent = 80D;
            radialGaugeNeedle1.MidExtent = 70D;
            radialGaugeNeedle1.MidWidth = 3D;
            radialGaugeNeedle1.Precision = 1;
            radialGaugeNeedle1.StartWidth = 2D;
            solidFillBrushElement7.Color = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(210)))), ((int)(((byte)(210)))));
            radialGaugeNeedle1.StrokeElement.BrushElements.Add(solidFillBrushElement7);
            radialGaugeNeedle1.StrokeElement.Color = System.Drawing.Color.DimGray;
            radialGaugeNeedle1.Value = 84;
            radialGaugeNeedle1.WidthMeasure = Infragistics.UltraGauge.Resources.Measure.Percent;
            radialGaugeScale1.Markers.Add(radialGaugeNeedle1);
            solidFillBrushElement8.Color = System.Drawing.Color.White;
            radialGaugeScale1.MinorTickmarks.BrushElements.Add(solidFillBrushElement8);
            radialGaugeScale1.MinorTickmarks.EndExtent = 71D;
            radialGaugeScale1.MinorTickmarks.Frequency = 0.25D;
            radialGaugeScale1.MinorTickmarks.StartExtent = 68D;
            radialGaugeScale1.MinorTickmarks.StartWidth = 2;
            solidFillBrushElement9.Color = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(30)))), ((int)(((byte)(20)))));
            radialGaugeRange1.BrushElements.Add(solidFillBrushElement9);
            radialGaugeRange1.EndValue = 40;
            radialGaugeRange1.InnerExtentEnd = 0D;
            radialGaugeRange1.InnerExtentStart = 0D;
            radialGaugeRange1.OuterExtent = 70D;
            radialGaugeRange1.StartValue = 0;
            strokeElement1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            radialGaugeRange1.StrokeElement = strokeElement1;
            solidFillBrushElement10.Color = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(254)))), ((int)(((byte)(0)))));
            radialGaugeRange2.BrushElements.Add(solidFillBrushElement10);
            radialGaugeRange2.EndValue = 100;
            radialGaugeRange2.InnerExtentEnd = 0D;
            radialGaugeRange2.InnerExtentStart = 0D;
            radialGaugeRange2.OuterExtent = 70D;
            radialGaugeRange2.StartValue = 40;
            solidFillBrushElement11.Color = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(232)))), ((int)(((byte)(0)))));
            radialGaugeRange3.BrushElements.Add(solidFillBrushElement11);
            radialGaugeRange3.EndValue = 200;
            radialGaugeRange3.InnerExtentEnd = 0D;
            radialGaugeRange3.InnerExtentStart = 0D;
            radialGaugeRange3.OuterExtent = 70D;
            radialGaugeRange3.StartValue = 100;
            radialGaugeScale1.Ranges.Add(radialGaugeRange1);
            radialGaugeScale1.Ranges.Add(radialGaugeRange2);
            radialGaugeScale1.Ranges.Add(radialGaugeRange3);
            radialGaugeScale1.StartAngle = 180D;
            radialGauge1.Scales.Add(radialGaugeScale1);
            strokeElement2.Thickness = 0D;
            radialGauge1.StrokeElement = strokeElement2;
            this.ultraGauge1.Gauges.Add(radialGauge1);
            this.ultraGauge1.Location = new System.Drawing.Point(3, 33);
            this.ultraGauge1.Name = "ultraGauge1";
            this.ultraGauge1.Size = new System.Drawing.Size(532, 330);
            this.ultraGauge1.TabIndex = 1;
            // 
            // GaugeBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "GaugeBox";
            this.Size = new System.Drawing.Size(538, 366);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        public System.Windows.Forms.Label lHeader;
        private Infragistics.Win.UltraWinGauge.UltraGauge ultraGauge1;
    }
}
