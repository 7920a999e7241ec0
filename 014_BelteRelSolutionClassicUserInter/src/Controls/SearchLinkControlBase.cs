/*
 * Shows a record link as a clickable caption control and lets the user set, clear, create or jump
 * to the linked record through the LinkSimple context menu. The DSN setter does the main work: it
 * stores the key, asks MainTable for a caption, writes that caption into the caption control
 * through Value and then restyles the control in Design. Every action that changes the link goes
 * through SetDSN, which sets DSN and then raises AfterSetDSN. Subclasses must assign
 * CaptionControl before DSN is set or LinkingPossible is turned off, because both work on that
 * control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static BelteRel.Solution.Classic.Common.Typs;
using static BelteRel.Solution.Classic.Common.Core;
using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Common.DatabaseTables;
using MainTable = BelteRel.Solution.Classic.Common.DatabaseTables.MainTable;
using BelteRel.Solution.Classic.UserInterface.Forms;
using BelteRel.Solution.Classic.Interop;
using BelteRel.Solution.Classic.UserInterface.Forms.DataInput;
using System.Windows;

namespace BelteRel.Solution.Classic.UserInterface.Controls
{
    /// <summary>
    /// Base control that holds the link state. Pane selects the main table for captions and the
    /// search to run, and DSN identifies the linked record.
    /// </summary>
    public class SearchLinkControlBase : System.Windows.Forms.UserControl
    {
        #region Variablen

        // Variablen für komposite Properties
        private Pane _pane;
        /// <summary>
        /// Normalized key of the linked record. Null and empty both mean no link, and the DSN
        /// getter reports either one as null.
        /// </summary>
        private string _dsn;
        private string _value; // wird nur intern beschrieben
        private string _lable;
        private bool _linkingPossible = true;
        
        // weitere Variablen
        private Control _control;
        /// <summary>
        /// Copy of the caption control's font, taken on first use. Design rebuilds plain or
        /// underlined fonts from this copy so the styles do not stack.
        /// </summary>
        private Font _controlFont;

        #endregion

        [Category("Spezial Events")]
        [DisplayName("AfterSetDSN")]
        [Description("Wird nach der Methode SetDSN ausgelöst. Wenn das Property DSN geändert wird, wird dieses Event nicht ausgelöst")]
        public event EventHandler AfterSetDSN;
        
        #region Properties

            ///Class Properties
            [Category("BelteRel Properties")]
            public Pane Pane { get { return _pane; } set { _pane = value; } }

            [Category("BelteRel Properties")]
            public string Lable { get { return _lable; } set { _lable = value; } }

            [Category("BelteRel Properties")]
            public bool LinkingPossible 
            { 
                get { return _linkingPossible; } 
                // Turning linking off removes the hand cursor and the context menu at once.
                // Turning it back on restores neither here: the CaptionControl getter reattaches
                // the menu, and Design resets the cursor.
                set
                {
                    _linkingPossible = value;
                    if (!value) {
                        _control.Cursor = Cursors.Default;
                        _control.ContextMenuStrip = null;
                    }                   
                }
            }

            [Category("BelteRel Properties")]
            public virtual string DSN
            {
                get
                {
                    if (this._dsn != null && this._dsn != "") { return this._dsn; }
                    else { return null; }
                }
                // The raw value is stored first, so empty input is kept as it is. Only a non-empty
                // key is passed through oFFUtil.SqlDsn and then used to look up the caption in the
                // pane's main table; a null or empty key shows verknüpfen instead. Design runs
                // last so the style matches the new state.
                set 
                {
                    this._dsn = value;
                    if (this._dsn != null && this._dsn != "")
                    {                        
                        this._dsn = oFFUtil.SqlDsn(value);
                        Value = MainTable.GetLinkCaption(Pane.ToMainTable(), _dsn);
                    } else {
                        Value = "verknüpfen";
                    }
                    Design();
                }
            }

            [Category("BelteRel Properties")]
            private string Value 
            { 
                // Write-only. The caption goes straight into the caption control's text.
                set { 
                    this._value = value;
                    this._control.Text = _value; 
                } 
            }

            [Category("BelteRel Properties Internal")]
            internal Control CaptionControl
            {
                // Creates a bare Control when none has been assigned. It also reattaches the
                // LinkSimple menu whenever the menu is missing and linking is allowed.
                get
                {
                    if (this._control == null) { this._control = new Control(); }
                    if (this._control.ContextMenuStrip == null && LinkingPossible) { this._control.ContextMenuStrip = LinkSimple; }
                    return this._control;
                }
                // Assigning a control always attaches the menu, even when LinkingPossible is
                // false. Set LinkingPossible afterwards to remove the menu.
                set { 
                    this._control = value;
                    this._control.ContextMenuStrip = LinkSimple;
                }
            }

            [Category("BelteRel Properties Internal")]
            internal Font ControlFont
            {
                // The copy is made only once, so later font changes on the caption control are not
                // picked up.
                get
                {
                    if (this._controlFont == null) { this._controlFont = new Font(this._control.Font, this._control.Font.Style); }
                    return this._controlFont;
                }
            }

        #endregion

        #region Methoden
            public SearchLinkControlBase()
            {
                InitializeComponent();
            }

            /// <summary>
            /// When linked, the text is underlined and blue, built from the cached font. When
            /// unlinked, the text is plain in ControlDark. The hand cursor is set first and is
            /// replaced by the default cursor only when there is no link and linking is not
            /// allowed.
            /// </summary>
            internal virtual void Design()
            {
                _control.Cursor = Cursors.Hand;
                if (DSN != null && DSN != "")
                {
                    _control.Font = new Font(ControlFont, ControlFont.Style | FontStyle.Underline);
                    _control.ForeColor = Color.Blue;
                }
                else
                {
                    _control.Font = new Font(ControlFont, ControlFont.Style);
                    _control.ForeColor = SystemColors.ControlDark;
                    if (!LinkingPossible) 
                    { 
                        _control.Cursor = Cursors.Default;
                    }
                }
            }

            public void SetDSN()
            {
                // A null search result leaves the link untouched. An empty result first reports
                // that no matching record was found and is then still passed on, which clears any
                // existing link.
                string sDSN = Search.SearchDSN(Pane);   
                if (sDSN != null)
                {
                    if (sDSN == string.Empty) { MessageBox.Show("Es wurde kein passender Datensatz gefunden.", "BelteRel"); }
                    SetDSN(sDSN);
                }
            }
            
            /// <summary>
            /// Setting DSN updates the caption and the style. AfterSetDSN then fires with this
            /// control as sender, even when the key has not changed.
            /// </summary>
            public void SetDSN(string sDSN)
            {
                this.DSN = sDSN;
                if (AfterSetDSN != null) { AfterSetDSN(this, new EventArgs()); }
            }

            internal void LinkAddNew_Click(object sender, EventArgs e)
            {
                // Only Pane.F_AD opens the data input form, and it links the new record when
                // NewDsn comes back non-empty. The other listed panes only show an information
                // box, and any pane not listed does nothing.
                switch (Pane)
                {
                    case Pane.F_AD:
                        DataInputController dc = new DataInputController(Pane);
                        dc.ShowMainForm();
                        if (dc.NewDsn != string.Empty) { SetDSN(dc.NewDsn); }
                        break;
                    case Pane.F_AKT:
                        MessageBox.Show("Für Aktivitäten noch nicht fertig gestellt.", "SearchLinkLable", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    case Pane.F_PROJEKTE:
                        MessageBox.Show("Für Aktivitäten noch nicht fertig gestellt.", "SearchLinkLable", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    case Pane.Securitys:
                        MessageBox.Show("Für Aktivitäten noch nicht fertig gestellt.", "SearchLinkLable", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    case Pane.Bookmarks:
                        MessageBox.Show("Für Aktivitäten noch nicht fertig gestellt.", "SearchLinkLable", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    case Pane.Documents:
                        MessageBox.Show("Für Aktivitäten noch nicht fertig gestellt.", "SearchLinkLable", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    case Pane.Desktop:
                        MessageBox.Show("Für Aktivitäten noch nicht fertig gestellt.", "SearchLinkLable", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    case Pane.Mails:
                        MessageBox.Show("Für Aktivitäten noch nicht fertig gestellt.", "SearchLinkLable", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    case Pane.Notes:
                        MessageBox.Show("Für Aktivitäten noch nicht fertig gestellt.", "SearchLinkLable", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    case Pane.Workgroup:
                        MessageBox.Show("Für Aktivitäten noch nicht fertig gestellt.", "SearchLinkLable", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                }
            }

            internal void LinkDelete_Click(object sender, EventArgs e)
            {
                // An empty key clears the link, shows verknüpfen and still raises AfterSetDSN.
                SetDSN("");
            }

            internal void LinkSet_Click(object sender, EventArgs e)
            {                  
                SetDSN();
            }

            internal void LinkSetCurrent_Click(object sender, EventArgs e)
            {
                // Works only when the application runs with INITTYPE_APPLICATION. The key comes
                // from the open pane whose name equals the Pane value, and an empty key is ignored
                // rather than clearing the link.
                if (oDev.BelteRel_InitType == DevApplication.enumInitType.INITTYPE_APPLICATION)
                {
                    string sDSN = oFF.Panes(Pane.ToString()).Dsn();
                    if (sDSN != null && sDSN != "") { SetDSN(sDSN); }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Diese Funktion steht nicht zur Verfügung!", "BelteRel - LinkControlBase", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }

            /// <summary>
            /// Bound both to the control's own Click and to the Verzweigen menu item. Without a
            /// link it runs a search, but only when linking is allowed and without the no-match
            /// message. With a link it shows the pane and selects the record there, showing a wait
            /// cursor meanwhile.
            /// </summary>
            internal void LinkNavigateTo_Click(object sender, EventArgs e)
            {
                if (oDev.BelteRel_InitType == BelteRel.Solution.Classic.Interop.DevApplication.enumInitType.INITTYPE_APPLICATION)
                {
                    if (DSN == null || DSN == "")
                    {
                        if (LinkingPossible)
                        {
                            string sDSN = Search.SearchDSN(Pane);
                            if (sDSN != null) { SetDSN(sDSN); }
                        }
                    }
                    else
                    {
                        this.Cursor = Cursors.WaitCursor;
                        oFF.Panes(Pane.ToString()).Show();
                        oFF.Panes(Pane.ToString()).FindDSN(DSN);
                        this.Cursor = Cursors.Default;
                    }
                } else {
                    MessageBox.Show("Diese Funktion steht nicht zur Verfügung!", "BelteRel - LinkControlBase", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }

            private void LinkSimple_Opening(object sender, CancelEventArgs e)
            {

            }
        #endregion 

        #region Designer

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripMenuItem LinkSet;
        private System.Windows.Forms.ToolStripMenuItem LinkDelete;
        public System.Windows.Forms.ContextMenuStrip LinkSimple;
        private System.Windows.Forms.ToolStripMenuItem LinkNavigatTo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem LinkSetCurrent;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem LinkAddNew;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;

        /// <summary>
        /// LinkSimple was created with the components container, so disposing the container
        /// disposes the menu as well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The menu lists the items in this order: new record, current record, link, unlink,
        /// navigate, with separators between the groups.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.LinkSimple = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.LinkSetCurrent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.LinkSet = new System.Windows.Forms.ToolStripMenuItem();
            this.LinkDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.LinkNavigatTo = new System.Windows.Forms.ToolStripMenuItem();
            this.LinkAddNew = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.LinkSimple.SuspendLayout();
            this.SuspendLayout();
            // 
            // LinkSimple
            // 
            this.LinkSimple.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LinkAddNew,
            this.toolStripSeparator3,
            this.LinkSetCurrent,
            this.toolStripSeparator2,
            this.LinkSet,
            this.LinkDelete,
            this.toolStripSeparator1,
            this.LinkNavigatTo});
            this.LinkSimple.Name = "LinkSimple";
            this.LinkSimple.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.LinkSimple.Size = new System.Drawing.Size(180, 132);
            this.LinkSimple.Opening += new System.ComponentModel.CancelEventHandler(this.LinkSimple_Opening);
            // 
            // LinkSetCurrent
            // 
            this.LinkSetCurrent.Name = "LinkSetCurrent";
            this.LinkSetCurrent.Size = new System.Drawing.Size(179, 22);
            this.LinkSetCurrent.Text = "Aktueller Datensatz";
            this.LinkSetCurrent.Click += new System.EventHandler(this.LinkSetCurrent_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(176, 6);
            // 
            // LinkSet
            // 
            this.LinkSet.Name = "LinkSet";
            this.LinkSet.Size = new System.Drawing.Size(179, 22);
            this.LinkSet.Text = "Verknüpfen ...";
            this.LinkSet.Click += new System.EventHandler(this.LinkSet_Click);
            // 
            // LinkDelete
            // 
            this.LinkDelete.Name = "LinkDelete";
            this.LinkDelete.Size = new System.Drawing.Size(179, 22);
            this.LinkDelete.Text = "Verknüpfung lösen";
            this.LinkDelete.Click += new System.EventHandler(this.LinkDelete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(176, 6);
            // 
            // LinkNavigatTo
            // 
            this.LinkNavigatTo.Name = "LinkNavigatTo";
            this.LinkNavigatTo.Size = new System.Drawing.Size(179, 22);
            this.LinkNavigatTo.Text = "Verzweigen";
            this.LinkNavigatTo.Click += new System.EventHandler(this.LinkNavigateTo_Click);
            // 
            // LinkAddNew
            // 
            this.LinkAddNew.Name = "LinkAddNew";
            this.LinkAddNew.Size = new System.Drawing.Size(179, 22);
            this.LinkAddNew.Text = "Neuer Datensatz";
            this.LinkAddNew.Click += new System.EventHandler(this.LinkAddNew_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(176, 6);
            // 
            // SearchLinkControlBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SearchLinkControlBase";
            this.Size = new System.Drawing.Size(150, 22);
            this.Click += new System.EventHandler(this.LinkNavigateTo_Click);
            this.LinkSimple.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
