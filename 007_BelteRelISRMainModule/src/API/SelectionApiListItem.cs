/*
 * Wraps one ISRSelectionNode and exposes its values, and those of its address, estate, inquiry and
 * document sub-nodes, as flat properties. Guid values are returned as strings through the FFGuid
 * extension, and numeric values are cast to short. Every getter reads the node live, so results
 * change when the node changes. DoOffer is the only property that writes back to the node.
 */
using BelteRel.ISR.MainModule.Selection;
using BelteRel.Common.Tools;

namespace BelteRel.ISR.MainModule.API
{
    public class SelectionApiListItem
    {
        /// <summary>
        /// Set once in the constructor and never null afterwards.
        /// </summary>
        ISRSelectionNode _node;

        public SelectionApiListItem(ISRSelectionNode node)
        {
            // Rejecting null here means later getters only fail when a sub-node they read through
            // is null.
            if (node == null) throw new System.ArgumentNullException();
            _node = node;
        }

        public string DSN
        {
            get { return _node.NodeID.FFGuid(); }
        }

        public bool DoOffer
        {
            get { return _node.DoOffer; }
            // Writes directly into the shared node, so the change is visible to every other
            // wrapper over that node.
            set { _node.DoOffer = value; }
        }

        public short Rating
        {
            // An explicit cast in an unchecked context; if TotalRating is an int, 40000 would come
            // back as 40000 - 65536 = -25536.
            get { return (short)_node.TotalRating; }
        }

        public short Ability
        {
            get { return (short)_node.Ability; }
        }

        public string AheadOffered
        {
            get { return _node.AheadOffered; }
        }

        public short DocumentType
        {
            // Reads through the node's Document, so this needs Document to be set.
            get { return (short)_node.Document.DocumentType; }
        }


        #region *** Address-Node Infromations ***

        [System.Obsolete]
        public string AddessDSN
        {
            // Returns exactly the same value as AddressDSN and is kept only as an obsolete alias.
            get { return _node.AddressDSN.FFGuid(); }
        }

        public string AddressDSN
        {
            // Read from the selection node itself, so it does not need AddressNode, unlike the
            // Address... properties below.
            get { return _node.AddressDSN.FFGuid(); }
        }

        public string AddressName
        {
            // This and the other Address... properties read through AddressNode, so they need that
            // sub-node to be set.
            get { return _node.AddressNode.Name; }
        }

        public string AddressLastName
        {
            get { return _node.AddressNode.LastName; }
        }

        public string AddressFirstName
        {
            get { return _node.AddressNode.FirstName; }
        }

        public string AddressCompany
        {
            get { return _node.AddressNode.Company; }
        }

        public string AddressCity
        {
            get { return _node.AddressNode.City; }
        }

        public string AddressPostalCode
        {
            // Mapped from the node's CountryPostalCode.
            get { return _node.AddressNode.CountryPostalCode; }
        }

        public string AddressIdentifier
        {
            get { return _node.AddressNode.Identifier; }
        }

        public string AddressACL
        {
            get { return _node.AddressNode.ACL; }
        }

        public string AddressStreet
        {
            get { return _node.AddressNode.Street; }
        }

        #endregion

        #region *** Estate-Node Informations ***

        public string EstateDSN
        {
            // Taken from the selection node, not from EstateNode.
            get { return _node.EstateDSN.FFGuid(); }
        }

        public string EstateIdentify
        {
            get { return _node.EstateNode.Identify; }
        }

        public string EstateDescription
        {
            // The description is the estate's Title.
            get { return _node.EstateNode.Title; }
        }

        public string EstateParentEstateDSN
        {
            get { return _node.EstateNode.ParentDSN.FFGuid(); }
        }

        public string EstateSupplierDSN
        {
            // The supplier is the estate's Address1DSN and the source below is its Address2DSN.
            get { return _node.EstateNode.Address1DSN.FFGuid(); }
        }

        public string EstateSourceDSN
        {
            get { return _node.EstateNode.Address2DSN.FFGuid(); }
        }

        public short EstatePrio
        {
            // Prio is narrowed to short in the same way as Rating.
            get { return (short)_node.EstateNode.Prio; }
        }

        public string EstateACL
        {
            get { return _node.EstateNode.ACL; }
        }

        public string EstateNotice
        {
            get
            {
                return _node.EstateNode.Notice;
            }
        }

        public string EstateIdWithoutBlank
        {
            get { return _node.EstateNode.IdWithoutBlank; }
        }

        #endregion

        #region *** Inquiry-Node Informations ***

        public string InquiryDSN
        {
            // Taken from the selection node; the properties below read through InquiryNode and
            // need it to be set.
            get { return _node.InquiryDSN.FFGuid(); }
        }

        public string InquiryPropertyAssistDSN
        {
            get { return _node.InquiryNode.PropertyAssistDSN.FFGuid(); }
        }

        public string InquiryIdentifier
        {
            get { return _node.InquiryNode.Identifier; }
        }

        public string InquiryIdentifierWithoutBlank
        {
            get { return _node.InquiryNode.IdentifierWithoutBlank; }
        }

        public short InquiryTradeType
        {
            // TradeType, Department and Priority are all cast to short for the API.
            get { return (short)_node.InquiryNode.TradeType; }
        }

        public short InquiryDepartment
        {
            get { return (short)_node.InquiryNode.Department; }
        }

        public string InquiryAddressDSN
        {
            get { return _node.InquiryNode.AddressDSN.FFGuid(); }
        }

        public bool InquiryActive
        {
            get { return _node.InquiryNode.Active; }
        }

        public short InquiryPriority
        {
            get { return (short)_node.InquiryNode.Priority; }
        }

        public string InquiryNotice
        {
            get { return _node.InquiryNode.Notice; }
        }

        public string InquiryManualSelection
        {
            get { return _node.InquiryNode.ManualSelection; }
        }

        public string InquiryProspectHeadline
        {
            get { return _node.InquiryNode.ProspectHeadline; }
        }

        public bool InquiryTransfer
        {
            get { return _node.InquiryNode.Transfer; }
        }

        public string InquiryACL
        {
            get { return _node.InquiryNode.ACL; }
        }

        #endregion
    }
}
