using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Data.SqlClient;

using BelteRel.DataObjects.CRM;
using BelteRel.DAL.MSSQL.Generics;
using BelteRel.DAL.MSSQL.ObvaLix;
using BelteRel.DAL.Dao;
using BelteRel.DAL.Dao.Generic;

namespace BelteRel.DAL.MSSQL
{
    /// <summary>
    /// Read access to FLDARTOP options of field types; MapToDatabase throws, so options are not
    /// written through this class.
    /// </summary>
    internal class FieldTypeOptionDao : GenericDao<FieldTypeOption>, IFieldTypeOptionDao
    {
        #region Constructors
        internal FieldTypeOptionDao(TransactionManager transactionManager)
            : base(transactionManager)
        {
        }

        #endregion

        #region GenericDao members
        internal override string GetTableName()
        {
            return "FLDARTOP";
        }

        internal override DbCommand GetCommandForGetById(Guid dsn)
        {
            // DSN: SqlDbType.UniqueIdentifier

            // Command
            SqlCommand sqlCommand = new SqlCommand("SELECT * FROM FLDARTOP WHERE dsn=@DSN Order By dsn");
            sqlCommand.Parameters.Add("DSN", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["DSN"].Value = dsn;
            return sqlCommand;
        }

        internal override DbCommand GetCommandForGetAll()
        {
            // Command
            SqlCommand sqlCommand = new SqlCommand("SELECT * FROM FLDARTOP Order By dsn");
            return sqlCommand;
        }

        internal override FieldTypeOption MapToDataObject(DataRow row, FieldTypeOption dataObject)
        {
            dataObject.DSN = DataMapper.MapToGuid(row["DSN"]);
            dataObject.FieldTypeDSN = DataMapper.MapToGuid(row["FLDART_DSN"]);
            dataObject.Description = DataMapper.MapToString(row["BEZEICHNUNG"]);
            dataObject.Value = DataMapper.MapToString(row["WERT"]);
            dataObject.Short = DataMapper.MapToString(row["KURZ"]);
            return dataObject;
        }

        internal override void MapToDatabase(FieldTypeOption dataObject, DataRow row)
        {
            throw new NotSupportedException();
        }
        #endregion

        /// <summary>
        /// Two steps: read the FLDARTOP_FILTER condition stored for the field type in the property
        /// assistant, then load that field type's options restricted by it.
        /// </summary>
        public List<FieldTypeOption> GetByPropertyAssistDSNFieldTypeDSNFilteredByOPFilter(Guid propertyAssistDSN, Guid fieldTypeDSN)
        {
            SqlCommand sqlCommand = new SqlCommand();
            // The first query runs directly on this open connection with ExecuteScalar instead of
            // going through DataManager.
            sqlCommand.Connection = _transactionManager.GetOpenConnection();
            sqlCommand.CommandText = "Select emskdet.FLDARTOP_FILTER " +
                "FROM EMSK inner join EMSKDet on EMSK.DSN = emskdet.EMSK_DSN " +
                "INNER JOIN FLDART ON FLDART.DSN = EMSKDet.FLDART_DSN " +
                "WHERE EMSK.DSN = @PropAssDSN " +
                "AND fldart.DSN = @FieldTypeDSN " ;

            sqlCommand.Parameters.AddWithValue("PropAssDSN", propertyAssistDSN);
            sqlCommand.Parameters.AddWithValue("FieldTypeDSN", fieldTypeDSN);

            object o = sqlCommand.ExecuteScalar();
            // With no filter (null, DBNull or only blanks), " 1=1 " keeps the AND clause valid and
            // lets every option through.
            string saveString=" 1=1 ";
            if ((object)o != null && o != DBNull.Value && o.ToString().Trim() != String.Empty)
            {
                // The stored text becomes part of the WHERE clause, so it must be a boolean SQL
                // condition over the joined EMSKDET, FLDART or FLDARTOP columns.
                saveString = o.ToString();
            }

            
            // The same command is reused with the same parameter names, so the old parameters must
            // be removed before they are added again.
            sqlCommand.Parameters.Clear();
            sqlCommand.CommandText =  "Select fldartop.* " +
              "  FROM EMSKDET " +
              " INNER JOIN FLDART " +
              "    ON FLDART.DSN = EMSKDet.FLDART_DSN " +
              " INNER JOIN FLDARTOP " +
              "    ON FLDARTOP.FLDART_DSN = fldart.DSN " +
              " WHERE EMSKDET.EMSK_DSN = @PropAssDSN " +
              "   AND fldart.DSN = @FieldTypeDSN " +
              "   AND ("+ saveString + ") " +
              " ORDER BY FLDARTOP.WERT ";

            sqlCommand.Parameters.AddWithValue("PropAssDSN", propertyAssistDSN);
            sqlCommand.Parameters.AddWithValue("FieldTypeDSN", fieldTypeDSN);

            return GetByCommand(sqlCommand);

        }

        /// <summary>
        /// Options of one field type, ordered by WERT; an empty list when none exist, never null.
        /// </summary>
        public List<FieldTypeOption> GetByFieldTypeDsn(Guid fieldTypeDsn)
        {
            List<FieldTypeOption> fieldTypeOptions = new List<FieldTypeOption>();
            // Command
            SqlCommand sqlCommand = new SqlCommand("SELECT * FROM FLDARTOP WHERE FLDART_DSN=@feldartDsn Order By WERT");
            sqlCommand.Parameters.Add("feldartDsn", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["feldartDsn"].Value = fieldTypeDsn;

            DataTable dtTemp = DataManager.FillDataTable(sqlCommand, _transactionManager);

            foreach (DataRow row in dtTemp.Rows)
            {
                if (dtTemp.Rows.Count > 0)
                {
                    FieldTypeOption fieldTypeOption = new FieldTypeOption();
                    fieldTypeOption = this.MapToDataObject(row, fieldTypeOption);
                    fieldTypeOptions.Add(fieldTypeOption);
                }
            }
            return fieldTypeOptions;
        }

        /// <summary>
        /// Gibt alle FieldTypeOptions zurück, die gefiltert werden können nach aktiven, objekt-sichtbaren, Anfrage-sichtbaren, Details-sichtbaren, Verträge-sichtbaren, Papiere-sichtbaren, Selektion-sichtbaren, Aktivitäten-sichtbaren, Projekte-sichtbaren und nach Selektionsrelevanten 
        /// Derzeit werden nach den Fenstern aktiv und Selektion-relevant in der aktuellen Version gefiltert. Die anderen Parameter kommen aber bei einer angekündigten WEB-Entwicklung zum tragen, 
        /// für die sie vorausschauend bereits als Parameter vorhanden sind
        /// </summary>
        /// <param name="blnOnlyActive">Flag ob nur Aktiveredset abgefragt werden sollen</param>
        /// <param name="blnWindowEstate">Flag ob nach Sichtbarkeitauf Objektfenster gefiltert werden soll</param>
        /// <param name="blnWindowInquiry">Flag ob nach Sichtbarkeitauf Anfragefenster gefiltert werden soll</param>
        /// <param name="blnWindowDetails">Flag ob nach Sichtbarkeitauf Details-Fenster gefiltert werden soll</param>
        /// <param name="blnWindowContract">Flag ob nach Sichtbarkeitauf Verträge-Fenster gefiltert werden soll</param>
        /// <param name="blnWindowPapers">Flag ob nach Sichtbarkeitauf Papier-Fenster gefiltert werden soll</param>
        /// <param name="blnWindowSelection">Flag ob nach Sichtbarkeitauf Selektion-Fenster gefiltert werden soll</param>
        /// <param name="blnWindowActivity">Flag ob nach Sichtbarkeitauf Aktivitäten-Fenster gefiltert werden soll</param>
        /// <param name="blnWindowProjects">Flag ob nach Sichtbarkeitauf Projektfenster gefiltert werden soll</param>
        /// <returns>Liste der gefilterten Feldtype-Optionen</returns>
        public List<FieldTypeOption> GetFilteredFieldTypeOptions(Boolean blnOnlyActive
    , Boolean blnWindowEstate, Boolean blnWindowInquiry, Boolean blnWindowDetails, Boolean blnWindowContract
    , Boolean blnWindowPapers, Boolean blnWindowSelection, Boolean blnWindowActivity, Boolean blnWindowProjects)
        {
            // With every flag false, no WHERE is emitted and the options of all field types are
            // returned.
            StringBuilder strSQL = new StringBuilder();
            SqlCommand command = new SqlCommand();
            strSQL.AppendLine("SELECT FLDARTOP.* ");
            strSQL.AppendLine("  FROM FLDARTOP ");
            strSQL.AppendLine(" INNER JOIN FLDART ");
            strSQL.AppendLine("    ON FLDARTOP.FLDART_DSN = FLDART.DSN ");

            /*
             * we can not write trivial conditions but for later extension 
             * there is a WHERE 1=1 clause.
             * Sqliite uses local flags while in Ms-Sql-Server we use bit-flags
            */

            if (blnOnlyActive||blnWindowActivity||blnWindowContract||blnWindowDetails||blnWindowEstate||blnWindowInquiry||blnWindowPapers||blnWindowProjects||blnWindowSelection)
            {
                // Emitted only when at least one flag below adds an AND line; a new flag must also
                // go into this test, or its AND would follow the JOIN without a WHERE.
                strSQL.AppendLine(" WHERE 1=1 ");
            }

            if (blnOnlyActive)
            {
                strSQL.AppendLine("   AND FLDART.AKTIV = 1 ");
            }
            if (blnWindowEstate)
            {
                strSQL.AppendLine("   AND FLDART.OBJ = 1 ");
            }
            if (blnWindowInquiry)
            {
                strSQL.AppendLine("   AND FLDART.ANF = 1 ");
            }
            if (blnWindowDetails)
            {
                strSQL.AppendLine("   AND FLDART.Details = 1 ");
            }
            if (blnWindowContract)
            {
                strSQL.AppendLine("   AND FLDART.Verträge = 1 ");
            }
            if (blnWindowPapers)
            {
                strSQL.AppendLine("   AND FLDART.AKTEN = 1 ");
            }
            if (blnWindowSelection)
            {
                // The selection window requires both visibility in the selection and selection
                // relevance.
                strSQL.AppendLine("   AND FLDART.SELEKTION = 1 ");
                strSQL.AppendLine("   AND FLDART.SELEKTIONSRELEVANT = 1 ");
            }
            if (blnWindowActivity)
            {
                strSQL.AppendLine("   AND FLDART.AKT = 1 ");
            }
            if (blnWindowProjects)
            {
                strSQL.AppendLine("   AND FLDART.PROJEKTE = 1 ");
            }
            // Sorting by field type first keeps all options of one field type together.
            strSQL.AppendLine(" order by FLDART.DSN, ");
            strSQL.AppendLine("       FLDARTOP.DSN ");

            command.CommandText = strSQL.ToString();

            return GetByCommand(command);
        }
    }
}
