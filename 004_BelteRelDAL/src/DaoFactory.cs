/*
 * Owns one TransactionManager, built from the given path and optionally a current user key, and
 * hands out data-access objects that all receive that same manager. Callers start work with
 * BeginTransaction, keep the returned number, run operations through the DAOs obtained here, and
 * finish with CommitTransaction or RollbackTransaction, passing that number back. Each getter
 * creates its DAO on the first call and returns the cached one afterward, so two calls on one
 * factory give the same object while two factories never share DAOs. The two characteristic
 * getters build the shared generic characteristic DAO with a fixed table name.
 */
using System;
using BelteRel.DAL.Dao;
using BelteRel.DAL.Dao.Generic;
using BelteRel.DAL.MSSQL;
using BelteRel.DAL.MSSQL.ObvaLix;
using BelteRel.DataObjects.CRM;

namespace BelteRel.DAL
{
    /// <summary>
    /// Hands out one data-access object per kind, created lazily on first request and kept in
    /// instance fields, so each factory caches its own instances.
    /// </summary>
    public class DaoFactory
    {
        /// <summary>
        /// All cache fields are per instance, like the transaction manager; a cached object
        /// keeps the transaction manager of the factory that created it.
        /// </summary>
        private ISqlQuery _SqlQuery;
        private IActivityDao _ActivityDao;
        private IActivityTypeDao _ActivityTypeDao;
        private IAddressDao _AddressDao;
        private ICharacteristicDao _CharacteristicDao;
        private IBusinessProcessDao _ProcessDao;
        private IUserDao _UserDao;
        private IUserGroupDao _UserGroupDao;
        private IBusinessProcessActiveDao _BusinessProcessActiveDao;
        private IBusinessProcessStepActiveDao _BusinessProcessStepActiveDao;
        private IBlobDao _BlobDao;
        private IFieldTypeDao _FieldTypeDao;
        private IFieldTypeOptionDao _FieldTypeOptionDao;
        private IActivityDetDao _ActivityDetDao;
        private IEstateDao _EstateDao;
        private IEstateDetDao _EstateDetDao;
        private IContractDetDao _ContractDetDao;
        private IDocumentDetDao _DocumentDetDao;
        private IProjectDao _ProjectDao;
        private IProjectDetDao _ProjectDetDao;
        private IBasicSettingDao _BasicSettingDao;
        private IIniDao _IniDao;
        private IInquiryDao _InquiryDao;
        private IInquiryDetDao _InquiryDetDao;
        private IPropertyAssistDao _PropertyAssistDao;
        private IPropertyAssistDetDao _PropertyAssistDetDao;
        private IContactTypeDao _ContactTypeDao;
        private IInquiryCharacteristicDao _InquiryCharacteristicDao;
        private IGenericCharacteristicDao<AddressCharacteristic> _AddressCharacteristicDao;
        private IGenericCharacteristicDao<ActivityCharacteristic> _activityCharacteristicDao;
        /// <summary>
        /// Assigned only in the constructors and readonly after that, so every cached DAO and every
        /// transaction call uses the same manager for the factory's whole life; subclasses can read
        /// it but not replace it.
        /// </summary>
        protected readonly TransactionManager _TransactionManager;

        /// <summary>
        /// Clears this factory's caches before creating its transaction manager.
        /// </summary>
        public DaoFactory(string belteRelPath)
        {
            ResetDaos();
            // The path is handed to TransactionManager unchanged; this overload supplies no
            // current user.
            _TransactionManager = new TransactionManager(belteRelPath);
        }

        public DaoFactory(string belteRelPath, Guid currentUserDsn)
        {
            ResetDaos();
            // Same as the path-only constructor, except the current user key is handed to the
            // TransactionManager as well.
            _TransactionManager = new TransactionManager(belteRelPath, currentUserDsn);

        }

        /// <summary>
        /// Must list every cache field.
        /// </summary>
        private void ResetDaos()
        {
            // Every getter below relies on null meaning not yet created, so a cache field left out
            // of this list would keep whatever value it held.
            _SqlQuery = null;
            _ActivityDao = null;
            _ActivityTypeDao = null;
            _AddressDao = null;
            _CharacteristicDao = null;
            _ProcessDao = null;
            _UserDao = null;
            _UserGroupDao = null;
            _BusinessProcessActiveDao = null;
            _BusinessProcessStepActiveDao = null;
            _BlobDao = null;
            _FieldTypeDao = null;
            _FieldTypeOptionDao = null;
            _ActivityDetDao = null;
            _EstateDao = null;
            _EstateDetDao = null;
            _ContractDetDao = null;
            _DocumentDetDao = null;
            _ProjectDao = null;
            _ProjectDetDao = null;
            _BasicSettingDao = null;
            _IniDao = null;
            _InquiryDao = null;
            _InquiryDetDao = null;
            _PropertyAssistDao = null;
            _PropertyAssistDetDao = null;
            _ContactTypeDao = null;
            _InquiryCharacteristicDao = null;
            _AddressCharacteristicDao = null;
            _activityCharacteristicDao = null;
        }

        public Int32 BeginTransaction()
        {
            // Returns the number identifying the started transaction; keep it for the matching
            // commit or rollback.
            return _TransactionManager.BeginTransaction();
        }

        public void CommitTransaction(Int32 transactionNumber)
        {
            // Forwards to this factory's manager, so the number must come from BeginTransaction on
            // this same factory; another factory has its own manager.
            _TransactionManager.CommitTransaction(transactionNumber);
        }

        public void RollbackTransaction(Int32 transactionNumber)
        {
            // Same pairing rule as commit: pass back the number returned by BeginTransaction.
            _TransactionManager.RollbackTransaction(transactionNumber);
        }

        public ISqlQuery GetSqlQuery()
        {
            // Null means not created yet; once set, the instance is reused for every later call on
            // this factory.
            if (_SqlQuery == null)
            {
                _SqlQuery = new SqlQuery(_TransactionManager);
            }

            return _SqlQuery;
        }

        public IUserDao GetUserDao()
        {
            if (_UserDao == null)
            {
                // Each DAO is built with the factory's manager, so operations through it run
                // against the same manager whose transactions this factory begins and ends.
                _UserDao = new UserDao(_TransactionManager);
            }
            return _UserDao;
        }

        public IUserGroupDao GetUserGroupDao()
        {
            if (_UserGroupDao == null)
            {
                _UserGroupDao = new UserGroupDao(_TransactionManager);
            }
            return _UserGroupDao;
        }

        public IActivityDao GetActivityDao()
        {
            if (_ActivityDao == null)
            {
                // Created once; later calls return the same object, so any state it holds stays in
                // place between callers of this factory.
                _ActivityDao = new ActivityDao(_TransactionManager);
            }
            return _ActivityDao;
        }

        public IActivityTypeDao GetActivityTypeDao()
        {
            if (_ActivityTypeDao == null)
            {
                // The null check and the creation repeat on each call until one succeeds; if the
                // constructor throws, the field stays null and the next call tries again.
                _ActivityTypeDao = new ActivityTypeDao(_TransactionManager);
            }
            return _ActivityTypeDao;
        }

        public IAddressDao GetAddressDao()
        {
            if (_AddressDao == null)
            {
                _AddressDao = new AddressDao(_TransactionManager);
            }
            return _AddressDao;
        }

        public ICharacteristicDao GetCharacteristicDao()
        {
            if (_CharacteristicDao == null)
            {
                // Plain characteristic DAO, separate from the per-table characteristic link DAOs
                // handed out at the end of this class.
                _CharacteristicDao = new CharacteristicDao(_TransactionManager);
            }
            return _CharacteristicDao;
        }

        public IBusinessProcessDao GetProcessDao()
        {
            if (_ProcessDao == null)
            {
                // The object cached in _ProcessDao is a BusinessProcessDao.
                _ProcessDao = new BusinessProcessDao(_TransactionManager);
            }
            return _ProcessDao;
        }

        public IBusinessProcessActiveDao GetBusinessProcessActiveDao()
        {
            if (_BusinessProcessActiveDao == null)
            {
                _BusinessProcessActiveDao = new BusinessProcessActiveDao(_TransactionManager);
            }
            return _BusinessProcessActiveDao;
        }

        public IBusinessProcessStepActiveDao GetBusinessProcessStepActiveDao()
        {
            if (_BusinessProcessStepActiveDao == null)
            {
                _BusinessProcessStepActiveDao = new BusinessProcessStepActiveDao(_TransactionManager);
            }
            return _BusinessProcessStepActiveDao;
        }

        public IBlobDao GetBlobDao()
        {
            if (_BlobDao == null)
            {
                _BlobDao = new BlobDao(_TransactionManager);
            }
            return _BlobDao;
        }

        public IFieldTypeDao GetFieldTypeDao()
        {
            if (_FieldTypeDao == null)
            {
                _FieldTypeDao = new FieldTypeDao(_TransactionManager);
            }
            return _FieldTypeDao;
        }

        public IFieldTypeOptionDao GetFieldTypeOptionDao()
        {
            if (_FieldTypeOptionDao == null)
            {
                _FieldTypeOptionDao = new FieldTypeOptionDao(_TransactionManager);
            }
            return _FieldTypeOptionDao;
        }

        public IActivityDetDao GetActivityDetDao()
        {
            if (_ActivityDetDao == null)
            {
                _ActivityDetDao = new ActivityDetDao(_TransactionManager);
            }
            return _ActivityDetDao;
        }

        public IDocumentDetDao GetDocumentDetDao()
        {
            if (_DocumentDetDao == null)
            {
                _DocumentDetDao = new DocumentDetDao(_TransactionManager);
            }
            return _DocumentDetDao;
        }

        public IContractDetDao GetContractDetDao()
        {
            if (_ContractDetDao == null)
            {
                _ContractDetDao = new ContractDetDao(_TransactionManager);
            }
            return _ContractDetDao;
        }

        public IEstateDao GetEstateDao()
        {
            // Same lazy caching as the if-blocks elsewhere, written with ??: the assignment runs
            // only while _EstateDao is null, and its result is returned.
            return _EstateDao ?? (_EstateDao = new EstateDao(_TransactionManager));
        }

        public IEstateDetDao GetEstateDetDao()
        {
            if (_EstateDetDao == null)
            {
                _EstateDetDao = new EstateDetDao(_TransactionManager);
            }
            return _EstateDetDao;
        }

        public IProjectDao GetProjectDao()
        {
            if (_ProjectDao == null)
            {
                _ProjectDao = new ProjectDao(_TransactionManager);
            }
            return _ProjectDao;
        }

        public IProjectDetDao GetProjectDetDao()
        {
            if (_ProjectDetDao == null)
            {
                _ProjectDetDao = new ProjectDetDao(_TransactionManager);
            }
            return _ProjectDetDao;
        }

        public IBasicSettingDao GetBasicSettingDao()
        {
            if (_BasicSettingDao == null)
            {
                _BasicSettingDao = new BasicSettingDao(_TransactionManager);
            }
            return _BasicSettingDao;
        }

        public IIniDao GetIniDao()
        {
            if (_IniDao == null)
            {
                _IniDao = new IniDao(_TransactionManager);
            }
            return _IniDao;
        }

        public IPropertyAssistDetDao GetPropertyAssistDetDao()
        {
            if (_PropertyAssistDetDao == null)
            {
                _PropertyAssistDetDao = new PropertyAssistDetDao(_TransactionManager);
            }
            return _PropertyAssistDetDao;
        }

        public IPropertyAssistDao GetPropertyAssistDao()
        {
            if (_PropertyAssistDao == null)
            {
                _PropertyAssistDao = new PropertyAssistDao(_TransactionManager);
            }
            return _PropertyAssistDao;
        }

        public IInquiryDao GetInquiryDao()
        {
            if (_InquiryDao == null)
            {
                _InquiryDao = new InquiryDao(_TransactionManager);
            }
            return _InquiryDao;
        }

        public IInquiryDetDao GetInquiryDetDao()
        {
            if (_InquiryDetDao == null)
            {
                _InquiryDetDao = new InquiryDetDao(_TransactionManager);
            }
            return _InquiryDetDao;
        }

        public IContactTypeDao GetContactTypeDao()
        {
            if (_ContactTypeDao == null)
            {
                // Each getter returns its interface type, so callers see only the interface even
                // though the concrete class is fixed here.
                _ContactTypeDao = new ContactTypeDao(_TransactionManager);
            }
            return _ContactTypeDao;
        }

        public IInquiryCharacteristicDao GetInquiryCharacteristicDao()
        {
            if (_InquiryCharacteristicDao == null)
            {
                // Inquiry characteristics get their own DAO type rather than the generic
                // characteristic DAO used for activities and addresses.
                _InquiryCharacteristicDao = new InquiryCharacteristicDao(_TransactionManager);
            }
            return _InquiryCharacteristicDao;
        }

        public IGenericCharacteristicDao<ActivityCharacteristic> GetActivityCharacteristicDao()
        {
            // Builds the generic characteristic DAO over table AktMkm; the name is fixed here, so
            // it always passes the constructor's non-blank check.
            return _activityCharacteristicDao ??
                   (_activityCharacteristicDao = new GenericCharacteristicDao<ActivityCharacteristic>(_TransactionManager, "AktMkm"));
        }

        public IGenericCharacteristicDao<AddressCharacteristic> GetAddressCharacteristicDao()
        {
            // Same as the activity variant but over table AdMkm and typed for
            // AddressCharacteristic; the ?? form caches the first instance.
            return _AddressCharacteristicDao ??
                   (_AddressCharacteristicDao = new GenericCharacteristicDao<AddressCharacteristic>(_TransactionManager, "AdMkm"));
        }
    }
}
