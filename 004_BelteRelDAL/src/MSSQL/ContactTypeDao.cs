/*
 * Maps rows of the ContactType table to ContactType objects. The GenericDao overrides supply the
 * table name, the by-id and get-all commands and the row mapping. GetByAddressDsn runs its own
 * lookup through DataManager with the shared transaction manager and passes the row to the same
 * mapping.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

using BelteRel.DataObjects.CRM;
using BelteRel.DAL.MSSQL.ObvaLix;
using BelteRel.DAL.MSSQL.Generics;
using BelteRel.DAL.Dao;
using BelteRel.DAL.Dao.Generic;

using BelteRel.DataObjects.Enum;

namespace BelteRel.DAL.MSSQL
{
    internal class ContactTypeDao : GenericDao<ContactType>, IContactTypeDao
    {
        #region Constructors

        internal ContactTypeDao(TransactionManager transactionManager)
            : base(transactionManager)
        {
        }

        #endregion

        #region GenericDao members

        internal override string GetTableName()
        {
            return "ContactType";
        }

        internal override DbCommand GetCommandForGetById(Guid dsn)
        {
            // DSN: SqlDbType.UniqueIdentifier

            // Command
            SqlCommand sqlCommand = new SqlCommand("SELECT * FROM ContactType WHERE dsn=@DSN Order By dsn");
            // The parameter name has no @ prefix; SqlClient still matches it to @DSN in the
            // command text.
            sqlCommand.Parameters.Add("DSN", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["DSN"].Value = dsn;
            return sqlCommand;
        }

        internal override DbCommand GetCommandForGetAll()
        {
            // Command
            SqlCommand sqlCommand = new SqlCommand("SELECT * FROM ContactType Order By dsn");
            return sqlCommand;
        }

        internal override ContactType MapToDataObject(DataRow row, ContactType dataObject)
        {
            dataObject.DSN = DataMapper.MapToGuid(row["Dsn"]);
            // Only numbers that are members of PreferredContactType are cast. Any other stored
            // value, for example 99, falls back to Telephone, so the property never holds an
            // undefined enum value.
            if (Enum.IsDefined(typeof(PreferredContactType), DataMapper.MapToInt(row["Preferred"])))
            {
                dataObject.Preferred = (PreferredContactType)DataMapper.MapToInt(row["Preferred"]);
            }
            else
            {
                dataObject.Preferred = PreferredContactType.Telephone;
            }
            // The four allowed-channel flags come from the Telephone, EMail, Letter and Fax
            // columns and do not depend on Preferred.
            dataObject.AllowedTelephone = DataMapper.MapToBool(row["Telephone"]);
            dataObject.AllowedEMail = DataMapper.MapToBool(row["EMail"]);
            dataObject.AllowedLetter = DataMapper.MapToBool(row["Letter"]);
            dataObject.AllowedFax = DataMapper.MapToBool(row["Fax"]);
            return dataObject;
        }

        internal override void MapToDatabase(ContactType dataObject, DataRow row)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        #region IContactTypeDao members

        public ContactType GetByAddressDsn(Guid addressDsn)
        {
            ContactType dataObject = null;
            SqlCommand sqlCommand = new SqlCommand("SELECT * FROM ContactType WHERE AD_DSN=@adDsn");
            sqlCommand.Parameters.Add("adDsn", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["adDsn"].Value = addressDsn;
            DataTable dtTemp = DataManager.FillDataTable(sqlCommand, _transactionManager);
            // Only exactly one matching row is mapped. With no row, or with two or more, the
            // caller gets a fresh ContactType with default values rather than null.
            if (dtTemp.Rows.Count == 1)
            {
                dataObject = new ContactType();
                MapToDataObject(dtTemp.Rows[0], dataObject);
            }
            else
            {
                dataObject = new ContactType();
            }
            return dataObject;
        }

        #endregion
    }
}
