/*
 * Stores and queries links between an entity and a characteristic in one link table whose name is
 * given at construction. Each row holds its own key plus the two linked keys. Query texts are
 * built on demand from the table name and the shared Link_Dsn/Mkm_Dsn filter, then run through the
 * inherited GenericDao loading and saving. AddCharacteristic calls HasCharacteristic first and
 * saves a new row only when the pair is absent, so repeated adds leave one row, while
 * RemoveCharacteristic deletes every row for the pair.
 */
using System;
using System.Collections.Generic;
using BelteRel.DAL.MSSQL.Generics;
using BelteRel.DataObjects;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data;
using BelteRel.DAL.MSSQL.ObvaLix;

namespace BelteRel.DAL.Dao.Generic
{
    /// <summary>
    /// Implementierung eines generischen <see cref="IGenericCharacteristicDao{T}"/>.
    /// </summary>
    internal class GenericCharacteristicDao<TCEntity> : GenericDao<TCEntity>, IGenericCharacteristicDao<TCEntity>
        where TCEntity : class, IEntityCharacteristic, new()
    {
        #region Fields

        /// <summary>
        /// Shared filter for pair lookups and deletes; any command using it must bind parameters
        /// named entityId and mkmId.
        /// </summary>
        protected string IdentifyByLinkAndMkm = "Link_Dsn=@entityId AND Mkm_Dsn=@mkmId";

        private readonly string _tableName;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Rebuilt on every access from GetTableName, which inserts the table name verbatim into
        /// the SQL text; the other query properties all start from this one.
        /// </summary>
        protected string SelectAllQuery
        {
            get
            {
                return string.Format("SELECT * FROM {0}", GetTableName());
            }
        }

        protected string SelectByLinkAndMkm
        {
            get
            {
                return string.Format("{0} WHERE {1}", SelectAllQuery, IdentifyByLinkAndMkm);
            }
        }

        protected string SelectByIdQuery
        {
            get
            {
                return string.Format("{0} WHERE Dsn=@id", SelectAllQuery);
            }
        }

        protected string SelectByEntityIdQuery
        {
            get
            {
                return string.Format("{0} WHERE Link_Dsn=@entityId", SelectAllQuery);
            }
        }

        /// <summary>
        /// One statement removes every row matching the pair, so zero, one or duplicate rows are
        /// all handled the same way.
        /// </summary>
        protected string RemoveCharacteristicStatement
        {
            get
            {
                return string.Format("DELETE FROM {0} WHERE {1}", GetTableName(), IdentifyByLinkAndMkm);
            }
        }

        #endregion Properties

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericCharacteristicDao{TCEntity}"/> class.
        /// </summary>
        /// <param name="transactionManager">
        /// The transaction manager.
        /// </param>
        /// <param name="tableName">
        /// The table name.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Wenn <paramref name="tableName"/> null ist.
        /// </exception>
        internal GenericCharacteristicDao(TransactionManager transactionManager, string tableName)
            : base(transactionManager)
        {
            // null und whitespaces checken.
            tableName = tableName ?? string.Empty;
            // A null name has already become empty, so null, empty and whitespace-only names such
            // as "  " all raise ArgumentNullException; the untrimmed name is what gets stored.
            if (String.IsNullOrEmpty(tableName.Trim()))
                throw new ArgumentNullException("tableName");

            _tableName = tableName;
        }

        #endregion Constructors and Destructors

        public void AddCharacteristic(Guid entityId, Guid characteristicId)
        {
            // wird bereits zugeordnet -> alles gut stop hier
            if (HasCharacteristic(entityId, characteristicId))
            {
                // The pair already exists, so no second row is written and nothing is returned to
                // show which case happened.
                return;
            }

            // DSN is left at Guid.Empty, which makes Save generate a new key and start from an
            // empty table instead of looking up an existing row.
            var entity = new TCEntity
                {
                    CharacteristicDSN = characteristicId,
                    LinkDSN = entityId
                };

            Save(entity);
        }

        public bool HasCharacteristic(Guid entityId, Guid characteristicId)
        {
            var command = new SqlCommand(SelectByLinkAndMkm);
            command.Parameters.AddWithValue("entityId", entityId);
            command.Parameters.AddWithValue("mkmId", characteristicId);

            // Loads all matching rows and counts them rather than asking the database for a count;
            // any match, including duplicates, yields true.
            return GetByCommand(command).Count != 0;
        }

        public void RemoveCharacteristic(Guid entityId, Guid characteristicId)
        {
            var command = new SqlCommand(RemoveCharacteristicStatement);
            command.Parameters.AddWithValue("entityId", entityId);
            command.Parameters.AddWithValue("mkmId", characteristicId);

            // Needs no existence check first, because a pair that is not present simply deletes
            // nothing.
            DataManager.ExecuteNonQuery(command, _transactionManager);
        }

        public IEnumerable<TCEntity> GetByEntityId(Guid entityId)
        {
            var command = new SqlCommand(SelectByEntityIdQuery);
            // Typed as UniqueIdentifier; the returned list is empty when the entity has no linked
            // characteristics.
            command.Parameters.Add("entityId", SqlDbType.UniqueIdentifier);
            command.Parameters["entityId"].Value = entityId;
            return GetByCommand(command);
        }

        #region Overrides of GenericDao<TCEntity>

        internal override string GetTableName()
        {
            return _tableName;
        }

        internal override DbCommand GetCommandForGetById(Guid dsn)
        {
            var command = new SqlCommand(SelectByIdQuery);
            command.Parameters.AddWithValue("id", dsn);
            return command;
        }

        internal override DbCommand GetCommandForGetAll()
        {
            return new SqlCommand(SelectAllQuery);
        }

        /// <summary>
        /// Reads the key and both link columns by name; GetById and GetByCommand pass a freshly
        /// created instance here for each row.
        /// </summary>
        internal override TCEntity MapToDataObject(DataRow row, TCEntity dataObject)
        {
            dataObject.DSN = DataMapper.MapToGuid(row["DSN"]);
            dataObject.CharacteristicDSN = DataMapper.MapToGuid(row["MKM_DSN"]);
            dataObject.LinkDSN = DataMapper.MapToGuid(row["LINK_DSN"]);
            return dataObject;
        }

        /// <summary>
        /// Writes all three columns, including DSN, which Save has already filled in for new
        /// entities.
        /// </summary>
        internal override void MapToDatabase(TCEntity dataObject, DataRow row)
        {
            row["DSN"] = DataMapper.Map(dataObject.DSN);
            row["MKM_DSN"] = DataMapper.Map(dataObject.CharacteristicDSN);
            row["LINK_DSN"] = DataMapper.Map(dataObject.LinkDSN);
        }

        #endregion Overrides of GenericDao<TCEntity>
    }
}
