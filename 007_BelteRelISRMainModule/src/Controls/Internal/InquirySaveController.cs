using System;
using BelteRel.Common.Classic;
using BelteRel.ISR.MainModule.DataSet.Addresses;
using BelteRel.ISR.MainModule.Enums;

namespace BelteRel.ISR.MainModule.Controls.Internal
{
    /// <summary>
    /// Saves the inquiry the left area edits (the root's SelectionInquiry) as the host's save
    /// commands ask: over the stored one, as a new inquiry, or with a new contact. A new record
    /// gets its identifier from the host's numbering (std.KENNUNG_ANF, KENNUNG_AD).
    /// </summary>
    internal class InquirySaveController
    {
        private readonly ISRRootNode _root;
        private readonly InquirySaveType _saveType;

        public InquirySaveController(ISRRootNode root, InquirySaveType saveType, InquiryLeftArea leftArea)
        {
            if (root == null)
                throw new ArgumentNullException("root");
            _root = root;
            _saveType = saveType;
        }

        /// <summary>
        /// Auto overrides a stored inquiry and saves an unstored one as new.
        /// </summary>
        public void save()
        {
            var inquiry = _root.SelectionInquiry;
            if (inquiry == null || _saveType == InquirySaveType.None)
                return;

            var saveType = _saveType;
            if (saveType == InquirySaveType.Auto)
                saveType = inquiry.IsStored ? InquirySaveType.OverrideCurrent : InquirySaveType.AsNew;

            // A new id gives the details new ids too (DSInquiry.OnSetNodeId), so the stored
            // inquiry stays as it was.
            if (saveType == InquirySaveType.AsNew && inquiry.IsStored)
            {
                inquiry.SetNodeID(Guid.NewGuid());
                inquiry.IsStored = false;
            }

            DSAddress newAddress = null;
            if (saveType == InquirySaveType.WithNewContact)
            {
                newAddress = new DSAddress();
                _root.DataSet.Addresses.AddChild(newAddress);
                newAddress.Identifier = makeKennung(_root.Settings.Kennung_AD, "AD");
                newAddress.Created = DateTime.Now;
                newAddress.Creater = _root.Settings.CurrentUserDsn;
                newAddress.Modified = DateTime.Now;
                newAddress.Modifier = _root.Settings.CurrentUserDsn;
                newAddress.Save();
                inquiry.AddressDSN = newAddress.NodeID;
            }

            if (!inquiry.IsStored)
            {
                inquiry.Identifier = makeKennung(_root.Settings.Kennung_ANF, "ANF");
                inquiry.CreationDate = DateTime.Now;
                inquiry.OwnerDSN = _root.Settings.CurrentUserDsn;
                inquiry.Active = true;
            }
            inquiry.Modified = DateTime.Now;
            inquiry.Modifier = _root.Settings.CurrentUserDsn;
            inquiry.Save();

            _root.CurrentInquiryDsn = inquiry.NodeID;
            if (newAddress != null)
            {
                _root.CurrentAddressDsn = newAddress.NodeID;
                foreach (var hit in _root.Selection.Childs())
                    hit.AddressDSN = newAddress.NodeID;
                _root.OfferingEnabled = true;
                // The user completes the new contact in the host's address pane.
                _root.FFApplication.ADShowAndEditDSN(newAddress.NodeID);
            }
        }

        private string makeKennung(string kennung, string tableName)
        {
            return new OBVALIXUtilAdapter().MakeKennung(_root.OleConnectionString, kennung, tableName);
        }
    }
}
