/*
 * Lets the user pick characteristics (rows of the MKM table) from a tree grouped by their Gruppe
 * path, and set read or full rights for groups and users. Show loads the rows, builds folder and
 * leaf nodes through BuildNodes and BuildTree, fills the security grid through InitSecurity and
 * InitSecurityGrid, and then blocks in ShowDialog. While the dialog is open, tvMKM_NodeMouseClick
 * keeps the listMKM list and the _selected counter in step with the leaf icons, and the grid
 * handlers adjust row visibility and the (Jeder) entry. After the dialog closes, Show turns
 * listMKM and the security list into the four comma-joined string properties.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using static BelteRel.Solution.Classic.Common.Core;
using Database = BelteRel.Solution.Classic.Common.Database;
using Infragistics.Win.UltraWinGrid;
using System.Drawing;
using ADODB;


namespace BelteRel.Solution.Classic.UserInterface.Forms
{
    public class Merkmale
    {
        #region Properties

        /// <summary>
        /// Contains a DSN List, delimited with commas
        /// </summary>
        public string MKMDsnList
        {
            get { return _mkmDsnList; }
            set { _mkmDsnList = value; }
        }

        /// <summary>
        /// Contains a Name List, delimited with commas
        /// </summary>
        public string MKMNameList
        {
            get { return _mkmNameList; }
            set { _mkmNameList = value; }
        }

        /// <summary>
        /// Contains a DSN List, delimited with commas in following format
        /// G{C6F70B24-BF2C-483A-A6D6-38E0925CBD0D}R,G{EAFAD63C-17F6-4BDC-ACA4-69E983F5E3F6}X,U{ED2B0BBE-B984-4B06-B2AF-ADC005125246}R
        /// meaning: Rights are set for group C6F70B24-BF2C-483A-A6D6-38E0925CBD0D, 
        /// additional rights are set for group EAFAD63C-17F6-4BDC-ACA4-69E983F5E3F6
        /// additional rights are set for user U{ED2B0BBE-B984-4B06-B2AF-ADC005125246}
        /// </summary>
        public string ACLDsnList
        {
            get { return _aclDsnList; }
            set { _aclDsnList = value; }
        }

        /// <summary>
        /// Contains a list of ACLs set for users and/or groups delimited with commas, 
        /// each as name followed by the right, e.g. (Jeder) (Voll)
        /// </summary>
        public string ACLNameList
        {
            get { return _aclNameList; }
            set { _aclNameList = value; }
        }

        #endregion

        #region Variables

        /// <summary>
        /// Upper limit on how many characteristics may be selected. Show overwrites it with its
        /// countMKMs argument, and tvMKM_NodeMouseClick refuses any selection that would exceed it.
        /// </summary>
        private int _count = 10000;
        /// <summary>
        /// Number of leaves currently selected, including those preselected by Show.
        /// tvMKM_NodeMouseClick raises and lowers it.
        /// </summary>
        private int _selected = 0;
        private MerkmaleForm oMKMForm;
        /// <summary>
        /// Security entries bound to the ugSecurity grid. InitSecurity builds the list and Show
        /// reads it back after the dialog closes, so grid edits reach the output through this list.
        /// </summary>
        private SicherheitData _sdList;
        private string _mkmDsnList = string.Empty;
        private string _mkmNameList = string.Empty;
        private string _aclDsnList = string.Empty;
        private string _aclNameList = string.Empty;
        #endregion

        #region Methods
        /// <summary>
        /// These overloads fill in defaults for Show(string, int, string): no preselection, a limit
        /// of 10000 and no filter clause.
        /// </summary>
        public string Show()
        {
            return Show("", 10000, "");
        }

        public string Show(string SelectedMKMs)
        {
            return Show(SelectedMKMs, 10000, "");
        }

        public string Show(string SelectedMKMs, int countMKMs)
        {
            return Show(SelectedMKMs, countMKMs, "");
        }

        public string Show(int countMKMs)
        {
            return Show("", countMKMs, "");
        }

        public string Show(int countMKMs, string where)
        {
            return Show("", countMKMs, where);
        }

        /// <summary>
        /// Returns the comma-joined keys of the characteristics left in listMKM. As side effects it
        /// appends to MKMDsnList, MKMNameList, ACLDsnList and ACLNameList. SelectedMKMs is matched
        /// against each row's DSN ignoring case, countMKMs caps the selection, and where is spliced
        /// into the query as it is.
        /// </summary>
        public string Show(string SelectedMKMs, int countMKMs, string where)
        {
            _count = countMKMs;

            oMKMForm = new MerkmaleForm();
            oMKMForm.tvMKM.NodeMouseClick += new TreeNodeMouseClickEventHandler(tvMKM_NodeMouseClick);
            oMKMForm.chkAll.CheckedChanged += new EventHandler(chkAll_CheckedChanged);

            TreeView tv = oMKMForm.tvMKM;

            tv.Nodes.Clear();

            DataTable oDT;
            bool NodeSelected;

            // where is inserted verbatim between the table name and the ORDER BY, so it must carry
            // its own WHERE keyword (e.g. "where Gruppe like 'A%'"); an empty string loads every
            // row. Sorting by Gruppe keeps the rows of one folder path together while the tree is
            // built.
            string sSQL = "Select * from MKM " + where + " order by Gruppe, Merkmal";

            oDT = Database.Connectivity.GetDataTable(sSQL);

            for (int i=0; i<=oDT.Rows.Count-1; i++)
            {
                if (SelectedMKMs.ToUpper().IndexOf(oDT.Rows[i]["DSN"].ToString().ToUpper()) > 0)
                {
                    // A preselected row counts toward the limit and is put into listMKM at once,
                    // so the dialog opens with the caller's selection already listed and the leaf
                    // drawn with the selected icon.
                    NodeSelected = true;
                    _selected++;
                    oMKMForm.listMKM.Items.Add(oDT.Rows[i]["DSN"].ToString(), oDT.Rows[i]["Merkmal"].ToString(), 0);
                }
                else
                {
                    NodeSelected = false;
                }
                // GRUPPE holds the folder path that BuildTree splits on '/'; an empty value puts
                // the leaf at the tree root.
                BuildNodes(tv, oDT.Rows[i]["DSN"].ToString(), oDT.Rows[i]["Merkmal"].ToString(), oDT.Rows[i]["GRUPPE"].ToString(), NodeSelected);

                
            }

            // InitSecurity needs the oMKMForm created above, because it binds the grid on that
            // form.
            InitSecurity();

            // Blocks until the user closes the dialog; everything below reads the state the user
            // left behind.
            oMKMForm.ShowDialog();

            // Each remaining list item adds its key, passed through oFFUtil.SqlUid, to MKMDsnList
            // and its text to MKMNameList, joined with "," and ", " respectively.
            foreach (ListViewItem item in oMKMForm.listMKM.Items)
            {
                if (MKMDsnList != string.Empty)
                {
                    MKMDsnList += ",";
                }
                MKMDsnList += oFFUtil.SqlUid(item.Name);
                
                if (MKMNameList != string.Empty)
                {
                    MKMNameList += ", ";
                }
                
                MKMNameList += item.Text;
            }

            string sType = string.Empty;
            string Short = string.Empty;
            string StrLong;

            foreach (SicherheitDataItem row in _sdList.SecurityList)
            {
                sType = string.Empty;
                StrLong = string.Empty;

                // Voll is checked after Lesen, so an entry with both flags becomes "X" and "
                // (Voll)". An entry with neither flag keeps sType empty and is left out of both
                // ACL lists.
                if (row.Lesen == true)
                {
                    sType = "R";

                    StrLong = " (Lesen)";
                }
                if (row.Voll == true)
                {
                    sType = "X";

                    StrLong = " (Voll)";
                }

                if (sType != string.Empty)
                {
                    switch (row.Typ)
                    {
                        case SicherheitDataItem.SecurityTyp.group:
                            Short = "G";
                            break;
                        case SicherheitDataItem.SecurityTyp.user:
                            Short = "U";
                            break;    
                        default:                        
                            Short = "U";
                            break;
                    }

                    // "G{1}X" is the (Jeder) group, which InitSecurity adds first with Voll set.
                    // While it keeps full rights, the DSN list is cleared, the name list holds
                    // only "(Jeder) (Voll)", and the method returns before any other entry is
                    // added.
                    if (Short + row.DSN + sType == "G{1}X")
                    {
                        ACLDsnList = "";
                        ACLNameList = row.Name + StrLong;

                        return MKMDsnList;
                    }
                    else
                    {
                        if (ACLDsnList != string.Empty)
                        {
                            ACLDsnList += ",";
                        }

                        // Each entry is type letter + DSN + right letter; for example, a group
                        // with Lesen gives "G" + DSN + "R". Entries are comma-joined in list
                        // order.
                        ACLDsnList += Short + row.DSN + sType;

                        if (ACLNameList != string.Empty)
                        {
                            ACLNameList += ", ";
                        }
                        ACLNameList += row.Name + StrLong;
                        
                    }
                }
            }
            return MKMDsnList.ToUpper();
        }

        /// <summary>
        /// Builds the list bound to the security grid in three parts. First comes the (Jeder) group
        /// with DSN "{1}" and Voll set, then every row of Gruppen sorted by name, then every row of
        /// BEN sorted by name, the last two with no rights. Index counts up from 0 across all three
        /// parts, and IconIndex is "5" for groups and "4" for users.
        /// </summary>
        internal void InitSecurity()
        {
            _sdList = new SicherheitData();

            SicherheitDataItem sdItem;
            int cntIndex = 0;

            Recordset rsGroup = oDevBase.FF_GetRecordset("Select * from Gruppen order by Gruppenname ASC");
            Recordset rsUser = oDevBase.FF_GetRecordset("Select * from BEN order by Name ASC");

            sdItem = new SicherheitDataItem();
            sdItem.Index = cntIndex++;
            sdItem.DSN = "{1}";
            sdItem.Typ = SicherheitDataItem.SecurityTyp.group;
            sdItem.Name = "(Jeder)";
            sdItem.Lesen = false;
            sdItem.Voll = true;
            sdItem.IconIndex = "5";

            _sdList.SecurityList.Add(sdItem);

            while (!rsGroup.EOF)
            {
                sdItem = new SicherheitDataItem();
                sdItem.Index = cntIndex++;
                sdItem.DSN = rsGroup.Fields["DSN"].Value.ToString();
                sdItem.Typ = SicherheitDataItem.SecurityTyp.group;
                sdItem.Name = rsGroup.Fields["Gruppenname"].Value.ToString();
                sdItem.Lesen = false;
                sdItem.Voll = false;
                sdItem.IconIndex = "5";

                _sdList.SecurityList.Add(sdItem);

                rsGroup.MoveNext();
            }

            while (!rsUser.EOF)
            {
                sdItem = new SicherheitDataItem();
                sdItem.Index = cntIndex++;
                sdItem.DSN = rsUser.Fields["DSN"].Value.ToString();
                sdItem.Typ = SicherheitDataItem.SecurityTyp.user;
                sdItem.Name = rsUser.Fields["Name"].Value.ToString();
                sdItem.Lesen = false;
                sdItem.Voll = false;
                sdItem.IconIndex = "4";

                _sdList.SecurityList.Add(sdItem);

                rsUser.MoveNext();
            }

            // Binding must come before InitSecurityGrid, which walks the grid rows this binding
            // creates.
            oMKMForm.ugSecurity.DataSource = _sdList.SecurityList;

            InitSecurityGrid(false);
        }


        /// <summary>
        /// Sets row images and visibility. The value in column 3, parsed as an integer, becomes the
        /// image of column 4; rows where parsing fails are left untouched. Groups are always shown.
        /// Of the users, the current user is always shown, highlighted and given Voll, and the
        /// others only when showUser is true; chkAll_CheckedChanged calls this again with the
        /// checkbox state.
        /// </summary>
        internal void InitSecurityGrid(bool showUser)
        {
            bool IsNumber = false;
            int IconIndex = 0;

            oMKMForm.ugSecurity.CellChange += new CellEventHandler(ugSecurity_CellChange);
            

            foreach (UltraGridRow row in oMKMForm.ugSecurity.Rows)
            {
                IsNumber = int.TryParse(row.Cells[3].Value.ToString(), out IconIndex);

                if (IsNumber == true)
                {
                    row.Cells[4].Appearance.Image = IconIndex;

                    if (row.Cells["Typ"].Value.ToString() == "user")
                    {
                        //nur aktuelles User anzeigen
                        if (row.Cells["Name"].Value.ToString() == oDevBase.FF_CurrentUserRS().Fields["Name"].Value.ToString())
                        {
                            // The current user is matched by name against the record from
                            // FF_CurrentUserRS. Setting Voll here means Show emits a "U" + DSN +
                            // "X" entry for that user, unless (Jeder) still has full rights.
                            row.Hidden = false;
                            row.Appearance.BackColor = Color.Yellow;

                            row.Cells["Voll"].Value = true;
                        }
                        else if (showUser == true)
                        {
                            row.Hidden = false;
                        }
                        else
                        {
                            row.Hidden = true;
                        }
                    }
                    else // Alle Gruppen werden EIMAL angezeigt, jede Gruppe.
                    {
                        row.Hidden = false;
                    }
                }
            } // foreach (UltraGridRow row in oMKMForm.ugSecurity.Rows)
        } // internal void InitSecurityGrid(bool showUser)


        /// <summary>
        /// Editing any row whose column 5 is not "(JEDER)" (compared ignoring case) sets column 7
        /// of row 0 to 0. InitSecurity adds (Jeder) first, so in list order row 0 is that entry.
        /// </summary>
        private void ugSecurity_CellChange(object sender, CellEventArgs e)
        {
            //Wenn Jeder nicht ausgeschlatet wird, dann sind auch die anderen User freigeschaltet.
            if (e.Cell.Row.Cells[5].Value.ToString().ToUpper() != "(JEDER)")
            {
                oMKMForm.ugSecurity.Rows[0].Cells[7].Value = 0;
            }

            
        }



        private void chkAll_CheckedChanged(object sender, EventArgs e)
        {
            InitSecurityGrid(oMKMForm.chkAll.Checked);
            
        }
       

        /// <summary>
        /// Leaf and folder state is kept in the image index: 2 marks a selected leaf, 3 an
        /// unselected leaf, and 0 and 1 the two folder states, which toggle on each click. Only
        /// leaf clicks change listMKM and _selected.
        /// </summary>
        private void tvMKM_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.ImageIndex == 2) // selektiert -> deselektieren
            {
                _selected--;
                e.Node.ImageIndex = 3;
                e.Node.SelectedImageIndex = 3;
                // Remove from seletected list
                if (oMKMForm.listMKM.Items.ContainsKey(e.Node.Name.ToString()))
                {
                    oMKMForm.listMKM.Items.Remove(oMKMForm.listMKM.Items[e.Node.Name]);
                }

                return; 
            }
            if (e.Node.ImageIndex == 3) // nicht selektiert -> selektieren
            {
                _selected++;


                // Example with countMKMs 1: one leaf is already selected, and clicking a second
                // raises _selected to 2. The message appears, _selected goes back to 1, and the
                // node stays unselected.
                if (_selected > _count)
                {
                    string MsgString = string.Empty;

                    if (_count == 1)
                    {
                        MsgString = "Bitte wählen Sie nur 1 Merkmal aus!";
                    }
                    else
                    {
                        MsgString = "Bitte wählen Sie nur " + _count + " Merkmale aus!";
                    }
                    MessageBox.Show(MsgString, "BelteRel", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    _selected = _count;
                    return; 
                }
                else
                {
                    e.Node.ImageIndex = 2;
                    e.Node.SelectedImageIndex = 2;
                    // Add to Selected List
                    if (!oMKMForm.listMKM.Items.ContainsKey(e.Node.Name))
                    {
                        // ListView keys compare without regard to case, so the uppercased key
                        // added here is still found by ContainsKey and by the removal branch
                        // above, which both use the node's own Name.
                        oMKMForm.listMKM.Items.Add(e.Node.Name.ToString().ToUpper(), e.Node.Text.ToString(), 0);
                    }
                }
                return; 
            }
            if (e.Node.ImageIndex == 0) // Ordner -> zuklappen
            {
                e.Node.ImageIndex = 1;
                e.Node.SelectedImageIndex = 1;
                return; 
            }
            if (e.Node.ImageIndex == 1) // Ordner -> aufklappen
            {
                e.Node.ImageIndex = 0;
                e.Node.SelectedImageIndex = 0;
                return; 
            }
        }

        /// <summary>
        /// Creates the leaf with image 2 or 3 depending on NodeSelected, keyed by the DSN, so
        /// listMKM entries and tree leaves share a key.
        /// </summary>
        private void BuildNodes(TreeView tv, string Key, string Text, string FullPath, bool NodeSelected)
        {
            int Imageindex = 3;

            if (NodeSelected == true)
            {
                Imageindex = 2;
            }

            TreeNode tn = new TreeNode();

            #region TreeNode erstellen

            tn.Name = Key;
            tn.Text = Text;
            tn.SelectedImageIndex = Imageindex;
            tn.ImageIndex = Imageindex;
            tn.Checked = NodeSelected;

            if (FullPath != null && FullPath != "")
            {
                BuildTree(tv, tn, FullPath);
            }
            else
            {
                tv.Nodes.Add(tn);
            }

            #endregion
        }

        /// <summary>
        /// Finds or creates one folder node per '/'-separated segment and adds tn under the last
        /// one. Folder keys are the cumulative path with a trailing slash, so "A/B" gives the keys
        /// "A/" and then "A/B/", and a "B" under another parent stays a separate node. Reused
        /// folders keep their image; new folders start with image 0.
        /// </summary>
        private void BuildTree(TreeView tw, TreeNode tn, string sFullPath)
        {
            #region Variables

            string[] arrNodes;
            string sCurrPath = "";
            TreeNode tNode = null;
            TreeNode tNodeParent = null;
            TreeNodeCollection tNodes;
            const int FOLDERUNCHECKED = 0;

            #endregion

            if (sFullPath == null || sFullPath == "") return;


            arrNodes = sFullPath.Split("/".ToCharArray());
            int iLast = arrNodes.GetUpperBound(0);

            tNodes = tw.Nodes;
            for (int i = 0; i <= iLast; i++)
            {
                sCurrPath += arrNodes[i] + "/";
                if (tNodeParent == null)
                {
                    tNodes = tw.Nodes;
                }
                else
                {
                    tNodes = tNodeParent.Nodes;
                }
                if (tNodes.ContainsKey(sCurrPath))
                {
                    tNode = tNodes[sCurrPath];
                }
                else
                {
                    tNode = new TreeNode();
                    tNode.Name = sCurrPath;
                    tNode.Text = arrNodes[i];
                    tNode.SelectedImageIndex = FOLDERUNCHECKED;
                    tNode.ImageIndex = FOLDERUNCHECKED;
                    tNodes.Add(tNode);
                }

                tNodeParent = tNode;
            }

            if (tNodeParent != null)
            {
                tNodeParent.Nodes.Add(tn);
            }
        }
        #endregion

        #region Constructor

        public Merkmale()
        {

        }

        #endregion



    }
}
