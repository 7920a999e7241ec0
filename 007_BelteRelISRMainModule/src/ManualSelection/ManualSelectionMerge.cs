/*
 * AddRecordsToSelection uses the root's CurrentEstateDsn to decide which DSN field the picked
 * records fill. It skips records already present and adds one ISRSelectionNode per new DSN with
 * the empty document. ReplaceSelection clears the children first and then runs the same add. Both
 * wrap their changes in BeginUpdate/EndUpdate on the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelteRel.ISR.MainModule.Selection;

namespace BelteRel.ISR.MainModule.ManualSelection
{
    /// <summary>
    /// Puts records the user picked by hand into the selection. With an estate selected they are
    /// contacts (addresses) for that estate, otherwise estates for the current inquiry and
    /// address. A record already in the selection is not added twice.
    /// </summary>
    internal class ManualSelectionMerge
    {
        private readonly ISRRootNode _rootNode;

        internal ManualSelectionMerge(ISRMainControl mainControl, ISRRootNode rootNode)
        {
            if (rootNode == null)
                throw new ArgumentNullException("rootNode");
            _rootNode = rootNode;
        }

        internal void AddRecordsToSelection(List<Guid> records)
        {
            var selection = _rootNode.Selection;
            // A non-empty current estate means the DSNs are addresses; Guid.Empty means they are
            // estates.
            var recordsAreContacts = _rootNode.CurrentEstateDsn != Guid.Empty;
            // EndUpdate sits in finally, so the update bracket is closed even if adding a node
            // throws.
            selection.BeginUpdate();
            try
            {
                // Distinct removes repeats in the input. The check below skips DSNs already
                // selected, including ones added earlier in this loop. Example: input {A, A, B}
                // with B already selected adds one node, for A.
                foreach (var dsn in records.Distinct())
                {
                    // For contacts only AddressDSN is compared, not the estate.
                    if (selection.Childs().Any(a => (recordsAreContacts ? a.AddressDSN : a.EstateDSN) == dsn))
                        continue;

                    var node = new ISRSelectionNode();
                    if (recordsAreContacts)
                    {
                        node.EstateDSN = _rootNode.CurrentEstateDsn;
                        node.AddressDSN = dsn;
                    }
                    else
                    {
                        node.EstateDSN = dsn;
                        node.InquiryDSN = _rootNode.CurrentInquiryDsn;
                        node.AddressDSN = _rootNode.CurrentAddressDsn;
                    }
                    // Hand-picked hits start with the empty document entry; the rating-based
                    // exposé preset of ISRSelectionList.Execute does not apply.
                    node.Document = _rootNode.DocumentList.GetByDocumentType(ISRDocumentType.Nothing);
                    selection.AddChild(node);
                }
            }
            finally
            {
                selection.EndUpdate();
            }
        }

        internal void ReplaceSelection(List<Guid> records)
        {
            var selection = _rootNode.Selection;
            selection.BeginUpdate();
            try
            {
                // Because the children are removed first, the duplicate check in
                // AddRecordsToSelection only compares against the new records.
                selection.DeleteChilds();
                // AddRecordsToSelection opens and closes its own BeginUpdate/EndUpdate inside this
                // one.
                AddRecordsToSelection(records);
            }
            finally
            {
                selection.EndUpdate();
            }
        }
    }
}
