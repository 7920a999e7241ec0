/*
 * Adds records to the current selection of an ISRRootNode by hand, either from the record list of
 * a pane chosen by the selection kind or from an interactive search. Both entry points wrap their
 * work in Selection.BeginUpdate and EndUpdate. EndUpdate sits in finally, so it runs even when a
 * step throws. The record ids that are found go to RecordsToSelecion, which decides between adding
 * and replacing and hands the ids to a ManualSelectionMerge while a progress indicator runs. The
 * parent window is cast to ISRMainControl at that point, so it must be one whenever records are
 * merged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BelteRel.Common.Classic;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.MainModule.Enums;
using BelteRel.ISR.MainModule.Forms;

namespace BelteRel.ISR.MainModule.ManualSelection
{
    internal class ManualSelectionController
    {
        ISRRootNode _rootNode = null;
        IWin32Window _parentForm = null;
        private ISRRootNode RootNode { get { return _rootNode; } }
        private ISRSelectionKind SelectionKind { get { return _rootNode.SelectionKind; } }
        public IWin32Window ParentForm { get { return _parentForm; } }

        /// <summary>
        /// Root must not be null. The parent is stored as given.
        /// </summary>
        internal ManualSelectionController(IWin32Window parent, ISRRootNode Root)
        {
            if (Root == null)
            {
                throw new ArgumentNullException("Keinen Root-Knoten übergeben");
            }
            _rootNode = Root;
            _parentForm = parent;
        }

        #region "Public Methoden"

        internal void AddFromList()
        {
            RootNode.Selection.BeginUpdate();
            try
            {
                // Contacts read the F_AD pane and the three estate kinds read F_OBJ. Any other
                // kind adds nothing.
                switch (SelectionKind)
                {
                    case ISRSelectionKind.Contacts:
                        AddContactsFromList();
                        break;
                    case ISRSelectionKind.EstateEstate:
                    case ISRSelectionKind.EstateStock:
                    case ISRSelectionKind.Construction:
                        AddEstatesFromList();
                        break;
                }
            }
            finally
            {
                RootNode.Selection.EndUpdate();
            }
        }

        internal void AddFromBySearch()
        {
            RootNode.Selection.BeginUpdate();
            try
            {
                using (BelteRel.ISR.MainModule.ManualSelection.ManualSelectionRecordSearcher searcher = new ManualSelectionRecordSearcher(ParentForm, RootNode))
                {
                    // Nothing is added unless the search dialog returns OK.
                    if (ISRManualSelectionSearchTermInputString.ShowManualSelectionSearchTermDialog(ParentForm, RootNode, searcher) == System.Windows.Forms.DialogResult.OK)
                    {
                        List<Guid> records = null;

                        // With more than one hit the user picks the records, and exactly one hit
                        // is taken directly. Zero hits leave records null, so nothing is merged.
                        if (searcher.RecCount > 1)
                        {
                            records = ISRManualSelectionChooseRecordForm.GetRecords(ParentForm, RootNode, searcher);
                        }
                        else if (searcher.RecCount == 1)
                        {
                            records = new List<Guid>();
                            // The DSN column of the single row is parsed as a Guid. A value not in
                            // Guid format makes the constructor throw, and EndUpdate still runs
                            // through finally.
                            records.Add(new Guid(searcher.DataRecords.Rows[0]["DSN"].ToString()));
                        }

                        if (records != null && records.Count > 0)
                        {
                            RecordsToSelecion(records);
                        }
                    }
                }
            }
            finally
            {
                RootNode.Selection.EndUpdate();
            }
        }

        #endregion "Public Methoden"

        #region "Private Methoden"
        private void AddContactsFromList()
        {
            List<Guid> guids = GetGuidsFromList("F_AD");

            if (guids.Count > 0)
            {
                RecordsToSelecion(guids);
            }
        }

        private void AddEstatesFromList()
        {
            List<Guid> guids = GetGuidsFromList("F_OBJ");

            if (guids.Count > 0)
            {
                RecordsToSelecion(guids);
            }
        }

        private void RecordsToSelecion(List<Guid> guids)
        {
            // With an empty selection the records are added without asking. Otherwise the user
            // chooses between add and replace.
            ManualSelectionAddType type = ManualSelectionAddType.Add;
            if (RootNode.Selection.ChildsCount > 0)
            {
                type = ISRManualSelectionAskIfReplaceSelection.AskUserIfManualSelectionReplaceOrAdd(ParentForm, RootNode);
            }

            ISRProgressInfoManager.StartProgress((ISRMainControl)ParentForm);
            try
            {
                // Any other answer merges nothing, although the progress indicator is still
                // started and stopped.
                switch (type)
                {
                    case ManualSelectionAddType.Add:
                        AddRecordsToSelection(guids);
                        break;
                    case ManualSelectionAddType.Replace:
                        ReplaceSelectionWithRecords(guids);
                        break;
                }
            }
            finally
            {
                ISRProgressInfoManager.StopProgress();
            }
        }

        private void AddRecordsToSelection(List<Guid> guids)
        {
            ManualSelectionMerge merge = new ManualSelectionMerge((ISRMainControl)ParentForm, RootNode);
            merge.AddRecordsToSelection(guids);
        }

        private void ReplaceSelectionWithRecords(List<Guid> guids)
        {
            ManualSelectionMerge merge = new ManualSelectionMerge((ISRMainControl)ParentForm, RootNode);
            merge.ReplaceSelection(guids);
        }

        private List<Guid> GetGuidsFromList(string paneName)
        {
            // Returns the main DSN list of the named pane using the ALL criterion. Both callers
            // merge only when the list has entries.
            return RootNode.FFApplication.Panes(paneName).GetLisMainDsnList(FFPaneAdapter.LisMainCriteria.ALL);
        }

        #endregion "Private Methoden"
    }
}
