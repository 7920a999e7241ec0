/*
 * Shows and edits one value of a record in a Windows Forms control: it reads the value through
 * ADODB recordsets and writes it back by updating a recordset or by calling DetailTable.Save. Pane
 * picks the main table and the text length limit, and PaneDSN picks the record. FieldIdentifier
 * names either a column of the main table (PaneField) or a Fldart entry whose rows sit in the main
 * table's "Det" table (DetailField). Set DataIdentifier before FieldIdentifier, because that
 * setter reads it to find the field type, and the type decides whether the text box or the option
 * combo box is shown. GetFieldData fills _value and _detDsn, the focus and key handlers keep
 * _value in step with the text box, and SaveFieldData writes _value back.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ADODB;
using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Common.Database;
using BelteRel.Solution.Classic.Common.DatabaseTables;
using static BelteRel.Solution.Classic.Common.Typs;
using MainTable = BelteRel.Solution.Classic.Common.Typs.MainTable;

namespace BelteRel.Solution.Classic.UserInterface.Controls
{
    public class BelteRelField : UserControl
    {
        private Pane _pane = Pane.info;
        private string _paneDsn;
        private string _fieldIdentifier;
        private MainTable _mainTable;
        /// <summary>
        /// Raw committed value: the entered text, the von_num column for number and price fields,
        /// or the selected option's DSN for option fields.
        /// </summary>
        private string _value;
        private FldArtTyp _fldArtTyp = FldArtTyp.TextField;
        public enum DataSource
        {
            PaneField,
            DetailField
        };
        /// <summary>
        /// Checked by the FieldIdentifier setter, so it must be assigned before FieldIdentifier.
        /// </summary>
        private DataSource _dataIdentifier;
        /// <summary>
        /// FORMATIERUNG from the Fldart row; ShowValueInText passes it to DetailTable.FormatField
        /// for number and price fields.
        /// </summary>
        private string _format;
        private int _valueCount;
        /// <summary>
        /// Key of the loaded detail row, or empty when none exists. The save methods read it to
        /// choose which DetailTable.Save overload to call.
        /// </summary>
        private string _detDsn;

        private System.ComponentModel.IContainer components;
        public TextBox textBox1;
        public ToolTip toolTip1;
        public ComboBox comboBox1;

        public BelteRelField()
        {
            // Must come first, because the handlers below are attached to textBox1, which is
            // created here.
            InitializeComponent();
            _pane = Pane.info;
            // The field is assigned directly rather than through the property, so the visibility
            // switch does not run. The designer's hidden text box and visible combo box stay as
            // they are until FldArtTyp is assigned through the property.
            _fldArtTyp = FldArtTyp.TextField;
            // Empty rather than null, so the null check in GetFieldData only trips when a caller
            // assigns null explicitly.
            _paneDsn = string.Empty;
            _fieldIdentifier = string.Empty;
            textBox1.Enter += new EventHandler(textBox1_Enter);
            textBox1.Leave += new EventHandler(textBox1_Leave);
            textBox1.KeyPress += new KeyPressEventHandler(textBox1_KeyPress);
        }

        #region Eigenschaften
        //color
        [System.ComponentModel.Category("TextBox Properties")]
        public System.Drawing.Color BgColor
        {
            get
            {
                return textBox1.BackColor;
            }
            // Both controls get the colour so it matches whichever one is visible. The getter
            // reads only the text box.
            set
            {
                textBox1.BackColor = value;
                comboBox1.BackColor = value;
            }
        }
        //datasource
        [System.ComponentModel.Category("BelteRel Properties")]
        public DataSource DataIdentifier
        {
            get
            {
                return _dataIdentifier;
            }
            set
            {
                _dataIdentifier = value;
            }
        }
        //FldArtTyp
        [System.ComponentModel.Category("BelteRel Properties")]
        internal Typs.FldArtTyp FldArtTyp
        {
            get
            {
                return _fldArtTyp;
            }
            // Only OptionsField shows the combo box; every other type shows the text box. The two
            // never show at the same time.
            set
            {
                _fldArtTyp = value;
                switch (_fldArtTyp)
                {
                    case FldArtTyp.OptionsField:
                        textBox1.Visible = false;
                        comboBox1.Visible = true;
                        break;
                    default:
                        textBox1.Visible = true;
                        comboBox1.Visible = false;
                        break;
                }
            }
        }
        //paneType
        [System.ComponentModel.Category("BelteRel Properties")]
        internal MainTable MainTable
        {
            get
            {
                return _mainTable;
            }
            set
            {
                _mainTable = value;
            }
        }
        [System.ComponentModel.Category("BelteRel Properties")]
        public string PaneDSN
        {
            get
            {
                return _paneDsn;
            }
            set
            {
                _paneDsn = value;
            }
        }
        [System.ComponentModel.Category("BelteRel Properties")]
        public string FieldIdentifier
        {
            get
            {
                return _fieldIdentifier;
            }
            // For DetailField, the Fldart row with this DSN supplies the type (the Typ column cast
            // to the enum) and the format. If no row matches, or the identifier is empty, the
            // earlier type and format stay. For PaneField, the type is always forced to TextField.
            set
            {
                _fieldIdentifier = value;
                if (_dataIdentifier == DataSource.DetailField)
                {
                    if (_fieldIdentifier != null && _fieldIdentifier != "")
                    {
                        Recordset rs = Core.oFF.GetRecordset("Select Typ, Formatierung from Fldart where DSN = '" + EscapeSql(_fieldIdentifier) + "'");
                        if (!rs.EOF)
                        {
                            this.FldArtTyp = (Typs.FldArtTyp)rs.Fields["Typ"].Value;
                            _format = rs.Fields["FORMATIERUNG"].Value.ToString();
                        }
                    }
                }
                else
                {
                    this.FldArtTyp = Typs.FldArtTyp.TextField;
                }
            }
        }
        [System.ComponentModel.Category("BelteRel Properties")]
        public Pane Pane
        {
            get
            {
                return _pane;
            }
            set
            {
                // MainTable is derived here, so every query built later depends on Pane being set.
                // The info panes allow 254 characters and all others allow 100.
                _pane = value;
                this.MainTable = _pane.ToMainTable();
                switch (_pane)
                {
                    case Pane.info:
                    case Pane.info_admin:
                        textBox1.MaxLength = 254;
                        break;
                    default:
                        textBox1.MaxLength = 100;
                        break;
                }
            }
        }
        [System.ComponentModel.Category("BelteRel Properties")]
        public string Value
        {
            get
            {
                return _value;
            }
            // Setting Value also refreshes the display, formatted for number and price fields or
            // selected in the combo box for option fields.
            set
            {
                _value = value;
                this.ShowValueInText();
            }
        }
        [System.ComponentModel.Category("BelteRel Properties")]
        public int ValueCount
        {
            // Read-only. It is filled by SetToolTip from the recordset's RecordCount after a load.
            get
            {
                return _valueCount;
            }
        }
        [System.ComponentModel.Category("BelteRel Properties")]
        public string DetDsn
        {
            get
            {
                return _detDsn;
            }
        }
        [System.ComponentModel.Category("BelteRel Properties")]
        public string Format
        {
            get
            {
                return _format;
            }
        }
        #endregion

        public void GetFieldData()
        {
            // Stops with a message instead of building queries from null. Empty strings pass this
            // check.
            if (_paneDsn == null || _fieldIdentifier == null)
            {
                MessageBox.Show("Propertys von Feld " + this.Name + " nicht vollständig ausgefüllt");
                return;
            }
            this.getFFFieldData(_paneDsn, _pane, _fieldIdentifier, _fldArtTyp, _dataIdentifier);
        }

        /// <summary>
        /// Only DetailField looks at the field type: option fields go to the combo loader and all
        /// other types go to the text loader. PaneField reads the column straight from the main
        /// table.
        /// </summary>
        private void getFFFieldData(string paneDsn, Pane pane, string fieldIdentifier, Typs.FldArtTyp fldArtTyp, DataSource dataIdentifier)
        {
            switch (dataIdentifier)
            {
                case DataSource.DetailField:
                    switch (fldArtTyp)
                    {
                        case FldArtTyp.OptionsField:
                            this.getFFFieldDataOption(paneDsn, pane, fieldIdentifier, fldArtTyp, MainTable);
                            break;
                        default:
                            this.getFFFieldDataText(paneDsn, pane, fieldIdentifier, fldArtTyp, MainTable);
                            break;
                    }
                    break;
                case DataSource.PaneField:
                    this.getFFFieldPaneData(paneDsn, pane, fieldIdentifier, MainTable);
                    break;
            }
        }

        private void getFFFieldPaneData(string paneDsn, Pane pane, string fieldIdentifier, MainTable mainTable)
        {

            string sql;
            Recordset rs;
            // fieldIdentifier is placed in the select list as a column name and is used again as
            // the field key below; only the DSN is quoted as a literal.
            sql = "Select " + fieldIdentifier + " from " + mainTable + " ";
            sql += "where " + mainTable + ".DSN = '" + EscapeSql(paneDsn) + "'";
            rs = Core.oFF.GetRecordset(sql);
            // When no record matches, both the text and _value are cleared, so an earlier value
            // never lingers.
            if (rs.EOF)
            {
                textBox1.Text = "";
                this._value = "";
            }
            else
            {
                textBox1.Text = rs.Fields[fieldIdentifier].Value.ToString();
                this._value = rs.Fields[fieldIdentifier].Value.ToString();
                SetToolTip(textBox1, this._value);
            }
        }

        private void getFFFieldDataOption(string paneDsn, Pane pane, string fieldDsn, FldArtTyp fldArtTyp, MainTable mainTable)
        {
            //build comboBox
            string sql;
            // The first query fills the combo box with every option of this Fldart, ordered by
            // Wert.
            sql = "Select FLDARTOP.DSN, FLDARTOP.Wert, FldartOp.Bezeichnung from Fldart ";
            sql = sql + "inner join FLDARTOP on FLDART.DSN = FLDARTOP.FLDART_DSN ";
            sql = sql + "where Fldart.DSN = '" + EscapeSql(fieldDsn) + "' ";
            sql = sql + "order by Wert ASC";
            DataTable oItems = Connectivity.GetDataTable(sql);
            string[] row;
            // Adds a row with a null DSN and blank Wert and Bezeichnung as an empty choice. The
            // view is then sorted by WERT before binding, so the combo box lists that order.
            row = new string[] { null, " ", " " };
            oItems.Rows.Add(row);
            oItems.DefaultView.Sort = "WERT ASC";
            comboBox1.DataSource = oItems;
            comboBox1.DisplayMember = "Bezeichnung";
            comboBox1.ValueMember = "DSN";
            //recordset
            Recordset rs;
            // The second query finds the option stored in the detail table for this record and
            // field, joined to FLDARTOP to get its display text.
            sql = "Select " + mainTable + "Det.DSN as DetDsn, FLDARTOP.DSN, FLDARTOP.Bezeichnung from " + mainTable + " ";
            sql = sql + "inner join " + mainTable + "Det on " + mainTable + ".dsn = " + mainTable + "Det." + mainTable + "_dsn ";
            sql = sql + "inner join Fldartop on " + mainTable + "Det.FldartOP_DSN = FLDARTOP.DSN ";
            sql = sql + "where " + mainTable + ".dsn = '" + EscapeSql(paneDsn) + "' ";
            sql = sql + "and " + mainTable + "Det.Fldart_DSN = '" + EscapeSql(fieldDsn) + "'";
            rs = Core.oFF.GetRecordset(sql);
            if (!rs.EOF)
            {
                //get index and refresh comboBox
                int index;
                // Matches on the display text (Bezeichnung), not on the DSN, because the combo box
                // searches its displayed strings.
                index = comboBox1.FindStringExact(rs.Fields["Bezeichnung"].Value.ToString());
                comboBox1.SelectedItem = comboBox1.Items[index];
                this._detDsn = rs.Fields["DetDsn"].Value.ToString();
                SetToolTip(comboBox1, rs, "Bezeichnung");
            }
            else
            {
                this._detDsn = string.Empty;
                // Selecting index 1 and then index 0 makes the index change even when 0 was
                // already selected. That change fires SelectedIndexChanged, which refreshes _value
                // from the first entry; this needs at least one option besides the blank row.
                comboBox1.SelectedItem = comboBox1.Items[1];
                comboBox1.SelectedItem = comboBox1.Items[0];
            }
        }

        private void getFFFieldDataText(string paneDsn, Pane pane, string fieldDsn, Typs.FldArtTyp fldArtTyp, MainTable mainTable)
        {
            string sql;
            Recordset rs;
            // Reads the detail row for this record and Fldart. Eingabe holds the text form, and
            // von_num holds the number used as the value of number and price fields.
            sql = "Select " + mainTable + "Det.DSN, Eingabe, von_num, bis_num from " + mainTable + " ";
            sql = sql + "inner join " + mainTable + "Det on " + mainTable + ".dsn = " + mainTable + "Det." + mainTable + "_dsn ";
            sql = sql + "where " + mainTable + ".dsn = '" + EscapeSql(paneDsn) + "' ";
            sql = sql + "and " + mainTable + "Det.Fldart_DSN = '" + EscapeSql(fieldDsn) + "'";
            rs = Core.oFF.GetRecordset(sql);
            if (rs.EOF)
            {
                textBox1.Text = "";
                this._value = "";
                this._detDsn = string.Empty;
            }
            else
            {
                // The text box shows Eingabe as stored, even for number fields. Formatting only
                // appears after Leave or a Value assignment runs ShowValueInText.
                textBox1.Text = rs.Fields["Eingabe"].Value.ToString();
                this._detDsn = rs.Fields["DSN"].Value.ToString();
                // The switch reads the property set by FieldIdentifier, not the fldArtTyp
                // parameter. Types not listed leave _value unchanged.
                switch (this.FldArtTyp)
                {
                    case FldArtTyp.OptionsField:
                    case Typs.FldArtTyp.TextField:
                    case FldArtTyp.LongTextField:
                    case FldArtTyp.DateField:
                    case FldArtTyp.TimeField:
                    case FldArtTyp.MonthField:
                        this._value = rs.Fields["Eingabe"].Value.ToString();
                        break;
                    case FldArtTyp.NumberField:
                    case FldArtTyp.PriceField:
                        this._value = rs.Fields["von_num"].Value.ToString();
                        break;
                }
                SetToolTip(textBox1, rs, "Eingabe");
            }
        }

        private void SetToolTip(Control control, string value)
        {
            toolTip1.SetToolTip(control, value);
        }
        /// <summary>
        /// Skips the first record, which is already shown, and joins the chosen field of the
        /// remaining rows with line breaks. For example, rows A, B and C give the tooltip "B\r\nC";
        /// a single row gives an empty tooltip. _valueCount takes whatever count the recordset
        /// reports.
        /// </summary>
        private void SetToolTip(Control control, Recordset rs, string fieldText)
        {
            rs.MoveNext();
            string toolTip = string.Empty;
            while (!(rs.EOF))
            {
                if (toolTip == string.Empty)
                {
                    toolTip += rs.Fields[fieldText].Value.ToString();
                }
                else
                {
                    toolTip = toolTip + "\r\n" + rs.Fields[fieldText].Value.ToString();
                }
                rs.MoveNext();
            }
            _valueCount = rs.RecordCount;
            toolTip1.SetToolTip(control, toolTip);
        }

        /// <summary>
        /// GetFieldData should run first so DetDsn holds the loaded row's key or is empty. The pane
        /// path ignores DetDsn and writes Value into the column named by FieldIdentifier.
        /// </summary>
        public void SaveFieldData()
        {
            switch (this.DataIdentifier)
            {
                case DataSource.PaneField:
                    SaveFieldPane();
                    break;
                case DataSource.DetailField:
                    switch (this.FldArtTyp)
                    {
                        case FldArtTyp.TextField:
                            SaveFieldDataText();
                            break;
                        case FldArtTyp.LongTextField:
                            SaveFieldDataText();
                            break;
                        case FldArtTyp.NumberField:
                            SaveFieldDataText();
                            break;
                        case FldArtTyp.PriceField:
                            SaveFieldDataText();
                            break;
                        case FldArtTyp.TimeField:
                            SaveFieldDataText();
                            break;
                        case FldArtTyp.DateField:
                            SaveFieldDataText();
                            break;
                        case FldArtTyp.MonthField:
                            SaveFieldDataText();
                            break;
                        case FldArtTyp.OptionsField:
                            SaveFieldDataOption();
                            break;
                    }
                    break;
            }
        }

        private void SaveFieldPane()
        {
            string sql;
            Recordset rs;
            // Updates only an existing main-table row; when the DSN matches nothing, nothing is
            // written.
            sql = "Select * from " + this.MainTable + " where DSN = '" + EscapeSql(this.PaneDSN) + "'";
            rs = Core.oFF.GetRecordset(sql);
            if (!rs.EOF)
            {
                rs.Fields[this.FieldIdentifier].Value = this.Value;
                Core.oFF.UpdateRecordset(rs);
            }
        }

        private void SaveFieldDataText()
        {
            // An empty _value saves nothing, so clearing the box leaves any stored detail row as
            // it was.
            if (_value != string.Empty)
            {
                // A known DetDsn is passed so the loaded row is targeted; otherwise the overload
                // without a detail key is called.
                if (this.DetDsn != "")
                {
                    DetailTable.Save(this.MainTable, this.PaneDSN, this.DetDsn, FldArtIdentifier.DSN, this.FieldIdentifier, _value);
                }
                else
                {
                    DetailTable.Save(this.MainTable, this.PaneDSN, FldArtIdentifier.DSN, this.FieldIdentifier, _value);
                }
            }
        }

        private void SaveFieldDataOption()
        {
            if (_value != string.Empty)
            {
                if (this.DetDsn != "")
                {
                    DetailTable.Save(this.MainTable, this.PaneDSN, this.DetDsn, FldArtIdentifier.DSN, this.FieldIdentifier, FldArtOpIdentifier.DSN, _value);
                }
                else
                {
                    // The option path always uses the same overload and passes an empty detail key
                    // when no row was loaded.
                    DetailTable.Save(this.MainTable, this.PaneDSN, string.Empty, FldArtIdentifier.DSN, this.FieldIdentifier, FldArtOpIdentifier.DSN, _value);
                }
            }
        }

        /// <summary>
        /// Only DetailField fields are redrawn. For option fields, _value is an option DSN that is
        /// turned into its name and then selected by exact text match.
        /// </summary>
        private void ShowValueInText()
        {
            if (DataIdentifier == DataSource.DetailField)
            {
                switch (FldArtTyp)
                {
                    case FldArtTyp.NumberField:
                    case FldArtTyp.PriceField:
                        // Number and price values are shown through the Fldart format. For
                        // example, a raw _value typed in the box is stored raw on Leave and then
                        // shown formatted.
                        textBox1.Text = DetailTable.FormatField(this.FldArtTyp, this._value, this._format);
                        break;
                    case FldArtTyp.OptionsField:
                        int index;
                        index = comboBox1.FindStringExact(Core.oDev.FldArtOp_NameByDSN(this._value));
                        comboBox1.SelectedItem = comboBox1.Items[index];
                        break;
                    default:
                        textBox1.Text = this.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside its SQL literal, for example it's
        /// becomes it''s. Null is returned as null, and concatenating it yields an empty literal.
        /// </summary>
        private static string EscapeSql(string value)
        {
            if (value == null)
            {
                return null;
            }
            return value.Replace("'", "''");
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the option DSN, not the display text. It also fires while the combo box is
            // being bound and when the selection is forced during a load.
            this._value = comboBox1.SelectedValue.ToString();
        }

        private void textBox1_Leave(object sender, EventArgs e)
        {
            // On leaving, the typed text becomes the committed value and is shown again in its
            // display form.
            this._value = textBox1.Text;
            ShowValueInText();
        }

        private void textBox1_Enter(object sender, EventArgs e)
        {
            // On entering, the raw value replaces the formatted display, so the user edits
            // unformatted text.
            textBox1.Text = this._value;
        }

        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                // Escape throws away the typing and restores the last committed value; Enter is
                // passed over without any action.
                case (char)Keys.Escape:
                    textBox1.Text = this.Value;
                    break;
                case (char)Keys.Enter:
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both controls are docked to the top of the control. The combo box uses DropDownList, so
        /// only listed options can be chosen. The text box starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textBox1 = new TextBox();
            this.comboBox1 = new ComboBox();
            this.toolTip1 = new ToolTip(this.components);
            this.SuspendLayout();
            //
            // textBox1
            //
            this.textBox1.Dock = DockStyle.Top;
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Margin = new Padding(0);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(174, 20);
            this.textBox1.TabIndex = 1;
            this.textBox1.Visible = false;
            //
            // comboBox1
            //
            this.comboBox1.Dock = DockStyle.Top;
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(0, 20);
            this.comboBox1.Margin = new Padding(0);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(174, 21);
            this.comboBox1.TabIndex = 2;
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            //
            // BelteRelField
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.textBox1);
            this.Margin = new Padding(0);
            this.Name = "BelteRelField";
            this.Size = new System.Drawing.Size(174, 21);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
