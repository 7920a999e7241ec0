/*
 * Links addresses to characteristics through ADMKM rows, each holding its own key, a
 * characteristic key (MKM_DSN) and an address key (LINK_DSN). The generic base class runs the
 * commands built here and uses the two mapping methods in both directions. GetByAddressDSN hands
 * its query to the base's GetByCommand to fetch every link of one address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelteRel.DataObjects.CRM;
using BelteRel.DAL.Dao;
using System.Data;
using System.Data.SqlClient;
using BelteRel.DAL.MSSQL.Generics;
using System.Data.Common;
using BelteRel.DAL.MSSQL.ObvaLix;

namespace BelteRel.DAL.MSSQL
{
    /// <summary>
    /// This is the Data Access Object class that is responsible for retrieving
    /// AddressCharacteristics from the datasource.
    /// </summary>
    internal class AddressCharacteristicDao : GenericDao<AddressCharacteristic>, IAddressCharacteristicDao
    {
        internal AddressCharacteristicDao(TransactionManager transactionManager) : base(transactionManager) { }

        internal override string GetTableName()
        {
            return "ADMKM";
        }

        internal override DbCommand GetCommandForGetById(Guid dsn)
        {
            string query = "SELECT * FROM admkm WHERE dsn=@adMKMDSN";
            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.AddWithValue("adMKMDSN", dsn);

            return cmd;
        }

        internal override DbCommand GetCommandForGetAll()
        {
            string query = "SELECT * FROM admkm ORDER BY dsn";
            return new SqlCommand(query);
        }

        internal override AddressCharacteristic MapToDataObject(DataRow row, AddressCharacteristic dataObject)
        {
            dataObject.DSN = DataMapper.MapToGuid(row["DSN"]);
            dataObject.CharacteristicDSN = DataMapper.MapToGuid(row["MKM_DSN"]);
            dataObject.LinkDSN = DataMapper.MapToGuid(row["LINK_DSN"]);

            return dataObject;
        }

        /// <summary>
        /// The DSN is copied as the object holds it, so unlike ActivityDetDao no key is generated
        /// here.
        /// </summary>
        internal override void MapToDatabase(AddressCharacteristic dataObject, DataRow row)
        {
            row["DSN"] = DataMapper.Map(dataObject.DSN);
            row["MKM_DSN"] = DataMapper.Map(dataObject.CharacteristicDSN);
            row["LINK_DSN"] = DataMapper.Map(dataObject.LinkDSN);
        }

        #region IAddressCharacteristicDao Members

        /// <summary>
        /// This is an explicit interface implementation, so it can be called only through an
        /// IAddressCharacteristicDao reference. The rows come back in no set order.
        /// </summary>
        List<AddressCharacteristic> IAddressCharacteristicDao.GetByAddressDSN(Guid addressDSN)
        {
            List<AddressCharacteristic> list = new List<AddressCharacteristic>();

            string query = "SELECT * FROM admkm WHERE link_dsn=@addsn";
            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.AddWithValue("addsn", addressDSN);

            return GetByCommand(cmd);
        }

        #endregion
    }
}
