/*
 * Maps rows of the EMSK table onto PropertyAssist objects, and the generic base class runs the
 * queries. This class supplies the table name, the commands for getting one row or all rows, and
 * the column mapping. Writing a PropertyAssist back to a row throws, so the class only reads.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using BelteRel.DAL.Dao;
using BelteRel.DAL.MSSQL.ObvaLix;
using BelteRel.DAL.MSSQL.Generics;
using BelteRel.DataObjects;
using BelteRel.DataObjects.CRM;

namespace BelteRel.DAL.MSSQL
{
	internal class PropertyAssistDao : GenericDao<PropertyAssist>, IPropertyAssistDao
	{
		internal PropertyAssistDao(TransactionManager transactionManager)
			: base(transactionManager)
		{

		}

		internal override string GetTableName()
		{
			return "EMSK";
		}

		internal override DbCommand GetCommandForGetById(Guid dsn)
		{
			SqlCommand cmd = new SqlCommand();
			// The table name comes from GetTableName, so the query and the name reported to the
			// base class cannot differ.
			cmd.CommandText = String.Format("select * from {0} where dsn = @pdsn", GetTableName());
			cmd.Parameters.AddWithValue("pdsn", dsn);
			return cmd;
		}

		internal override DbCommand GetCommandForGetAll()
		{
			var sqlText = String.Format("select * from {0} order by dsn", GetTableName());
			return new SqlCommand(sqlText);
		}

		/// <summary>
		/// The window flags (OBJEKT, INTERESSENT, Details, Verträge, AKTEN, AKT, PROJEKTE) are
		/// mapped one to one onto the ShowWindow properties. The filters in the field type lookup
		/// use matching column names on FLDART.
		/// </summary>
		internal override PropertyAssist MapToDataObject(DataRow row, PropertyAssist dataObject)
		{
			dataObject.DSN = DataMapper.MapToGuid(row["DSN"]);
			dataObject.Name = DataMapper.MapToString(row["NAME"]);
			dataObject.EART = DataMapper.MapToInt(row["EART"]);
			dataObject.ShowWindowEstate = DataMapper.MapToBool(row["OBJEKT"]);
			dataObject.ShowWindowInquiry = DataMapper.MapToBool(row["INTERESSENT"]);
			dataObject.ShowWindowDetails = DataMapper.MapToBool(row["Details"]);
			dataObject.ShowWindowContracts = DataMapper.MapToBool(row["Verträge"]);
			dataObject.ShowWindowDocuments = DataMapper.MapToBool(row["AKTEN"]);
			dataObject.ShowWindowActivities = DataMapper.MapToBool(row["AKT"]);
			dataObject.ShowWindowProjects = DataMapper.MapToBool(row["PROJEKTE"]);
			dataObject.Touch = DataMapper.MapToDateTime(row["TOUCH"]);
			dataObject.Created = DataMapper.MapToDateTime(row["ANGELEGT"]);
			dataObject.LngCompanyNo = DataMapper.MapToInt(row["lngFirmenNr"]);
			dataObject.Groups = DataMapper.MapToString(row["GRUPPEN"]);
			dataObject.Active = DataMapper.MapToBool(row["AKTIV"]);
			dataObject.ActiveState = DataMapper.MapToBool(row["ActiveState"]);
			dataObject.MergeTargets = DataMapper.MapToString(row["merge_targets"]);
			dataObject.Notice = DataMapper.MapToString(row["NOTIZ"]);
			dataObject.DefaultNotice = DataMapper.MapToString(row["VORBEL_NOTIZ"]);
			return dataObject;
		}

		internal override void MapToDatabase(PropertyAssist dataObject, DataRow row)
		{
			throw new Exception("The method or operation is not implemented.");
		}
	}
}
