/*
 * Holds one link between an address and a characteristic as a fresh DSN plus the two linked node
 * IDs. Save writes it through the address characteristic DAO of the root's data set. The address
 * DSN can be replaced after construction, so the link can follow an address whose ID changes
 * before the link is saved.
 */
using System;
using BelteRel.ISR.MainModule.DataSet.Characteristics;
using BelteRel.DataObjects.CRM;

namespace BelteRel.ISR.MainModule.DataSet.Addresses
{
    /// <summary>
    /// Link between an address and a characteristic (table ADMKM), held as two node IDs plus its
    /// own DSN, like DSInquiryCharacteristic for inquiries.
    /// </summary>
    public class DSAddressCharacteristic
    {
        /// <summary>
        /// The root node is looked up once, when the instance is created.
        /// </summary>
        private ISRRootNode _root = BelteRel.Common.Nodes.FFNode.GetNode<ISRRootNode>(ISRRootNode.RootNodeId);
        /// <summary>
        /// Each instance gets its own new DSN, so two instances for the same pair still carry
        /// different DSNs.
        /// </summary>
        private Guid _dsn = Guid.NewGuid();
        private Guid _addressDSN = Guid.Empty;
        private Guid _characteristicDSN = Guid.Empty;

        public DSAddressCharacteristic(DSAddress address, DSCharacteristic characteristic)
        {
            if (address == null)
                throw new ArgumentNullException("address");
            if (characteristic == null)
                throw new ArgumentNullException("characteristic");
            _addressDSN = address.NodeID;
            _characteristicDSN = characteristic.NodeID;
        }

        public void Save()
        {
            var dao = _root.DataSet.DaoFactory.GetAddressCharacteristicDao();
            dao.Save(new AddressCharacteristic() { DSN = _dsn, LinkDSN = _addressDSN, CharacteristicDSN = _characteristicDSN });
        }

        public void UpdateAddressDSN(Guid newDSN)
        {
            _addressDSN = newDSN;
        }
    }
}
