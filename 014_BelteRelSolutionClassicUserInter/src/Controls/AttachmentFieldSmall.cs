/*
 * Shows the attachment lists inherited from AttachmentField in one details list view, with a count
 * line and a button that can expand or collapse the control. A caller fills the lists with
 * LoadFileList, then calls InitView to rebuild the rows and LoadAttachmentNumber to refresh the
 * count. The constructor's own count runs while the lists are still empty, so it shows zero. Each
 * row carries a hidden Typ code (0 file, 1 activity, 2 archive) and a DSN, which a double-click
 * passes to OpenListItem to pick the matching opener. SetButton sets the button's look and Mode
 * together, and the click handler acts on Mode.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using ADODB;
using Infragistics.Win;
using Infragistics.Win.UltraWinListView;
using BelteRel.Solution.Classic.Common;

namespace BelteRel.Solution.Classic.UserInterface.Controls
{
    public partial class AttachmentFieldSmall : AttachmentField
    {
        public enum ButtonMode
        {
            None,
            Open,
            Add
        }

        /// <summary>
        /// Read by button1_Click; set it through SetButton so the button's text and visibility
        /// match it.
        /// </summary>
        private ButtonMode _mode;

        public ButtonMode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        #region (Init)
        public AttachmentFieldSmall()
        {
            InitializeComponent();
            LoadAttachmentNumber();

            //Generellen Setup
            ultraListView1.View = UltraListViewStyle.Details;
            ultraListView1.ItemSettings.AllowEdit = DefaultableBoolean.False;
            ultraListView1.ViewSettingsDetails.FullRowSelect = true;
            ultraListView1.ViewSettingsDetails.SubItemColumnsVisibleByDefault = true;
            ultraListView1.ViewSettingsTiles.SubItemsVisibleByDefault = true;
            ultraListView1.ItemSettings.SubItemsVisibleInToolTipByDefault = false;

            //MainColumn
            ultraListView1.MainColumn.Width = 140;
            // The main column shows each item's value, which InitView sets to the entry's Date, so
            // the descending sort at the end of InitView orders rows newest first.
            ultraListView1.MainColumn.Key = "Datum";
            ultraListView1.MainColumn.Text = "Datum";

            //SubSpalten
            ultraListView1.ItemDoubleClick += ultraListView1_ItemDoubleClick;
            UltraListViewSubItemColumn column;
            column = ultraListView1.SubItemColumns.Add("Art");
            column.Width = 50;
            column = ultraListView1.SubItemColumns.Add("Name");
            column.Width = 500;
            // Typ and DSN are hidden in the details and tiles views but remain in tooltips and
            // readable from code; OpenListItem relies on both.
            column = ultraListView1.SubItemColumns.Add("Typ");
            column.VisibleInDetailsView = DefaultableBoolean.False;
            column.VisibleInTilesView = DefaultableBoolean.False;
            column.VisibleInToolTip = DefaultableBoolean.True;
            column = ultraListView1.SubItemColumns.Add("DSN");
            column.VisibleInDetailsView = DefaultableBoolean.False;
            column.VisibleInTilesView = DefaultableBoolean.False;
            column.VisibleInToolTip = DefaultableBoolean.True;
        }

        #endregion

        /// <summary>
        /// Rebuilds all rows from the current lists in the order files, activities, archives. Item
        /// keys are a running index from 0 across all three groups, so they stay unique after
        /// Clear. With 2 blobs and 1 activity, the keys are 0, 1 and 2.
        /// </summary>
        public void InitView()
        {
            ultraListView1.Items.Clear();
            int j = -1;

            //Blobs
            if (ShowBlob)
            {
                
                foreach (BlobObject blob in Blobs)
                {
                    j++;
                    UltraListViewItem item = ultraListView1.Items.Add(j.ToString(), blob.Date);
                    item.Appearance.Image = -1;
                    item.SubItems["Art"].Value = "Datei";
                    item.SubItems["Name"].Value = blob.FileName;
                    // Typ 0 sends a double-click to OpenBlobFile.
                    item.SubItems["Typ"].Value = 0;
                    item.SubItems["DSN"].Value = blob.BlobDSN;
                }
            }

            //Aktivitäten
            if (ShowAkt)
                foreach (AktObject akt in Akts)
                {
                    j++;
                    UltraListViewItem item = ultraListView1.Items.Add(j.ToString(), akt.Date);
                    item.Appearance.Image = -1;
                    item.SubItems["Art"].Value = "Aktivität";
                    item.SubItems["Name"].Value = akt.Subject;
                    // Typ 1 sends a double-click to the activity view for this DSN.
                    item.SubItems["Typ"].Value = 1;
                    item.SubItems["DSN"].Value = akt.Dsn;
                }

            //Archiv
            if (ShowArchiv)
                foreach (ArchivObject archiv in Archives)
                {
                    j++;
                    UltraListViewItem item = ultraListView1.Items.Add(j.ToString(), archiv.Date);
                    item.Appearance.Image = -1;
                    item.SubItems["Art"].Value = "Archiv";
                    item.SubItems["Name"].Value = "Archivseite";
                    // Typ 2 makes a double-click open the F_ARCHIV pane at this DSN.
                    item.SubItems["Typ"].Value = 2;
                    item.SubItems["DSN"].Value = archiv.Dsn;
                }

            //Nachsortieren nach Datum
            ultraListView1.MainColumn.Sorting = Sorting.Descending;
        }

        /// <summary>
        /// An enum value outside the three cases leaves the button unchanged but is still stored in
        /// Mode. Choosing Open resets the text to Öffnen without touching Height, so a control left
        /// expanded keeps its size.
        /// </summary>
        public void SetButton(ButtonMode button)
        {
            switch (button)
            {
                case ButtonMode.None:
                    button1.Visible = false;
                    break;
                case ButtonMode.Open:
                    button1.Visible = true;
                    button1.Text = "Öffnen";
                    break;
                case ButtonMode.Add:
                    button1.Visible = true;
                    button1.Text = "Hinzufügen";
                    break;
            }

            this.Mode = button;
        }

        public void LoadAttachmentNumber()
        {
            // Counts every entry in all three lists regardless of the Show flags; for example, 2
            // files, 1 activity and no archive pages show (3).
            int i = Blobs.Count + Akts.Count + Archives.Count;
            textBox1.Text = "(" + i + ") Anhänge vorhanden";
        }

        #region (Item Open)
        private void OpenListItem(UltraListViewItem item)
        {
            // Compares strings because InitView stores Typ as an int that is converted here with
            // ToString; any other value does nothing.
            switch (item.SubItems["Typ"].Value.ToString())
            {
                case "0":
                    OpenBlobFile(item.SubItems["DSN"].Value.ToString());
                    break;
                case "1":
                    Core.oDev.AKT_ShowDSN(item.SubItems["DSN"].Value.ToString());
                    break;
                case "2":
                    Core.oFF.Panes("F_ARCHIV").FindDSN(item.SubItems["DSN"].Value.ToString());
                    Core.oFF.Panes("F_ARCHIV").Show();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Searches Blobs by DSN without stopping at the first hit, so every entry with that DSN is
        /// opened. An empty path from OpenBlobFile means no process is started.
        /// </summary>
        private void OpenBlobFile(string blobDsn)
        {
            foreach (BlobObject blob in Blobs)
            {
                if (blob.BlobDSN == blobDsn)
                {
                    string path = Core.oFFBlob.OpenBlobFile(blob.BlobDSN, blob.LinkDsn, blob.BlobTyp);
                    if (path != string.Empty)
                    {
                        Process myProc = new Process();
                        myProc.StartInfo.FileName = path;
                        myProc.Start();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Only Open mode acts. The current button text decides whether the control grows to 140 or
        /// shrinks to 25 pixels, and the text flips to the opposite label. Any other text returns
        /// with nothing changed.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            switch (this.Mode)
            {
                case ButtonMode.None:
                    break;
                case ButtonMode.Open:
                    switch (button1.Text)
                    {
                        case "Öffnen":
                            button1.Text = "Schliessen";
                            this.Height = 140;
                            break;
                        case "Schliessen":
                            button1.Text = "Öffnen";
                            this.Height = 25;
                            break;
                        default:
                            return;
                    }
                    break;
                case ButtonMode.Add:
                    break;
                default:
                    break;
            }
        }

        #region (EVENTS)

        /// <summary>
        /// Subscribed in the constructor rather than in the designer.
        /// </summary>
        void ultraListView1_ItemDoubleClick(object sender, ItemDoubleClickEventArgs e)
        {
            OpenListItem(e.Item);
        }

        #endregion
    }
}
