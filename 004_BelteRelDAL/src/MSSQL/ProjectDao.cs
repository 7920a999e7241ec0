/*
 * Reads projects from the projekte table into Project objects by overriding GenericDao's hooks for
 * the table name, the single-project and all-projects queries, and the row mapping. Only three
 * columns are mapped: the DSN, the Kennung identifier and the Bezeichnung title.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;

using BelteRel.DataObjects.CRM;
using BelteRel.DAL.Dao;
using BelteRel.DAL.MSSQL.Generics;
using BelteRel.DAL.MSSQL.ObvaLix;

namespace BelteRel.DAL.MSSQL
{
    internal class ProjectDao : GenericDao<Project>, IProjectDao
    {
        internal ProjectDao(TransactionManager transactionManager)
            : base(transactionManager)
        {
        }
        internal override string GetTableName()
        {
            return "projekte";
        }


        internal override DbCommand GetCommandForGetById(Guid dsn)
        {
            SqlCommand command = new SqlCommand("SELECT * FROM projekte WHERE dsn=@DSN Order By Kennung, dsn");
            command.Parameters.Add("DSN", System.Data.SqlDbType.UniqueIdentifier);
            command.Parameters["DSN"].Value = dsn;
            return command;
        }

        internal override DbCommand GetCommandForGetAll()
        {

            // Ordering by Kennung then dsn keeps projects with the same identifier in a fixed
            // order.
            SqlCommand command = new SqlCommand("SELECT * FROM projekte Order By Kennung, dsn");
            return command;
        }

        /// <summary>
        /// Map a row to a data object
        /// </summary>
        internal override Project MapToDataObject(System.Data.DataRow row, Project dataObject)
        {
            dataObject.DSN = DataMapper.MapToGuid(row["Dsn"]);
            dataObject.Id = DataMapper.MapToString(row["Kennung"]);
            dataObject.Title = DataMapper.MapToString(row["Bezeichnung"]);
            return dataObject;
        }

        internal override void MapToDatabase(Project dataObject, System.Data.DataRow row)
        {
            throw new NotImplementedException("Project speichern nicht implementiert");
        }
    }
}
