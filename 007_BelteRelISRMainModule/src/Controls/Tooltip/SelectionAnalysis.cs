/*
 * Shows the focused selection node's total rating and description in a header label, with one grid
 * row per criterion below it. Init must run before the control is used. It stores the root,
 * subscribes to the selection's focus changes and translates the column captions. The subscription
 * is removed when the control is disposed. Each focus change rebuilds the grid's data source from
 * the node's details.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using BelteRel.Common.Nodes;
using BelteRel.ISR.MainModule.Interfaces;
using BelteRel.ISR.MainModule.Selection;

namespace BelteRel.ISR.MainModule.Controls.Tooltip
{
    /// <summary>
    /// Tooltip content of the result views: the rating of the focused selection node and, per
    /// criterion, its plus or minus bullet, the compared value and the partial rating.
    /// </summary>
    public class SelectionAnalysis : XtraUserControl, IISRToolTipControl
    {
        /// <summary>
        /// One criterion row, read when the node gets the focus.
        /// </summary>
        private class DetailRow
        {
            /// <summary>
            /// These property names match the FieldName of the grid columns, so renaming one leaves
            /// its column empty.
            /// </summary>
            public Image RatingBullet { get; set; }
            public string FieldTypeName { get; set; }
            public string InquiryValue { get; set; }
            public string RatingDescription { get; set; }
        }

        private ISRRootNode _root;

        public SelectionAnalysis()
        {
            InitializeComponent();
        }

        public void Init(ISRRootNode root, params object[] prms)
        {
            _root = root;
            _root.Selection.FocusedChildChanged += selection_FocusedChildChanged;
            // Unhooking on dispose stops the selection from keeping a reference to a disposed
            // control and calling it.
            this.Disposed += (s, e) => _root.Selection.FocusedChildChanged -= selection_FocusedChildChanged;

            colFieldTypeName.Caption = _root.TranslateString(colFieldTypeName.Caption);
            colInquiryValue.Caption = _root.TranslateString(colInquiryValue.Caption);
            colRatingDescription.Caption = _root.TranslateString(colRatingDescription.Caption);
        }

        private void selection_FocusedChildChanged(object sender, FFNodeEventArgs e)
        {
            ISRSelectionNode node = e.Node as ISRSelectionNode;
            // If focus moves to a node of another type, the previous content stays shown.
            if (node == null)
                return;

            lbRating.Text = string.Format(_root.TranslateString("Bewertung: {0} ({1})"), node.TotalRating, node.RatingDescription);
            // ToList takes the rows now, so the grid gets a fixed list rather than a query that
            // reads the details again later.
            gcDetails.DataSource = node.Details.Select(d => new DetailRow
            {
                RatingBullet = d.RatingBullet,
                FieldTypeName = d.FieldTypeName,
                InquiryValue = d.InquiryValue,
                RatingDescription = d.RatingDescription
            }).ToList();
        }

        #region Designer

        private LabelControl lbRating;
        private GridControl gcDetails;
        private GridView gvDetails;
        private GridColumn colRatingBullet;
        private GridColumn colFieldTypeName;
        private GridColumn colInquiryValue;
        private GridColumn colRatingDescription;
        private RepositoryItemPictureEdit rpsBullet;

        private void InitializeComponent()
        {
            this.lbRating = new LabelControl();
            this.gcDetails = new GridControl();
            this.gvDetails = new GridView();
            this.colRatingBullet = new GridColumn();
            this.colFieldTypeName = new GridColumn();
            this.colInquiryValue = new GridColumn();
            this.colRatingDescription = new GridColumn();
            this.rpsBullet = new RepositoryItemPictureEdit();
            this.SuspendLayout();
            // 
            // lbRating
            // 
            this.lbRating.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.lbRating.AutoSizeMode = LabelAutoSizeMode.None;
            this.lbRating.Dock = DockStyle.Top;
            this.lbRating.Name = "lbRating";
            this.lbRating.Padding = new Padding(4);
            this.lbRating.Size = new Size(360, 24);
            // 
            // gcDetails
            // 
            this.gcDetails.Dock = DockStyle.Fill;
            this.gcDetails.MainView = this.gvDetails;
            this.gcDetails.Name = "gcDetails";
            this.gcDetails.RepositoryItems.AddRange(new RepositoryItem[] { this.rpsBullet });
            // 
            // gvDetails
            // 
            this.gvDetails.Columns.AddRange(new GridColumn[] { this.colRatingBullet, this.colFieldTypeName, this.colInquiryValue, this.colRatingDescription });
            this.gvDetails.GridControl = this.gcDetails;
            this.gvDetails.Name = "gvDetails";
            this.gvDetails.OptionsBehavior.Editable = false;
            this.gvDetails.OptionsView.ShowIndicator = false;
            // 
            // colRatingBullet
            // 
            this.colRatingBullet.ColumnEdit = this.rpsBullet;
            this.colRatingBullet.FieldName = "RatingBullet";
            this.colRatingBullet.Name = "colRatingBullet";
            this.colRatingBullet.OptionsColumn.FixedWidth = true;
            this.colRatingBullet.OptionsColumn.ShowCaption = false;
            this.colRatingBullet.Visible = true;
            this.colRatingBullet.VisibleIndex = 0;
            this.colRatingBullet.Width = 20;
            // 
            // colFieldTypeName
            // 
            this.colFieldTypeName.Caption = "Kriterium";
            this.colFieldTypeName.FieldName = "FieldTypeName";
            this.colFieldTypeName.Name = "colFieldTypeName";
            this.colFieldTypeName.Visible = true;
            this.colFieldTypeName.VisibleIndex = 1;
            // 
            // colInquiryValue
            // 
            this.colInquiryValue.Caption = "Wert";
            this.colInquiryValue.FieldName = "InquiryValue";
            this.colInquiryValue.Name = "colInquiryValue";
            this.colInquiryValue.Visible = true;
            this.colInquiryValue.VisibleIndex = 2;
            // 
            // colRatingDescription
            // 
            this.colRatingDescription.Caption = "Bewertung";
            this.colRatingDescription.FieldName = "RatingDescription";
            this.colRatingDescription.Name = "colRatingDescription";
            this.colRatingDescription.Visible = true;
            this.colRatingDescription.VisibleIndex = 3;
            // 
            // rpsBullet
            // 
            this.rpsBullet.Name = "rpsBullet";
            this.rpsBullet.ReadOnly = true;
            // 
            // SelectionAnalysis
            // 
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.gcDetails);
            this.Controls.Add(this.lbRating);
            this.Name = "SelectionAnalysis";
            this.Size = new Size(360, 200);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
