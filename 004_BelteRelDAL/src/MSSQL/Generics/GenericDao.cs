/*
 * Supplies the shared load, save and delete logic for table-backed entities keyed by a Guid DSN.
 * Subclasses provide only the table name, the by-id and all-rows commands, and the mapping between
 * a DataRow and an entity. Every database access goes through DataManager with the
 * TransactionManager given at construction. Save either starts from an empty table for a new
 * entity or loads the existing row, maps the entity into it and writes it back, while the read
 * methods map each fetched row into a new instance made with Activator. The explicit IDao and
 * IGenericDao members only cast and forward to the public virtual methods, so overrides also apply
 * through those interfaces.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using BelteRel.DAL.MSSQL.ObvaLix;
using BelteRel.DataObjects;
using BelteRel.DAL.Dao.Generic;
using BelteRel.DAL.Dao;
using BelteRel.DataObjects.CRM;
using System.Data.SqlTypes;

namespace BelteRel.DAL.MSSQL.Generics
{
    internal abstract class GenericDao<T> : IGenericDao<T>, IDao where T : IPrimaryKey
    {
        /// <summary>
        /// Passed to every DataManager call made here; set by the constructor.
        /// </summary>
        protected TransactionManager _transactionManager;

        internal abstract string GetTableName();
        internal virtual string GetIDName()
        {
            return "DSN";
        }
        internal abstract DbCommand GetCommandForGetById(Guid dsn);
        internal abstract DbCommand GetCommandForGetAll();
        internal abstract T MapToDataObject(DataRow row, T dataObject);
        internal abstract void MapToDatabase(T dataObject, DataRow row);
        protected GenericDao(TransactionManager transactionManager)
        {
            _transactionManager = transactionManager;
        }

        public virtual T Save(T entity)
        {
            List<T> list = new List<T>();
            list.Add(entity);
            // Goes through the list overload; list[0] is the entity after that overload has run,
            // carrying a new DSN if it had none.
            list = this.Save(list);

            return list[0];
        }

        public virtual List<T> Save(List<T> entities)
        {
            foreach (T entity in entities)
            {
                
                DataTable table = null;
                // A new entity cannot have a row yet, so it gets a fresh key and an empty table of
                // the right schema, skipping the lookup query.
                if(entity.DSN == System.Guid.Empty)
                {
                    entity.DSN = Guid.NewGuid();
                    table = DataManager.GetEmptyTable(GetTableName(), _transactionManager);
                }

                // The by-id command is built for both new and existing entities because UpdateRow
                // receives it along with the table.
                SqlCommand command = (SqlCommand)GetCommandForGetById(entity.DSN);
                if(table == null)
                {
                    table = DataManager.FillDataTable(command, _transactionManager);
                }
                
                // A loaded row is overwritten in place. If the key is not found, or the table is
                // the empty one, a new initialized row is added, so a caller-chosen DSN absent
                // from the table is inserted under that key.
                if (table.Rows.Count > 0)
                {
                    MapToDatabase(entity, table.Rows[0]);
                }
                else
                {
                    DataRow row = DataManager.NewRowAndInit(table);
                    MapToDatabase(entity, row);
                    table.Rows.Add(row);
                }

                // Entities are written one at a time, one round trip each; an exception partway
                // stops the loop and leaves the later entities unsaved.
                DataManager.UpdateRow(table, command, _transactionManager);
             }
                return entities;
        }
            /// <summary>
            /// Static in a generic class, so there is one cached value per closed type T, shared by
            /// all its instances whatever their transaction manager; it is read once and not
            /// refreshed.
            /// </summary>
            private static Int32? _dbVersion;
        public Int32 GetDbVersion()
        {
            if (_dbVersion == null)
            {
                SqlCommand command = new SqlCommand("SELECT * FROM Version");
                DataTable table = DataManager.FillDataTable(command, _transactionManager);
                // An empty Version table throws; otherwise the first column of the first row is
                // converted through its string form, so "7" becomes 7.
                if (table.Rows.Count == 0) throw new Exception("Datenbank Version kann nicht abgerufen werden.");
                DataRow row = table.Rows[0];
                _dbVersion = Convert.ToInt32(row[0].ToString());
            }
            return (int) _dbVersion;

        }
        public virtual void Delete(List<T> entities)
        {
            var sb = new StringBuilder();
            sb.Append("DELETE FROM " + GetTableName());
            sb.Append(" WHERE dsn IN (");

            // Only non-empty keys get a placeholder, numbered from 0; for three entities where the
            // second has Guid.Empty, the text ends in IN (@DSN0 ,@DSN1).
            var i = 0;
            foreach (var entity in entities)
            {
                if(entity.DSN != Guid.Empty)
                {
                    if (i > 0) sb.Append(" ,");
                    sb.Append("@DSN" + i);
                    i++;
                }
            }
            sb.Append(")");

            // Without any usable key the statement would read IN (), so nothing is executed.
            if (i == 0) return;

            var command = new SqlCommand(sb.ToString());
            // The second pass must skip exactly the same entities as the first, so each DSN
            // parameter matches its placeholder.
            i = 0;
            foreach (var entity in entities)
            {
                if(entity.DSN != Guid.Empty)
                {
                    command.Parameters.Add("DSN" + i, SqlDbType.UniqueIdentifier);
                    command.Parameters["DSN" + i].Value = entity.DSN;
                    i++;
                }
            }
            DataManager.ExecuteNonQuery(command, _transactionManager);
        }

        public virtual void Delete(T entity)
        {
            var list = new List<T>();
            list.Add(entity);
            Delete(list);
        }

        public virtual T GetById(Guid dsn)
        {
            // A fresh instance is returned even when no row matches, so an unknown key yields an
            // object with default values, never null.
            T entity = Activator.CreateInstance<T>();

            SqlCommand command = (SqlCommand)GetCommandForGetById(dsn);
            DataTable table = DataManager.FillDataTable(command, _transactionManager);
            if (table.Rows.Count > 0)
            {
                DataRow row = table.Rows[0];

                entity = MapToDataObject(row, entity);
            }

            return entity;
        }

        public virtual List<T> GetByCommand(DbCommand dbCommand)
        {
            // The command must be a SqlCommand; any other DbCommand makes the cast throw
            // InvalidCastException. An empty result gives an empty list.
            SqlCommand command = (SqlCommand)dbCommand;
            List<T> returnList = new List<T>();
            DataTable table = DataManager.FillDataTable(command, _transactionManager);

            foreach (DataRow row in table.Rows)
            {
                T obj = Activator.CreateInstance<T>();
                obj = MapToDataObject(row, obj);

                returnList.Add(obj);
            }
            return returnList;
        }

        public virtual List<T> GetAll()
        {
            SqlCommand command = (SqlCommand)GetCommandForGetAll();
            List<T> returnList = new List<T>();
            DataTable table = DataManager.FillDataTable(command, _transactionManager);

            foreach (DataRow row in table.Rows)
            {
                T item = Activator.CreateInstance<T>();
                item = MapToDataObject(row, item);

                returnList.Add(item);
            }
            return returnList;
        }

        internal string GetNameFromBENDSN(Guid DSN)
        {
            // Any exception, including a failed cast of the scalar result, turns into the text
            // Unbekannt.
            try
            {

                var sb = new StringBuilder();
                sb.Append("Select BEN.Name FROM BEN WHERE DSN = @DSN");


                var command = new SqlCommand(sb.ToString());
                command.Parameters.Add("DSN", SqlDbType.UniqueIdentifier);
                command.Parameters["DSN"].Value = DSN;

                object returnObject = DataManager.ExecuteScalar(command, _transactionManager);
                return ((string)returnObject);
            }
            catch (Exception)
            {

                return "Unbekannt";
            }
        }

        /// <summary>
        /// Chooses whether AppendACL opens its fragment with WHERE or AND.
        /// </summary>
        internal enum ConcatenateType
        {
            And,
            Where
        }

        internal string AppendACL(Guid currentUserDsn, ConcatenateType concatenateType)
        {
            var returnString = new StringBuilder();
            if (concatenateType == ConcatenateType.Where)
            {
                returnString.Append(" WHERE (");
            }
            else
            {
                returnString.Append(" AND (");
            }

            returnString.Append(" AKT.ACL IS Null");
            returnString.Append(" OR AKT.ACL LIKE '%G{1}R%'");
            returnString.Append(" OR AKT.ACL LIKE '%U{' + @CurrentUserDsn + '}%'");

            // Loads the user's groups on every call and adds one LIKE clause per group key, so a
            // user in two groups yields two extra OR terms.
            UserGroupDao dao = new UserGroupDao(_transactionManager);
            List<UserGroup> grps = dao.GetGroupsOfUser(currentUserDsn);

            foreach (UserGroup grp in grps)
            {
                returnString.Append(" OR AKT.ACL LIKE '%G{" + grp.DSN.ToString() + "}%'");
            }

            returnString.Append(" )");

            return returnString.ToString();
        }

        #region WrapperMethods IDao

        IPrimaryKey IDao.GetById(Guid dsn)
        {
            return GetById(dsn);
        }

        List<IPrimaryKey> IDao.GetAll()
        {
            // Copies into a new IPrimaryKey list, since a List<T> is not a List<IPrimaryKey>.
            List<IPrimaryKey> returnList = new List<IPrimaryKey>();
            foreach (T item in this.GetAll())
                returnList.Add(item);

            return returnList;
        }

        List<IPrimaryKey> IDao.GetByCommand(DbCommand dbCommand)
        {
            List<IPrimaryKey> returnList = new List<IPrimaryKey>();
            foreach (T item in this.GetByCommand(dbCommand))
                returnList.Add(item);

            return returnList;
        }

        IPrimaryKey IDao.Save(IPrimaryKey entity)
        {
            // Passing an entity that is not a T makes this cast, and the similar ones below, throw
            // InvalidCastException.
            return (IPrimaryKey)Save((T)entity);
        }

        List<IPrimaryKey> IDao.Save(List<IPrimaryKey> entities)
        {
            List<IPrimaryKey> returnList = new List<IPrimaryKey>();
            List<T> daoList = new List<T>();
            foreach(IPrimaryKey entity in entities)
            {
                daoList.Add((T)entity);
            }
            var savedList = Save(daoList);
            foreach(T entity in savedList)
            {
                returnList.Add((IPrimaryKey)entity);
            }

            return returnList;
        }

        void IDao.Delete(List<IPrimaryKey> entities)
        {
            List<T> daoList = new List<T>();
            foreach (IPrimaryKey entity in entities)
            {
                daoList.Add((T)entity);
            }
            Delete(daoList);
        }

        void IDao.Delete(IPrimaryKey entity)
        {
            Delete((T)entity);
        }
        #endregion

        #region Implementation of IGenericDao

        void IGenericDao<T>.Delete(T entity)
        {
            Delete(entity);
        }

        T IGenericDao<T>.GetById(Guid dsn)
        {
            return GetById(dsn);
        }

        List<T> IGenericDao<T>.GetAll()
        {
            return GetAll();
        }

        List<T> IGenericDao<T>.GetByCommand(DbCommand dbCommand)
        {
            return GetByCommand(dbCommand);
        }

        T IGenericDao<T>.Save(T entity)
        {
            return Save(entity);
        }

        List<T> IGenericDao<T>.Save(List<T> entities)
        {
            return Save(entities);
        }

        void IGenericDao<T>.Delete(List<T> entities)
        {
            Delete(entities);
        }

        #endregion
    }

}
