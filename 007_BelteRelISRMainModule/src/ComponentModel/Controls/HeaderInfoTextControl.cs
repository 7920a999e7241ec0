/*
 * Shows a count followed by a singular or plural title in one label. Each of the three setters
 * turns null into "" and then calls updateText. A nesting counter controlled by BeginUpdate and
 * EndUpdate holds back the redraw until the outermost EndUpdate. The constructor also re-reads
 * data bindings when their source raises PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace BelteRel.ISR.MainModule.ComponentModel.Controls
{
    /// <summary>
    /// Counter in the header of the result areas, e.g. "13 Immobilien gefunden": the value with
    /// TitleSingle for exactly one, otherwise TitleMultiple. Between BeginUpdate and EndUpdate the
    /// text is not refreshed.
    /// </summary>
    public class HeaderInfoTextControl : XtraUserControl
    {
        private string _titleSingle = string.Empty;
        private string _titleMultiple = string.Empty;
        private string _value = string.Empty;
        private int _updateCount;
        private LabelControl lbText;

        public HeaderInfoTextControl()
        {
            InitializeComponent();
            // The bound values follow the source's PropertyChanged; Mono's Binding follows only "<Property>Changed" events.
            DataBindings.CollectionChanged += (sender, e) =>
            {
                // Only added bindings whose source implements INotifyPropertyChanged are hooked.
                // The handler re-reads a binding only when the changed property name matches its
                // bound field.
                var binding = e.Element as Binding;
                if (e.Action == CollectionChangeAction.Add && binding?.DataSource is INotifyPropertyChanged source)
                    source.PropertyChanged += (s, a) => { if (a.PropertyName == binding.BindingMemberInfo.BindingField) binding.ReadValue(); };
            };
        }

        public string TitleSingle
        {
            get { return _titleSingle; }
            // null is stored as "", so the label never has to handle null parts.
            set { _titleSingle = value ?? string.Empty; updateText(); }
        }

        public string TitleMultiple
        {
            get { return _titleMultiple; }
            set { _titleMultiple = value ?? string.Empty; updateText(); }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value ?? string.Empty; updateText(); }
        }

        public void BeginUpdate()
        {
            // Calls nest: two BeginUpdate calls need two EndUpdate calls before the text
            // refreshes.
            _updateCount++;
        }

        public void EndUpdate()
        {
            // The > 0 check makes an extra EndUpdate at zero do nothing, so the counter never goes
            // negative.
            if (_updateCount > 0 && --_updateCount == 0)
                updateText();
        }

        private void updateText()
        {
            // The test is an exact string match with "1". Value "13" shows "13 " plus
            // TitleMultiple, and "1" shows TitleSingle. "0", "01" and "" all take TitleMultiple,
            // and "" leaves a leading space.
            if (_updateCount == 0)
                lbText.Text = _value + " " + (_value == "1" ? _titleSingle : _titleMultiple);
        }

        private void InitializeComponent()
        {
            this.lbText = new LabelControl();
            this.SuspendLayout();
            // 
            // lbText
            // 
            this.lbText.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lbText.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lbText.AutoSizeMode = LabelAutoSizeMode.None;
            this.lbText.Dock = DockStyle.Fill;
            this.lbText.Name = "lbText";
            this.lbText.TabIndex = 0;
            // 
            // HeaderInfoTextControl
            // 
            this.Controls.Add(this.lbText);
            this.Name = "HeaderInfoTextControl";
            this.Size = new System.Drawing.Size(250, 40);
            this.ResumeLayout(false);
        }
    }
}
