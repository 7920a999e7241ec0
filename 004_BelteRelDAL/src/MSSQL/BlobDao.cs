/*
 * Reads and writes rows of the BLOB table as Blob objects by supplying the overrides GenericDao
 * declares: the table name, the select-by-id command and the two mappings between a DataRow and a
 * Blob. The constructor hands the TransactionManager to the base class, and GetBlobsByLinkDsn
 * later uses it as _transactionManager. GetBlobsByLinkDsn runs its own query through
 * DataManager.FillDataTable and reuses MapToDataObject for each row, so both read paths map
 * columns the same way.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using BelteRel.DAL.Dao;
using BelteRel.DAL.MSSQL.ObvaLix;
using BelteRel.DAL.MSSQL.Generics;
using BelteRel.DataObjects.CRM;
using BelteRel.DataObjects.Enum;

namespace BelteRel.DAL.MSSQL
{
    internal class BlobDao : GenericDao<BelteRel.DataObjects.CRM.Blob>, IBlobDao
    {
        internal BlobDao(TransactionManager transactionManager) : base(transactionManager)
        {
        }

        internal override string GetTableName()
        {
            return "BLOB";
        }

        internal override DbCommand GetCommandForGetById(Guid dsn)
        {
            var command = new SqlCommand("SELECT * FROM BLOB WHERE dsn=@DSN Order By dsn");
            command.Parameters.Add("DSN", SqlDbType.UniqueIdentifier);
            command.Parameters["DSN"].Value = dsn;
            return command;
        }
        
        internal override DbCommand GetCommandForGetAll()
        {
            // Listing every blob is refused with NotSupportedException; rows are reached by id or
            // through GetBlobsByLinkDsn instead.
            throw new NotSupportedException();
        }
        
        internal override Blob MapToDataObject(DataRow row, Blob dataObject)
        {
            dataObject.DSN = DataMapper.MapToGuid(row["Dsn"]);
            dataObject.FileData = DataMapper.MapToByteArray(row["Blob"]);
            dataObject.FileDate = DataMapper.MapToDateTime(row["dtmFileDate"], DateTime.MinValue);
            dataObject.FileName = DataMapper.MapToString(row["strSourceFilename"]);
            dataObject.FileSize = DataMapper.MapToInt(row["lngSize"]);
            // Enum.ToObject does not check the number, so an lngTyp value with no AttachmentType
            // member gives an undefined enum value rather than an exception.
            dataObject.FileType = (AttachmentType)Enum.ToObject(typeof(AttachmentType), DataMapper.MapToInt(row["lngTyp"]));
            dataObject.MailAttachmant = DataMapper.MapToBool(row["mail_attachment"]);
            dataObject.LinkDsn = DataMapper.MapToGuid(row["uidLINK_DSN"]);
            dataObject.LinkTable = DataMapper.MapToString(row["strLinkTable"]);
            return dataObject;
        }
        
        /// <summary>
        /// Writes back every column MapToDataObject reads, including the byte payload; the DSN is
        /// copied from the object as it stands, and no new Guid is made here.
        /// </summary>
        internal override void MapToDatabase(Blob dataObject, DataRow row)
        {
            row["DSN"] = DataMapper.Map(dataObject.DSN);
            row["strSourceFilename"] = DataMapper.Map(dataObject.FileName, 500);
            row["lngSize"] = DataMapper.Map(dataObject.FileSize);
            row["lngTyp"] = DataMapper.Map((int)dataObject.FileType);
            row["strLinkTable"] = DataMapper.Map(dataObject.LinkTable, 20);
            row["uidLINK_DSN"] = DataMapper.Map(dataObject.LinkDsn);
            row["dtmFileDate"] = DataMapper.Map(dataObject.FileDate);
            row["Blob"] = DataMapper.Map(dataObject.FileData);
            row["mail_attachment"] = DataMapper.Map(dataObject.MailAttachmant);
        }

        public List<Blob> GetBlobsByLinkDsn(Guid linkDsn)
        {
            // Each row linked to linkDsn becomes its own new Blob, in DSN order; when nothing
            // matches the result is an empty list, never null.
            SqlCommand command = new SqlCommand("SELECT * FROM BLOB WHERE uidLINK_DSN = @LinkDsn ORDER BY DSN");
            command.Parameters.Add("LinkDsn", SqlDbType.UniqueIdentifier);
            command.Parameters["LinkDsn"].Value = linkDsn;
            List<Blob> result = new List<Blob>();
            DataTable dataTable = DataManager.FillDataTable(command, _transactionManager);
            foreach (DataRow dataRow in dataTable.Rows)
            {
                Blob dataObject = new Blob();
                dataObject = this.MapToDataObject(dataRow, dataObject);
                result.Add(dataObject);
            }
            return result;
        }

        public override Blob GetById(Guid dsn)
        {
            Blob blob = base.GetById(dsn);
            return blob;
        }
    }
}
