/*
 * Reads field type definitions from the FLDART table and maps each row onto a FieldType. Lookups
 * go by key, by name, or by a set of window flags, and every query is run through the generic base
 * class. The class only reads: mapping back to a row, saving and deleting all throw
 * NotSupportedException.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BelteRel.DAL.Dao;
using BelteRel.DAL.MSSQL.ObvaLix;
using System.Data.Common;
using BelteRel.DAL.MSSQL.Generics;
using System.Xml;
using System.Collections.Generic;
using BelteRel.DataObjects.CRM;
using BelteRel.DataObjects;
using System.Text;
using BelteRel.DataObjects.Enum;

namespace BelteRel.DAL.MSSQL
{
	internal class FieldTypeDao : GenericDao<FieldType>, IFieldTypeDao
	{
		internal FieldTypeDao(TransactionManager transactionManager)
			: base(transactionManager)
		{

		}

		internal override string GetTableName()
		{
			return "FLDART";
		}

		internal override DbCommand GetCommandForGetById(Guid dsn)
		{
			// The lookup is on a UniqueIdentifier parameter, so at most one row comes back and the
			// ORDER BY does not change the result.
			SqlCommand cmd = new SqlCommand("SELECT * FROM FLDART WHERE dsn=@DSN Order By dsn");
			cmd.Parameters.Add("DSN", SqlDbType.UniqueIdentifier);
			cmd.Parameters["DSN"].Value = dsn;
			return cmd;
		}

		internal override DbCommand GetCommandForGetAll()
		{
			// Rows are ordered by the Kürzel column, which MapToDataObject maps to Name.
			DbCommand cmd = new SqlCommand("SELECT * FROM FLDART Order By Kürzel");
			return cmd;
		}

		internal override FieldType MapToDataObject(DataRow row, FieldType dataObject)
		{
			dataObject.DSN = DataMapper.MapToGuid(row["DSN"]);
			dataObject.Name = DataMapper.MapToString(row["Kürzel"]);
			dataObject.Active = DataMapper.MapToBool(row["AKTIV"]);
			// Enum.ToObject does not check the value, so a TYP number that has no FieldTypeType
			// member is still stored, as an undefined enum value.
			dataObject.Type = (FieldTypeType)Enum.ToObject(typeof(FieldTypeType), DataMapper.MapToInt(row["TYP"]));
			dataObject.LabelExtern = DataMapper.MapToString(row["BEZEXTERN"]);
			dataObject.Format = DataMapper.MapToString(row["FORMAT"]);
			dataObject.Interval = DataMapper.MapToBool(row["INTERVALL"]);
			dataObject.Loading = DataMapper.MapToInt(row["GEWICHTUNG"]);
			dataObject.Plausibility = DataMapper.MapToString(row["PLAUSIBILITÄT"]);
			dataObject.SelectionRelevant = DataMapper.MapToBool(row["SELEKTIONSRELEVANT"]);
			dataObject.Selection = DataMapper.MapToBool(row["SELEKTION"]);
			dataObject.Formatting = DataMapper.MapToString(row["FORMATIERUNG"]);
			dataObject.Sort = DataMapper.MapToString(row["SORTIERUNG"]);
			dataObject.Must = DataMapper.MapToBool(row["FMUSS"]);

			return dataObject;
		}

		internal override void MapToDatabase(FieldType dataObject, DataRow row)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// When no row matches, this returns a new, empty FieldType rather than null. Callers must
		/// check its fields to tell that nothing was found. If several rows share the name, the one
		/// with the lowest dsn wins.
		/// </summary>
		public FieldType GetFieldTypeByName(string fieldTypeName)
		{
			FieldType fieldType = new FieldType();
			SqlCommand cmd = new SqlCommand("SELECT * FROM FLDART WHERE Kürzel=@Name Order By dsn");
			cmd.Parameters.Add("Name", SqlDbType.VarChar);
			cmd.Parameters["Name"].Value = fieldTypeName;
			DataTable dt = DataManager.FillDataTable(cmd, _transactionManager);

			if (dt.Rows.Count > 0)
			{
				DataRow row = dt.Rows[0];
				fieldType = MapToDataObject(row, fieldType);
			}
			return fieldType;
		}

		/// <summary>
		/// Each flag that is true adds one more AND condition, so the filters narrow the result and
		/// never widen it. With all flags false the query returns every row, ordered by DSN.
		/// </summary>
		public List<FieldType> GetFilteredFieldTypes(bool blnOnlyActive, bool blnWindowEstate, bool blnWindowInquiry, bool blnWindowDetails, bool blnWindowContract, bool blnWindowPapers, bool blnWindowSelection, bool blnWindowActivity, bool blnWindowProjects)
		{
			var sb = new StringBuilder();
			var sqlCmd = new SqlCommand();

			sb.AppendLine("SELECT FLDART.* ");
			sb.AppendLine("  FROM FLDART ");

			// WHERE 1=1 is added only when at least one condition follows. Every later clause can
			// then start with AND, and no dangling WHERE is left when all flags are false.
			if (blnOnlyActive || blnWindowActivity || blnWindowContract || blnWindowDetails || blnWindowEstate || blnWindowInquiry || blnWindowPapers || blnWindowProjects || blnWindowSelection)
			{
				sb.AppendLine(" WHERE 1=1 ");
			}
			if (blnOnlyActive)
			{
				sb.AppendLine("   AND FLDART.AKTIV = 1 ");
			}
			if (blnWindowEstate)
			{
				sb.AppendLine("   AND FLDART.OBJ = 1 ");
			}
			if (blnWindowInquiry)
			{
				sb.AppendLine("   AND FLDART.ANF = 1 ");
			}
			if (blnWindowDetails)
			{
				sb.AppendLine("   AND FLDART.Details = 1 ");
			}
			if (blnWindowContract)
			{
				sb.AppendLine("   AND FLDART.Verträge = 1 ");
			}
			if (blnWindowPapers)
			{
				sb.AppendLine("   AND FLDART.AKTEN = 1 ");
			}
			// The selection window needs both columns set, so this flag adds two conditions.
			if (blnWindowSelection)
			{
				sb.AppendLine("   AND FLDART.SELEKTION = 1 ");
				sb.AppendLine("   AND FLDART.SELEKTIONSRELEVANT = 1 ");
			}
			if (blnWindowActivity)
			{
				sb.AppendLine("   AND FLDART.AKT = 1 ");
			}
			if (blnWindowProjects)
			{
				sb.AppendLine("   AND FLDART.PROJEKTE = 1 ");
			}

			sb.AppendLine(" order by FLDART.DSN ");

			sqlCmd.CommandText = sb.ToString();
			return GetByCommand(sqlCmd);
        }

		/// <summary>
		/// Saving and deleting are rejected here as well, so field types can only be read through
		/// this class.
		/// </summary>
		public override List<FieldType> Save(List<FieldType> fieldTypes)
		{
			throw new NotSupportedException();
		}

		public override void Delete(List<FieldType> fieldTypes)
		{
			throw new NotSupportedException();
		}
	}
}
