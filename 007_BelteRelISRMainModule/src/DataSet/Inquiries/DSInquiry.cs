/*
 * Represents one inquiry record as a node in the data set. It copies scalar fields to and from a
 * DataObjects.CRM.Inquiry, keeps its detail rows as DSInquiryDet child nodes, and keeps a separate
 * in-memory list of DSInquiryCharacteristic objects seeded from the current user's standard
 * characteristics. RefreshData and RefreshDetails pull detail rows from the det DAO and merge them
 * into the children by DSN. Save writes the node itself, then the characteristics, then each child
 * detail, and finally deletes the detail rows whose DSNs are still queued. The three estate-type
 * display properties are recomputed on root selection changes, when the update state becomes Free,
 * and after UpdateEstateTypes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelteRel.Common.ComponentModel;
using BelteRel.Common.EvArgs;
using BelteRel.Common.Nodes;
using BelteRel.Common.Nodes.Interfaces;
using BelteRel.Common.Tools;
using BelteRel.DataObjects.CRM;
using BelteRel.DataObjects.Enum;
using BelteRel.DAL.Dao;
using BelteRel.ISR.MainModule.DataSet.Characteristics;
using BelteRel.ISR.MainModule.DataSet.Generic;
using BelteRel.Common.Enums;
using BelteRel.ISR.MainModule.DataSet.FieldTypes;
using BelteRel.ISR.MainModule.DataSet.Interfaces;
using BelteRel.ISR.MainModule.DataSet.PropertyAssists;

namespace BelteRel.ISR.MainModule.DataSet.Inquiries {
    public class DSInquiry: DSDataNode<DSInquiryList, DataObjects.CRM.Inquiry> {

        #region Member

        /// <summary>
        /// DSNs of detail rows queued for deletion in the database. Save drops any DSN that still
        /// belongs to a current child, sends the rest to the det DAO in one Delete call, and
        /// empties the list; ResetDeletedChildsStates also empties it.
        /// </summary>
        private List<Guid> _deletedDetsDsns = new List<Guid>();
        /// <summary>
        /// Characteristics are held here rather than as child nodes. The list is seeded from the
        /// user's standard characteristics when it is empty on add or save, and it is cleared and
        /// reseeded on every refresh, so it is never loaded from storage in this class.
        /// </summary>
        private List<DSInquiryCharacteristic> _inquiryCharacteristicList = new List<DSInquiryCharacteristic>();
        #endregion

        #region Constructor

        public DSInquiry() {
        }
        #endregion

        #region Internal Interface

        /// <summary>
        /// Returns the live list, not a copy, so code outside this class can queue DSNs that the
        /// next Save will delete.
        /// </summary>
        protected internal List<Guid> DeletedDetDsns {
            get {
                return _deletedDetsDsns;
            }
        }

        //Eine Inquiry kann einen Makler (propertyAssist) haben. Dieser wird hier ermittelt.
        public DSPropertyAssist PropertyAssist {
            get {
                // Resolved on every read from PropertyAssistDSN, so it follows later changes to
                // that id.
                return DataSet.PropertyAssists.GetDataNode(PropertyAssistDSN);
            }
        }

        #region Event-Handling

        protected override void OnAfterChildRemoved(INode child)
        {
            base.OnAfterChildRemoved(child);
        }

        /// <summary>
        /// Subscribes to its own update-state changes and to the root's selection changes so the
        /// estate-type captions stay current. Defaults are seeded only while the characteristic
        /// list is still empty, so characteristics added before OnAdd are kept and not mixed with
        /// defaults.
        /// </summary>
        protected override void OnAdd() {
            base.OnAdd();
            UpdateStateChanged += new EventHandler<FFUpdateStateEventArgs>(DSInquiry_UpdateStateChanged);
            Root().SelectionChanged += new EventHandler<MainModule.Event.Args.ISRSelectionChangedEventArgs>(DSInquiry_SelectionChanged);

            if (_inquiryCharacteristicList.Count == 0) {
                addDefaultInquiryCharacteristics();
            }
        }

        private void DSInquiry_SelectionChanged(object sender, MainModule.Event.Args.ISRSelectionChangedEventArgs e) {
            updateEstateTypeInfos();
        }

        /// <summary>
        /// Recomputes the caption, tooltip and tooltip header through the registered
        /// IDSInquiryTools. Nothing is assigned while the node has no root. The caption is passed
        /// through StringTools.shortString with a limit of 27.
        /// </summary>
        public void updateEstateTypeInfos() {
            var dsInquiryTools = FFRegistry.Get<IDSInquiryTools>();
            if (Root() != null) {
                    EstateTypesInfoCaption = StringTools.shortString(dsInquiryTools.GetEstateTypeInfoCaption(this), 27);
                    EstateTypesToolTip = dsInquiryTools.GetEstateTypeToolTipCaption(this);
                    EstateTypesToolTipHeader = dsInquiryTools.GetEstateTypeToolTipTitle(this);
               }
        }

        private void DSInquiry_UpdateStateChanged(object sender, FFUpdateStateEventArgs e) {
            // Only the Free state triggers a recompute; every other reported state is ignored.
            if (e.UpdateState == FFUpdateState.Free) {
                updateEstateTypeInfos();
            }
        }
        #endregion

        /// <see cref="DSNode.IsAuthorized"/>
        protected internal override Boolean IsAuthorized(FFAuthorizationType authType) {
            // With the setting that shows entries without permission, every Read check passes.
            // Every other check goes to CurrentUserIsAuthorized with this inquiry's owner and ACL.
            if (Root().Settings.NonePermissionEntriesShow && authType == FFAuthorizationType.Read) {
                return true;
            }
            return Root().FFApplication.CurrentUserIsAuthorized(OwnerDSN, ACL, authType, "");
        }

        /// <see cref="DSNode.GetDaoInstance"/>
        protected internal override IDao GetDaoInstance(DAL.DaoFactory daoFactory) {
            return daoFactory.GetInquiryDao();
        }

        /// <see cref="DSNode.LoadFromDataObject"/>
        protected internal override void LoadFromDataObject(DataObjects.CRM.Inquiry dtaObj) {
            // The property assignments run inside BeginUpdate/EndUpdate, and the finally block
            // closes the bracket even if an assignment throws.
            BeginUpdate();
            try {
                // An empty DSN means the data object has never been persisted, so the node is
                // marked as not stored.
                IsStored = dtaObj.DSN != Guid.Empty;
                Department = dtaObj.Department;
                Identifier = dtaObj.Identifier;
                ManualSelection = dtaObj.ManualSelection;
                Notice = dtaObj.Notice;
                Priority = dtaObj.Priority;
                ProspectHeadline = dtaObj.ProspectHeadline;
                TradeType = dtaObj.TradeType;
                Transfer = dtaObj.Transfer;
                ACL = dtaObj.ACL;
                OwnerDSN = dtaObj.OwnerDSN;
                CreationDate = dtaObj.CreationDate;
                AddressDSN = dtaObj.AddressDSN;
                PropertyAssistDSN = dtaObj.PropertyAssistDSN;
                Active = dtaObj.Active;
                ManualSelection = dtaObj.ManualSelection;
                Modified = dtaObj.Modified;
                Modifier = dtaObj.Modifier_DSN;
            } finally {
                EndUpdate();
            }
        }
        /// <see cref="DSNode.SaveToDataObject"/>
        protected internal override void SaveToDataObject(DataObjects.CRM.Inquiry dtaObj) {
            BeginUpdate();
            try {
                // The node id becomes the row's DSN, so the data object always carries this node's
                // current NodeID.
                dtaObj.DSN = NodeID;
                dtaObj.Department = Department;
                dtaObj.Identifier = Identifier;
                dtaObj.ManualSelection = ManualSelection;
                dtaObj.Notice = Notice;
                dtaObj.Priority = Priority;
                dtaObj.ProspectHeadline = ProspectHeadline;
                dtaObj.TradeType = TradeType;
                dtaObj.Transfer = Transfer;
                dtaObj.ACL = ACL;
                dtaObj.OwnerDSN = OwnerDSN;
                dtaObj.CreationDate = CreationDate;
                dtaObj.AddressDSN = AddressDSN;
                dtaObj.PropertyAssistDSN = PropertyAssistDSN;
                dtaObj.Active = Active;
                dtaObj.ManualSelection = ManualSelection;
                dtaObj.Modified = Modified;
                dtaObj.Modifier_DSN = Modifier;
            } finally {
                EndUpdate();
            }
        }
        /// <see cref="BelteRel.ISR.MainModule.DataSet.Generic.DSDataNode.RefreshData"/>
        protected internal override void RefreshData() {
            BeginUpdate();
            try {
                // InquiryDSN is NodeID. Each returned row updates the child with the same DSN or
                // creates and attaches a new child first. Every row is then flagged as stored.
                // Children with no matching row are left in place.
                var ichDao = DataSet.DaoFactory.GetInquiryCharacteristicDao();
                var detDao = DataSet.DaoFactory.GetInquiryDetDao();
                var details = detDao.GetAllDetailsById(InquiryDSN, Guid.Empty);
                foreach (var det in details) {
                    var dsDet = GetNode<DSInquiryDet>(det.DSN);
                    if (dsDet == null) {
                        dsDet = CreateNode<DSInquiryDet>(det.DSN);
                        AddChild(dsDet);
                    }
                    dsDet.LoadFromDataObject(det);
                    dsDet.IsStored = true;
                }

                // Characteristics are not read from storage here. The list is emptied and rebuilt
                // from the current user's defaults, so any in-memory additions are discarded.
                _inquiryCharacteristicList.Clear();
                addDefaultInquiryCharacteristics();

            } finally {
                EndUpdate();
            }
        }
        /// <summary>
        /// Performs the same merge as RefreshData, but inside a DAO transaction and without an
        /// update bracket. Any exception rolls the transaction back and is rethrown.
        /// </summary>
        protected internal override void RefreshDetails() {
            var detDao = DataSet.DaoFactory.GetInquiryDetDao();
            var ichDao = DataSet.DaoFactory.GetInquiryCharacteristicDao();
            var ta = DataSet.DaoFactory.BeginTransaction();
            try {
                var details = detDao.GetAllDetailsById(NodeID, Guid.Empty);
                foreach (var det in details) {
                    var dsDet = GetNode<DSInquiryDet>(det.DSN);
                    if (dsDet == null) {
                        dsDet = CreateNode<DSInquiryDet>(det.DSN);
                        AddChild(dsDet);
                    }
                    dsDet.LoadFromDataObject(det);
                    dsDet.IsStored = true;
                }

                _inquiryCharacteristicList.Clear();
                addDefaultInquiryCharacteristics();
                DataSet.DaoFactory.CommitTransaction(ta);
            } catch (Exception) {
                DataSet.DaoFactory.RollbackTransaction(ta);
                throw;
            }
        }

        /// <summary>
        /// When this node's id changes, each child detail is given a brand-new Guid. The loop walks
        /// siblings from FirstChild and casts each one, so every child must be a DSInquiryDet.
        /// </summary>
        protected override void OnSetNodeId(Guid oldId, Guid newId) {
            base.OnSetNodeId(oldId, newId);
            var det = (DSInquiryDet)FirstChild();
            while (det != null) {
                det.SetNodeID(Guid.NewGuid());
                det = (DSInquiryDet)det.NextSibling();
            }
        }

        /// <summary>
        /// Looks up the current user by Settings.CurrentUserDsn and appends one characteristic per
        /// standard characteristic of that user. It only appends, so callers either clear the list
        /// first or check that it is empty.
        /// </summary>
        private void addDefaultInquiryCharacteristics() {
            var dsUser = DataSet.Users.GetDataNode(Root().Settings.CurrentUserDsn);
            DSInquiryCharacteristic dsInqCharacteristic;
            foreach (var dsUserCharacteristic in dsUser.StandardCharacteristics) {
                dsInqCharacteristic = new DSInquiryCharacteristic(this, dsUserCharacteristic.Characteristic);
                _inquiryCharacteristicList.Add(dsInqCharacteristic);
            }
        }

        /// <summary>
        /// Forgets the queued detail deletions without deleting anything.
        /// </summary>
        protected internal override void ResetDeletedChildsStates() {
            _deletedDetsDsns.Clear();
        }
        #endregion

        #region Public Interface

        public Guid InquiryDSN { get { return NodeID; } }

        public DateTime Modified {
            get {
                return GetValue(() => Modified);
            }
            internal set {
                SetValue(() => Modified, value);
            }
        }
        public Guid Modifier {
            get {
                return GetValue(() => Modifier);
            }
            internal set {
                SetValue(() => Modifier, value);
            }
        }
        public Guid PropertyAssistDSN {
            get {
                return GetValue(() => PropertyAssistDSN);
            }
            internal set {
                SetValue(() => PropertyAssistDSN, value);
            }
        }
        public String Identifier {
            get {
                return GetValue(() => Identifier);
            }
            internal set {
                SetValue(() => Identifier, value);
            }
        }
        public String IdentifierWithoutBlank {
            get {
                // Removes space characters only; other whitespace stays. Identifier must not be
                // null, or Replace cannot be called.
                return Identifier.Replace(" ", "");
            }
        }
        public TradeType TradeType {
            get {
                return GetValue(() => TradeType);
            }
            internal set {
                SetValue(() => TradeType, value);
            }
        }
        public Int32 Department {
            get {
                return GetValue(() => Department);
            }
            // The private setter means only LoadFromDataObject in this class assigns Department.
            private set {
                SetValue(() => Department, value);
            }
        }
        public Guid AddressDSN {
            get {
                return GetValue(() => AddressDSN);
            }
            internal set {
                SetValue(() => AddressDSN, value);
            }
        }
        public Boolean Active {
            get {
                return GetValue(() => Active);
            }
            internal set {
                SetValue(() => Active, value);
            }
        }
        public Int32 Priority {
            get {
                return GetValue(() => Priority);
            }
            internal set {
                SetValue(() => Priority, value);
            }
        }
        public String Notice {
            get {
                return GetValue(() => Notice);
            }
            internal set {
                SetValue(() => Notice, value);
            }
        }

        public String ManualSelection {
            get {
                return GetValue(() => ManualSelection);
            }
            internal set {
                SetValue(() => ManualSelection, value);
            }
        }
        public String ProspectHeadline {
            get {
                return GetValue(() => ProspectHeadline);
            }
            internal set {
                SetValue(() => ProspectHeadline, value);
            }
        }
        public Boolean Transfer {
            get {
                return GetValue(() => Transfer);
            }
            // Like Department, Transfer is assigned only inside this class.
            private set {
                SetValue(() => Transfer, value);
            }
        }
        public DateTime CreationDate {
            get {
                return GetValue(() => CreationDate);
            }
            internal set {
                SetValue(() => CreationDate, value);
            }
        }
        public String ACL {
            get {
                return GetValue(() => ACL);
            }
            internal set {
                SetValue(() => ACL, value);
            }
        }
        public Guid OwnerDSN {
            get {
                return GetValue(() => OwnerDSN);
            }
            // Unlike the other stored fields, OwnerDSN has a public setter, so any caller can
            // change the owner used by IsAuthorized.
            set {
                SetValue(() => OwnerDSN, value);
            }
        }



        public DSInquiryDet GetInquiryDet(Guid fieldTypeDsn, Guid fieldTypeOpDsn, Boolean autoCreate = false) {
            // An unknown field type throws. A non-empty option DSN must also resolve under that
            // field type, or it throws too.
            var ft = DataSet.FieldTypes.GetDataNode(fieldTypeDsn);
            if (ft == null) {
                throw new InvalidOperationException(String.Format("DSInquiry.GetInquiryDet unknown fieldTypeDsn {0}", fieldTypeDsn));
            }
            DSFieldTypeOption fieldTypeOp =null;
            if (fieldTypeOpDsn != Guid.Empty) {
                fieldTypeOp = ft.GetSubDataNode(fieldTypeOpDsn);
                if (fieldTypeOp == null) {
                    throw new InvalidOperationException(String.Format("DSInquiry.GetInquiryDet unknown fieldTypeOptionDsn {0}", fieldTypeOpDsn));
                }
            }
            // With an empty option DSN, the first child of the field type matches whatever its
            // option is. With an option given, both ids must match. For example, calling
            // GetInquiryDet(ft) when children exist for (ft, A) and (ft, B) returns the first of
            // those two.
            var result = Childs().FirstOrDefault(a => a.FieldTypeDSN == fieldTypeDsn && (fieldTypeOp == null || a.FieldTypeOptionDSN == fieldTypeOpDsn));
            if (result == null) {
                // Without autoCreate, a missing detail yields null. With it, a new child carrying
                // the two ids is attached and returned.
                if (autoCreate) {
                    result = new DSInquiryDet();
                    result.FieldTypeDSN = fieldTypeDsn;
                    result.FieldTypeOptionDSN = fieldTypeOpDsn;
                    AddChild(result);
                }
            }
            return result;
        }
        public DSInquiryDet GetInquiryDet(Guid fieldTypeDsn, Boolean autoCreate = false) {
            return GetInquiryDet(fieldTypeDsn, Guid.Empty, autoCreate);
        }

        public DSInquiryDet[] Childs() {
            // Children are read from the DataManager by this node's id, so the array is a snapshot
            // taken at the time of the call.
            return DataManager.GetChilds<DSInquiryDet>(NodeID);
        }
        public DSInquiryDet FirstChild() {
            return (DSInquiryDet)base.FirstChild();
        }
        public DSInquiryDet LastChild() {
            return (DSInquiryDet)base.LastChild();
        }

        /// <see cref="DSNode.Save"/>
        public override void Save() {
            // The node is saved first. Every characteristic is then told the current NodeID before
            // it is saved, so characteristics always point at the id the inquiry has after
            // base.Save.
            base.Save();
            foreach (var ic in _inquiryCharacteristicList) {
                ic.UpdateInquiryDSN(NodeID);
            }
            if (_inquiryCharacteristicList.Count == 0) {
                addDefaultInquiryCharacteristics();
            }

            foreach (var ic in _inquiryCharacteristicList) {
                ic.Save();
            }
            // Saving each existing detail also takes its DSN out of the deletion queue, so a row
            // that is still a child is never deleted in the same Save.
            foreach (var det in Childs()) {
                det.Save();
                if (_deletedDetsDsns.IndexOf(det.NodeID) > -1) {
                    _deletedDetsDsns.Remove(det.NodeID);
                }                
            }
            this.GetDaoInstance(DataSet.DaoFactory);
            {
                var daoDet = this.DataSet.DaoFactory.GetInquiryDetDao();
                {
                    var deletedDets = new List<DataObjects.CRM.InquiryDet>();
                    {
                        // The remaining queued DSNs become InquiryDet objects that carry only
                        // their DSN. They are passed to Delete in one batch, and the queue is
                        // drained completely, even when nothing was queued.
                        while (_deletedDetsDsns.Count > 0) {
                            var obj = new DataObjects.CRM.InquiryDet();
                            obj.DSN = _deletedDetsDsns[0];
                            deletedDets.Add(obj);
                            _deletedDetsDsns.RemoveAt(0);
                        }
                        daoDet.Delete(deletedDets);
                    }
                }
            }
        }
        /// <summary>
        /// Syncs the details of one field type with the given option set. The field type is taken
        /// from the first option's parent, so all options are expected to share it.
        /// </summary>
        public void UpdateEstateTypes(DSFieldTypeOption[] fldOp) {
            DSFieldType ftItem = null;
            if ((fldOp??new DSFieldTypeOption[0]).Length > 0) {
                ftItem = fldOp[0].Parent();
            }
            // Every existing detail of that field type is a deletion candidate. When fldOp is null
            // or empty, ftItem stays null, the filter matches nothing and the loop is skipped, so
            // only the captions are recomputed.
            var deletedDets = new List<DSInquiryDet>(Childs().Where(a => ftItem != null && ftItem.NodeID == a.FieldTypeDSN));
            foreach (var ftoItem in fldOp ?? new DSFieldTypeOption[0]) {
                // A detail that matches an option is kept and rewritten; an option with no
                // matching detail gets a new child. In both cases the option's Value fills Input,
                // FromInput and ToInput, both numbers are reset to 0, and Quantifier is Loading +
                // 1 (a Loading of 2 gives 3).
                var det = Childs().FirstOrDefault(a => ftItem.NodeID == a.FieldTypeDSN && ftoItem.NodeID == a.FieldTypeOptionDSN);
                deletedDets.Remove(det);
                if (det != null) {
                    det.FieldTypeDSN = ftItem.FieldTypeDSN;
                    det.FieldTypeOptionDSN = ftoItem.NodeID;
                    det.Input = ftoItem.Value;
                    det.FromInput = ftoItem.Value;
                    det.ToInput = ftoItem.Value;
                    det.FromNumber =0;
                    det.ToNumber = 0;
                    det.IsMustField = ftItem.Must;
                    det.Quantifier = ftItem.Loading + 1;
                } else {
                    det = new DSInquiryDet();
                    // The new detail is attached before its fields are set.
                    AddChild(det);
                    det.FieldTypeDSN = ftItem.FieldTypeDSN;
                    det.FieldTypeOptionDSN = ftoItem.NodeID;
                    det.Input = ftoItem.Value;
                    det.FromInput = ftoItem.Value;
                    det.ToInput = ftoItem.Value;
                    det.FromNumber = 0;
                    det.ToNumber = 0;
                    det.IsMustField = ftItem.Must;
                    det.Quantifier = ftItem.Loading + 1;
                }
            }
            // Details whose option is no longer selected are flagged for database deletion before
            // Delete is called on them.
            while (deletedDets.Count > 0) {
                deletedDets[0].MarkForDBDelete = true;
                deletedDets[0].Delete();
                deletedDets.RemoveAt(0);
            }
            updateEstateTypeInfos();
        }

        public String EstateTypesInfoCaption {
            get {
                return GetValue(() => EstateTypesInfoCaption);
            }
            private set {
                SetValue(() => EstateTypesInfoCaption, value);
            }
        }
        public String EstateTypesToolTip {
            get {
                return GetValue(() => EstateTypesToolTip);
            }
            private set {
                SetValue(() => EstateTypesToolTip, value);
            }
        }

        public String EstateTypesToolTipHeader {
            get {
                return GetValue(() => EstateTypesToolTipHeader);
            }
            private set {
                SetValue(() => EstateTypesToolTipHeader, value);
            }

        }

        /// <summary>
        /// A null characteristic throws. There is no duplicate check, so the same characteristic
        /// can be added twice. The new entry is written on the next Save.
        /// </summary>
        public void AddCharacteristic(DSCharacteristic characteristic) {
            if (characteristic == null) {
                throw new ArgumentNullException("characteristic");
            }

            var characteristicObj = new DSInquiryCharacteristic(this, characteristic);
            _inquiryCharacteristicList.Add(characteristicObj);
        }       

        public DSInquiryCharacteristic[] InquiryCharacteristicts {
            get {
                // Returns a copy, so changing the array does not change the inquiry's list.
                return _inquiryCharacteristicList.ToArray();
            }
        }

        #endregion

    }
}
