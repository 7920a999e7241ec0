namespace BelteRel.ISR.MainModule.ComponentModel.Controls.Base
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Forms;
    using DataSet.Inquiries;
    using DevExpress.XtraEditors.Controls;

    public class QuickSelBooleanControl : QuickSelBaseControl
    {
        private const string InputYes   = "Ja";
        private const string InputNo    = "Nein";
        private const string FromToYes  = "JA";
        private const string FromToNo   = "NEIN";

        private const int NoIndex       = 0;
        private const int YesIndex      = 1;
        private const int EmptyIndex    = 2;

        #region Values

        private List<System.Tuple<bool?, string>> _values = new List<System.Tuple<bool?, string>>();

        #endregion

        #region Ctor

        public QuickSelBooleanControl()
        {
            InitializeComponent();

            _values.Add(new System.Tuple<bool?, string>(false, Root.TranslateString(InputNo)));
            _values.Add(new System.Tuple<bool?, string>(true, Root.TranslateString(InputYes)));
            _values.Add(new System.Tuple<bool?, string>(null, Root.TranslateString("-")));

            lueValue.Properties.DataSource = _values;
        }
        #endregion

        #region OnInitialized

        protected override void OnInitialized()
        {
            base.OnInitialized();

            LoadFrom(InquiryDet);

            lueValue.EditValueChanged += lueValue_EditValueChanged;
        }

        #endregion

        #region Events

        private void lueValue_EditValueChanged(object sender, EventArgs e)
        {
            SaveTo(InquiryDet);
            NotifyQuickSelValueChanged();
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Speichert die Werte des DataSet-Eintrags
        /// </summary>
        /// <param name="inquiryDet">DataSet-Eintrag</param>
        protected override void SaveTo(DSInquiryDet inquiryDet)
        {
            base.SaveTo(inquiryDet);

            var selected = lueValue.EditValue as System.Tuple<bool?, string>;

            if (selected != null && selected.Item1.HasValue)
            {
                if (selected.Item1.Value)
                {
                    inquiryDet.FromInput = FromToYes;
                    inquiryDet.ToInput = FromToYes;
                    inquiryDet.Input = InputYes;

                    return;
                }

                inquiryDet.FromInput = FromToNo;
                inquiryDet.ToInput = FromToNo;
                inquiryDet.Input = InputNo;

                return;
            }

            inquiryDet.FromInput = string.Empty;
            inquiryDet.ToInput = string.Empty;
            inquiryDet.Input = string.Empty;
            inquiryDet.FromNumber = 0;
            inquiryDet.ToNumber = 0;
        }

        #endregion

        #region Input is {Ja|JA}

        private bool check(string boolStr)
        {
            var toCheck = (boolStr ?? "").ToLower().Trim();

            if (toCheck.Equals(InputYes, StringComparison.InvariantCultureIgnoreCase) ||
                toCheck.Equals(FromToYes, StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            return false;
        }

        #endregion

        #region LoadFrom

        /// <summary>
        /// Lädt die Werte aus dem DataSet-Eintrag
        /// </summary>
        /// <param name="inquiryDet">DataSet-Eintrag</param>
        protected override void LoadFrom(DSInquiryDet inquiryDet)
        {
            base.LoadFrom(inquiryDet);

            if (!string.IsNullOrEmpty(inquiryDet.Input))
            {
                if (inquiryDet.Input.Trim() != string.Empty)
                {
                    BelteRel.Common.Structs.FFParseData parseData;

                    using (var parseInput = new BelteRel.ISR.Engine.ParseEingabe(Root, inquiryDet.Input, BelteRel.ISR.Common.Enums.ISRFeldartType.Bool))
                    {
                        parseData = parseInput.ParseInput();
                    }

                    if (check(parseData.Input) ||
                        check(parseData.FromInput) ||
                        check(parseData.ToInput))
                    {
                        lueValue.EditValue = _values[YesIndex];
                    }
                    else
                    {
                        lueValue.EditValue = _values[NoIndex];
                    }
                }
                else
                {
                    lueValue.EditValue = _values[EmptyIndex];
                }
            }
            else
            {
                lueValue.EditValue = _values[EmptyIndex];
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Dispose des Designers
        /// </summary>
        /// <param name="disposing">Wird als gültiger Wert durchgereicht</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Code generiert vom Designer

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
        private void InitializeComponent()
        {
            this.ceValue = new global::DevExpress.XtraEditors.CheckEdit();
            this.panelControl1 = new global::DevExpress.XtraEditors.PanelControl();
            this.lueValue = new global::DevExpress.XtraEditors.LookUpEdit();
            ((System.ComponentModel.ISupportInitialize)(this.ceValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lueValue.Properties)).BeginInit();
            this.SuspendLayout();
            //
            // ddbRemoveControl
            //
            this.ddbRemoveControl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.ddbRemoveControl.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.ddbRemoveControl.Appearance.BorderColor = System.Drawing.Color.Transparent;
            this.ddbRemoveControl.Appearance.ForeColor = System.Drawing.Color.Black;
            this.ddbRemoveControl.Appearance.Options.UseBackColor = true;
            this.ddbRemoveControl.Appearance.Options.UseBorderColor = true;
            this.ddbRemoveControl.Appearance.Options.UseForeColor = true;
            this.ddbRemoveControl.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.ddbRemoveControl.LookAndFeel.UseDefaultLookAndFeel = false;
            //
            // ddbWeighting
            //
            this.ddbWeighting.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.ddbWeighting.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.ddbWeighting.Appearance.BorderColor = System.Drawing.Color.Transparent;
            this.ddbWeighting.Appearance.ForeColor = System.Drawing.Color.Black;
            this.ddbWeighting.Appearance.Options.UseBackColor = true;
            this.ddbWeighting.Appearance.Options.UseBorderColor = true;
            this.ddbWeighting.Appearance.Options.UseForeColor = true;
            this.ddbWeighting.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.ddbWeighting.LookAndFeel.UseDefaultLookAndFeel = false;
            //
            // ceValue
            //
            this.ceValue.Location = new System.Drawing.Point(17, 38);
            this.ceValue.Name = "ceValue";
            this.ceValue.Properties.Caption = "[Caption]";
            this.ceValue.Size = new System.Drawing.Size(164, 19);
            this.ceValue.TabIndex = 2;
            //
            // panelControl1
            //
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.lueValue);
            this.panelControl1.Dock = DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(0, 22);
            this.panelControl1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.panelControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Padding = new System.Windows.Forms.Padding(0, 5, 5, 5);
            this.panelControl1.Size = new System.Drawing.Size(1070, 80);
            this.panelControl1.TabIndex = 14;
            //
            // lueValue
            //
            this.lueValue.Dock = DockStyle.Top;
            this.lueValue.Location = new System.Drawing.Point(0, 5);
            this.lueValue.Name = "lueValue";
            this.lueValue.Properties.Buttons.AddRange(new[] { new EditorButton(ButtonPredefines.Combo) });
            this.lueValue.Properties.Columns.AddRange(new[] { new LookUpColumnInfo("Item2", "Bezeichnung") });
            this.lueValue.Properties.DisplayMember = "Item2";
            this.lueValue.Properties.NullText = "-";
            this.lueValue.Properties.PopupFormMinSize = new System.Drawing.Size(150, 20);
            this.lueValue.Properties.PopupSizeable = false;
            this.lueValue.Properties.ShowFooter = false;
            this.lueValue.Properties.ShowHeader = false;
            this.lueValue.Size = new System.Drawing.Size(1065, 20);
            this.lueValue.TabIndex = 1;
            //
            // QuickSelBooleanControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.ceValue);
            this.Name = "QuickSelBooleanControl";
            this.Size = new System.Drawing.Size(1070, 102);
            this.Controls.SetChildIndex(this.ceValue, 0);
            this.Controls.SetChildIndex(this.panelControl1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ceValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lueValue.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.CheckEdit ceValue;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LookUpEdit lueValue;
    }
}
