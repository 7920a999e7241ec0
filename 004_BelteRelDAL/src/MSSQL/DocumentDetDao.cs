/*
 * Reads rows of the AKTENDET table and maps them to DocumentDet objects. Each row links a document
 * to a field type with text bounds, numeric bounds, an input and a link DSN. The GenericDao
 * overrides supply the table name, the by-id command and the row mapping. GetDetByFieldTypeDsn
 * runs its own filtered query through DataManager with the shared transaction manager and maps
 * each row the same way. Get-all, row writing, Save and Delete each throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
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
    internal class DocumentDetDao : GenericDao<DocumentDet>, IDocumentDetDao
    {
        #region Constructors
        internal DocumentDetDao(TransactionManager transactionManager)
            : base(transactionManager)
        {
        }

        #endregion

        #region GenericDao members
        internal override string GetTableName()
        {
            return "AKTENDET";
        }

        internal override DbCommand GetCommandForGetById(Guid dsn)
        {
            // DSN: SqlDbType.UniqueIdentifier

            // Command
            SqlCommand sqlCommand = new SqlCommand("SELECT * FROM AKTENDET WHERE dsn=@DSN");
            sqlCommand.Parameters.Add("DSN", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["DSN"].Value = dsn;
            return sqlCommand;
        }

        internal override DbCommand GetCommandForGetAll()
        {
            throw new NotSupportedException();
        }

        internal override DocumentDet MapToDataObject(DataRow row, DocumentDet dataObject)
        {
            // Each property reads one column through DataMapper. The text bounds come from von_str
            // and bis_str, the numeric bounds from von_num and bis_num, and the option from
            // Fldartop_DSN.
            dataObject.DSN = DataMapper.MapToGuid(row["DSN"]);
            dataObject.DocumentDsn = DataMapper.MapToGuid(row["AKTEN_Dsn"]);
            dataObject.FieldTypeDsn = DataMapper.MapToGuid(row["Fldart_Dsn"]);
            dataObject.FieldTypeOptionDsn = DataMapper.MapToGuid(row["Fldartop_DSN"]);
            dataObject.FromInput = DataMapper.MapToString(row["von_str"]);
            dataObject.ToInput = DataMapper.MapToString(row["bis_str"]);
            dataObject.FromNumber = DataMapper.MapToDouble(row["von_num"]);
            dataObject.ToNumber = DataMapper.MapToDouble(row["bis_num"]);
            dataObject.Input = DataMapper.MapToString(row["Eingabe"]);
            dataObject.LinkDsn = DataMapper.MapToGuid(row["LINK_DSN"]);
            return dataObject;
        }

        internal override void MapToDatabase(DocumentDet dataObject, DataRow row)
        {
            throw new NotSupportedException();
        }
        #endregion

        /// <summary>
        /// Returns all details of one document for one field type, ordered by dsn, or an empty list
        /// when none match.
        /// </summary>
        public List<DocumentDet> GetDetByFieldTypeDsn(Guid documentDsn, Guid fieldTypeDsn)
        {
            List<DocumentDet> dets = new List<DocumentDet>();
            // Command
            SqlCommand sqlCommand = new SqlCommand("SELECT * FROM AKTENDET WHERE AKTEN_DSN=@aktenDsn AND Fldart_Dsn=@feldartDsn Order By dsn");
            sqlCommand.Parameters.Add("aktenDsn", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["aktenDsn"].Value = documentDsn;
            sqlCommand.Parameters.Add("feldartDsn", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["feldartDsn"].Value = fieldTypeDsn;

            DataTable dtTemp = DataManager.FillDataTable(sqlCommand, _transactionManager);

            foreach (DataRow row in dtTemp.Rows)
            {
                if (dtTemp.Rows.Count > 0)
                {
                    DocumentDet det = new DocumentDet();
                    // MapToDataObject fills and returns the same instance, so the reassignment
                    // still refers to the object just created.
                    det = this.MapToDataObject(row, det);
                    dets.Add(det);
                }
            }
            return dets;
        }

        /// <summary>
        /// List saving of details throws NotSupportedException through this DAO.
        /// </summary>
        public override List<DocumentDet> Save(List<DocumentDet> dets)
        {
           throw new NotSupportedException();
        }

        /// <summary>
        /// List deletion of details throws NotSupportedException through this DAO.
        /// </summary>
        public override void Delete(List<DocumentDet> dets)
        {
            throw new NotSupportedException();
        }
    }
}
