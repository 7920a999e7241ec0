/*
 * Links one inquiry to one characteristic by holding their two node IDs plus its own link ID,
 * which starts as a new Guid. The Inquiry and Characteristic properties resolve those IDs through
 * the root node's data set on every read, so a node that is not yet present may be loaded on
 * access. LoadFromDataObject takes over the link ID and characteristic ID from a record but keeps
 * the inquiry ID given at construction; SaveToDataObject and Save write all three.
 */
using System;
using BelteRel.ISR.MainModule.DataSet.Characteristics;
using BelteRel.ISR.MainModule.DataSet;
using BelteRel.DAL.Dao;
using BelteRel.DataObjects.CRM;

namespace BelteRel.ISR.MainModule.DataSet.Inquiries
{
    public class DSInquiryCharacteristic
    {
        #region ctor

        public DSInquiryCharacteristic(DSInquiry inquiry, DSCharacteristic characteristic)
        {
            if (inquiry == null)
                throw new ArgumentNullException("inquiry");
            if (characteristic == null)
                throw new ArgumentNullException("characteristic");
            _inquiryDSN = inquiry.NodeID;
            _characteristicDSN = characteristic.NodeID;
        }
        #endregion

        #region fields

        /// <summary>
        /// The root node is looked up once per instance and used by both resolving properties.
        /// </summary>
        private ISRRootNode _root = BelteRel.Common.Nodes.FFNode.GetNode<ISRRootNode>(ISRRootNode.RootNodeId);
        private Guid _dsn = Guid.NewGuid();
        private Guid _inquiryDSN = Guid.Empty;
        private Guid _characteristicDSN = Guid.Empty;

        #endregion
        #region methods

        public void LoadFromDataObject(InquiryCharacteristic dataObject)
        {
            _dsn = dataObject.DSN;
            _characteristicDSN = dataObject.CharacteristicDSN;
        }

        public void SaveToDataObject(InquiryCharacteristic dataObject)
        {
            dataObject.DSN = _dsn;
            dataObject.CharacteristicDSN = _characteristicDSN;
            dataObject.LinkDSN = _inquiryDSN;
        }
        #endregion
        #region wrappers

        public DSInquiry Inquiry
        {
            get { return _root.DataSet.Inquiries.GetDataNode(_inquiryDSN); }
        }

        public DSCharacteristic Characteristic
        {
            get { return _root.DataSet.Characteristics.GetDataNode(_characteristicDSN); }
        }

        public Guid DSN
        {
            get { return _dsn; }
        }

        #endregion
        #region temporary methods

        public void Save()
        {
            var dao = this.Inquiry.Root().DataSet.DaoFactory.GetInquiryCharacteristicDao();
            // Both IDs are taken from the resolved nodes, so both must load for the save to
            // proceed.
            dao.Save(new InquiryCharacteristic() { DSN = _dsn, LinkDSN = this.Inquiry.NodeID, CharacteristicDSN = this.Characteristic.NodeID });
        }

        public void UpdateInquiryDSN(Guid newDSN)
        {
            _inquiryDSN = newDSN;
        }

        #endregion
    }
}
