/*
 * Maps estate records of the obj table to Estate objects and back, supplying GenericDao with the
 * table name, the commands and both mapping methods. Reads are ordered by Kennung, then dsn. Both
 * mapping directions check GetDbVersion, so the Latitude and Longitude columns are only touched on
 * version 301 or later. Before copying an object to its row, MapToDatabase fills in derived values
 * on the object: a new Kennung when Id is empty, Created on the first save and Modified on every
 * save.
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

namespace BelteRel.DAL.MSSQL
{
    internal class EstateDao : GenericDao<Estate>, IEstateDao
    {
        #region Constructors
        internal EstateDao(TransactionManager transactionManager)
            : base(transactionManager)
        {
        }

        #endregion

        #region GenericDao members
        internal override string GetTableName()
        {
            return "obj";
        }

        internal override DbCommand GetCommandForGetById(Guid dsn)
        {
            // DSN: SqlDbType.UniqueIdentifier

            // Command
            SqlCommand sqlCommand = new SqlCommand("SELECT * FROM obj WHERE dsn=@DSN Order By Kennung, dsn");
            sqlCommand.Parameters.Add("DSN", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["DSN"].Value = dsn;
            return sqlCommand;
        }

        internal override DbCommand GetCommandForGetAll()
        {
            // Command
            SqlCommand sqlCommand = new SqlCommand("SELECT * FROM obj Order By Kennung, dsn");
            return sqlCommand;
        }

        internal override Estate MapToDataObject(DataRow row, Estate dataObject)
        {
            dataObject.DSN = DataMapper.MapToGuid(row["Dsn"]);
            dataObject.Id = DataMapper.MapToString(row["Kennung"]);
            dataObject.Title = DataMapper.MapToString(row["Intern"]);
            dataObject.File = DataMapper.MapToString(row["Datei"]);
            dataObject.ParentDSN = DataMapper.MapToGuid(row["OBJ_DSN"]);
            dataObject.Notice = DataMapper.MapToString(row["Notiz"]);
            dataObject.Address1DSN = DataMapper.MapToGuid(row["AD_ANBIETER_DSN"]);
            dataObject.Address2DSN = DataMapper.MapToGuid(row["AD_KOLLEGE_DSN"]);
            dataObject.OwnerDSN = DataMapper.MapToGuid(row["NEU_BEN_DSN"]);
            dataObject.ACL = DataMapper.MapToString(row["ACL"]);
            // Below version 301 these columns are neither read nor written, and the object's
            // Latitude and Longitude keep whatever they already held.
            if (GetDbVersion() >= 301)
            {
                dataObject.Latitude = DataMapper.MapToSingle(row["Latitude"]);
                dataObject.Longitude = DataMapper.MapToSingle(row["Longitude"]);
            }
            dataObject.PropertyAssistDSN = DataMapper.MapToGuid(row["EMSK_DSN"]);
            dataObject.IsActive = DataMapper.MapToBool(row["Aktiv"]);
            dataObject.Archive = DataMapper.MapToInt(row["FArchiv"]);
            dataObject.EART = DataMapper.MapToInt(row["EART"]);
            dataObject.Keyword = DataMapper.MapToString(row["Stichwort"]);
            // A NULL Touch or Angelegt reads as DateTime.MinValue, which MapToDatabase treats as
            // "not yet created".
            dataObject.Modified = DataMapper.MapToDateTime(row["Touch"] , DateTime.MinValue);
            dataObject.Created = DataMapper.MapToDateTime(row["Angelegt"], DateTime.MinValue);
            return dataObject;
        }

        internal override void MapToDatabase(Estate dataObject, DataRow row)
        {
            // One timestamp is used for both Created and Modified, so a first save gets identical
            // values.
            DateTime lastSaveTime = DateTime.Now;
            // Example: an estate with an empty Id receives the next Kennung under the prefix from
            // TableStd.GetEstateIdPrefix. This changes the passed object itself, not only the row.
            if (string.IsNullOrEmpty(dataObject.Id))
            {
                dataObject.Id = BelteRelDatabase.SeekNextKennungObj(TableStd.GetEstateIdPrefix(_transactionManager), _transactionManager);
            }
            // MinValue marks a record never saved, or one read with a NULL Angelegt, so Created is
            // set once and later saves keep it.
            if (dataObject.Created == DateTime.MinValue)
                dataObject.Created = lastSaveTime;
            dataObject.Modified = lastSaveTime;
            row["DSN"] = DataMapper.Map(dataObject.DSN);
            row["AD_ANBIETER_DSN"] = DataMapper.Map(dataObject.Address1DSN);
            row["AD_KOLLEGE_DSN"] = DataMapper.Map(dataObject.Address2DSN);
            row["EART"] = DataMapper.Map(dataObject.EART);
            row["Datei"] = DataMapper.Map(dataObject.File);
            row["Kennung"] = DataMapper.Map(dataObject.Id);
            row["Aktiv"] = DataMapper.Map(dataObject.IsActive);
            row["FArchiv"] = DataMapper.Map(dataObject.Archive);
            if (GetDbVersion() >= 301)
            {
                // The float properties are widened to double before going through DataMapper.Map.
                row["Latitude"] = DataMapper.Map((double)dataObject.Latitude);
                row["Longitude"] = DataMapper.Map((double)dataObject.Longitude);
            }
            row["Notiz"] = DataMapper.Map(dataObject.Notice);
            row["NEU_BEN_DSN"] = DataMapper.Map(dataObject.OwnerDSN);
            row["OBJ_DSN"] = DataMapper.Map(dataObject.ParentDSN);
            row["EMSK_DSN"] = DataMapper.Map(dataObject.PropertyAssistDSN);
            row["Intern"] = DataMapper.Map(dataObject.Title);
            row["ACL"] = DataMapper.Map(dataObject.ACL);
            row["Stichwort"] = DataMapper.Map(dataObject.Keyword);
            row["Touch"] = DataMapper.Map(dataObject.Modified);
            row["Angelegt"] = DataMapper.Map(dataObject.Created);
        }
        #endregion
    }
}
