/*
 * Reads and writes OBJDET rows as EstateDet objects on top of the generic detail DAO it derives
 * from. MapToDataObject and MapToDatabase translate columns to properties and back through
 * DataMapper, so database nulls become empty keys, empty strings and zeros. The two field-type
 * lookups send a parameterised query through DataManager.FillDataTable on the inherited
 * transaction manager, map each row, and attach the referenced FieldTypeOption with one more query
 * on the same manager. GetLinkDetByEstate joins Fldart to list linked fields, and Save brackets
 * the base save in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BelteRel.DataObjects.CRM;
using BelteRel.DAL.Dao;
using BelteRel.DAL.MSSQL.Generics;
using System.Data;
using BelteRel.DAL.MSSQL.ObvaLix;
using System.Data.Common;

namespace BelteRel.DAL.MSSQL
{
    #region EstateDet

    /// <summary>
    /// With no access modifier the class is internal, and so is its constructor, so instances can
    /// only be created inside this assembly.
    /// </summary>
    class EstateDetDao : GenericDetDao<EstateDet>, IEstateDetDao
    {
        #region Constructor

        #region EstateDetDao()

        /// <summary>
        /// The manager is handed to the base class; the _transactionManager field the detail
        /// methods pass to DataManager is inherited from there.
        /// </summary>
        internal EstateDetDao(TransactionManager transactionManager)
            : base(transactionManager)
        {
        }

        #endregion

        #endregion

        #region Methods

        #region Generic

        #region GetTableName()

        internal override string GetTableName()
        {
            // Must name the same table that the hand-written queries in this class select from.
            return "OBJDET";
        }

        #endregion

        #region GetCommandForGetById()

        internal override DbCommand GetCommandForGetById(Guid dsn)
        {
            System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand("SELECT * FROM OBJDET WHERE dsn=@DSN");
            command.Parameters.Add("DSN", SqlDbType.UniqueIdentifier);
            command.Parameters["DSN"].Value = dsn;
            return command;
        }

        internal override DbCommand GetCommandForGetAll()
        {
            // Sorting by dsn keeps the row order the same from one call to the next.
            return new System.Data.SqlClient.SqlCommand("SELECT * FROM OBJDET Order By dsn");
        }

        #endregion

        #region MapToDataObject

        /// <summary>
        /// Fills and returns the object passed in rather than a new one. Muß counts as true for a
        /// true boolean, the text true or "1". Gewichtung, von_num and bis_num are unboxed
        /// directly, so they must hold an int and doubles, or the cast throws InvalidCastException.
        /// </summary>
        internal override EstateDet MapToDataObject(System.Data.DataRow row, EstateDet dataObject)
        {
            
            dataObject.DSN =DataMapper.MapToGuid(row["DSN"]);
            dataObject.EstateDsn = DataMapper.MapToGuid(row["Obj_Dsn"]);
            dataObject.FieldTypeDsn = DataMapper.MapToGuid(row["Fldart_Dsn"]);
            dataObject.FieldTypeOptionDsn = DataMapper.MapToGuid(row["Fldartop_DSN"]);
            dataObject.FromInput = DataMapper.MapToString(row["von_str"]);
            dataObject.ToInput = DataMapper.MapToString(row["bis_str"]);
            dataObject.Input = DataMapper.MapToString(row["eingabe"]);
            dataObject.FromNumber = DataMapper.MapToDouble(row["von_num"]);
            dataObject.ToNumber = DataMapper.MapToDouble(row["bis_num"]);
            dataObject.Input = DataMapper.MapToString(row["Eingabe"]);
            dataObject.LinkDsn = DataMapper.MapToGuid(row["LINK_DSN"]);
            dataObject.IsMustField = DataMapper.MapToBool(row["Muß"]);
            dataObject.Quantifier = DataMapper.MapToInt(row["Gewichtung"]);
            return dataObject;
        }

        #endregion

        #region MapToDatabase

        internal override void MapToDatabase(EstateDet dataObject, DataRow row)
        {

           // When the row's stored key differs from the object's, the object's key is written; an
           // object without a key first gets a new Guid, which stays on the object, so the caller
           // sees the key that was saved.
           Guid dsn = DataMapper.MapToGuid(row["Dsn"]);
            //IS set structure new
            if (!dsn.Equals(dataObject.DSN))
            {
                if (dataObject.DSN == Guid.Empty)
                {
                    dataObject.DSN = Guid.NewGuid();
                }
                row["Dsn"] = DataMapper.Map(dataObject.DSN);
            }
            row["Obj_Dsn"] = DataMapper.Map(dataObject.EstateDsn);
            row["Fldart_Dsn"] = DataMapper.Map(dataObject.FieldTypeDsn);
            row["Fldartop_DSN"] = DataMapper.Map(dataObject.FieldTypeOptionDsn);
            // Text is cut to 254 characters and empty text is stored as NULL; a 300-character
            // Input keeps only its first 254.
            row["Eingabe"] = DataMapper.Map(dataObject.Input,254);
            row["von_str"] = DataMapper.Map(dataObject.FromInput,254);
            row["bis_str"] = DataMapper.Map(dataObject.ToInput,254);
            // Numbers are written unchanged, so 0 is stored as 0, while Guid.Empty keys become
            // NULL.
            row["von_num"] = DataMapper.Map(dataObject.FromNumber);
            row["bis_num"] = DataMapper.Map(dataObject.ToNumber);
            row["LINK_DSN"] = DataMapper.Map(dataObject.LinkDsn);
        }

        #endregion

        #region Detail Methods

        #region GetDetByFieldTypeDsn()

        /// <summary>
        /// Returns the details of one estate with one field type, ordered by dsn, or an empty list
        /// when none match. Each row with an option key costs one more query through a new
        /// FieldTypeOptionDao, so ten such rows mean eleven round trips; rows without a key get no
        /// FieldTypeOption assigned.
        /// </summary>
        public List<EstateDet> GetDetByFieldTypeDsn(Guid estateDsn, Guid fieldTypeDsn)
        {
            List<EstateDet> resultList = new List<EstateDet>();
            System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand("SELECT * FROM OBJDET WHERE OBJ_DSN=@objDsn AND Fldart_Dsn=@feldartDsn Order By dsn");
            command.Parameters.Add("objDsn", SqlDbType.UniqueIdentifier);
            command.Parameters["objDsn"].Value = estateDsn;
            command.Parameters.Add("feldartDsn", SqlDbType.UniqueIdentifier);
            command.Parameters["feldartDsn"].Value = fieldTypeDsn;
            DataTable table = DataManager.FillDataTable(command, _transactionManager);
            foreach (DataRow row in table.Rows)
            {
                if (table.Rows.Count > 0)
                {
                    EstateDet estateDet = new EstateDet();
                    estateDet = this.MapToDataObject(row, estateDet);
                    if (estateDet.FieldTypeOptionDsn != Guid.Empty)
                    {
                        FieldTypeOptionDao typeOptionsDao = new FieldTypeOptionDao(_transactionManager);
                        FieldTypeOption typeOption = typeOptionsDao.GetById(estateDet.FieldTypeOptionDsn);
                        estateDet.FieldTypeOption = typeOption;
                    }

                    resultList.Add(estateDet);
                }
            }

            return resultList;
        }

        /// <summary>
        /// Same mapping and option loading as GetDetByFieldTypeDsn, but it filters on Link_DSN
        /// instead of the estate key, so details of any estate that point at the link are returned.
        /// </summary>
        public List<EstateDet> GetDetByFieldTypeDsnAndLinkDSN(Guid fieldTypeDsn, Guid LinkDsn)
        {
            List<EstateDet> resultList = new List<EstateDet>();
            System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand("SELECT * FROM OBJDET WHERE Link_DSN=@LinkDsn AND Fldart_Dsn=@feldartDsn Order By dsn");
            command.Parameters.Add("LinkDsn", SqlDbType.UniqueIdentifier);
            command.Parameters["LinkDsn"].Value = LinkDsn;
            command.Parameters.Add("feldartDsn", SqlDbType.UniqueIdentifier);
            command.Parameters["feldartDsn"].Value = fieldTypeDsn;
            DataTable table = DataManager.FillDataTable(command, _transactionManager);
            foreach (DataRow row in table.Rows)
            {
                if (table.Rows.Count > 0)
                {
                    EstateDet estateDet = new EstateDet();
                    estateDet = this.MapToDataObject(row, estateDet);
                    if (estateDet.FieldTypeOptionDsn != Guid.Empty)
                    {
                        FieldTypeOptionDao typeOptionsDao = new FieldTypeOptionDao(_transactionManager);
                        FieldTypeOption typeOption = typeOptionsDao.GetById(estateDet.FieldTypeOptionDsn);
                        estateDet.FieldTypeOption = typeOption;
                    }

                    resultList.Add(estateDet);
                }
            }

            return resultList;
        }

        /// <summary>
        /// Lists each detail of one estate that has a link, with its field's short name, type and
        /// active flag from Fldart, ordered by short name and then link. The inner join leaves out
        /// details whose field type has no Fldart row.
        /// </summary>
        public List<LinkDet> GetLinkDetByEstate(Guid estateDsn)
        {
            List<LinkDet> resultList = new List<LinkDet>();
            StringBuilder query = new StringBuilder();
            query.Append("SELECT FldArt.Kürzel, FldArt.Typ, FldArt.Aktiv, ObjDet.Link_DSN FROM ObjDet ");
            query.Append("INNER JOIN Fldart ON ObjDet.FldArt_Dsn = FldArt.Dsn ");
            query.Append("");
            query.Append("WHERE ObjDet.Link_DSN is NOT NULL ");
            query.Append("AND ObjDet.Obj_Dsn=@ObjDsn ");
            query.Append("Order By FldArt.Kürzel, ObjDet.Link_DSN ");
            System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand(query.ToString());
            command.Parameters.Add("ObjDsn", SqlDbType.UniqueIdentifier);
            command.Parameters["ObjDsn"].Value = estateDsn;
            DataTable table = DataManager.FillDataTable(command, _transactionManager);
            foreach (DataRow row in table.Rows)
            {

                LinkDet linkDet = new LinkDet();
                linkDet.Link_DSN = DataMapper.MapToGuid(row["Link_DSN"]);
                linkDet.FieldName = DataMapper.MapToString(row["Kürzel"]);
                linkDet.Active = DataMapper.MapToBool(row["Aktiv"]);
                // Enum.ToObject does not check the number, so a TYP value with no named member
                // still comes back as that number cast to FieldTypeType. DataRow column lookup
                // ignores case, which lets "TYP" find the Typ column.
                linkDet.FieldType = (BelteRel.DataObjects.Enum.FieldTypeType)Enum.ToObject(typeof(BelteRel.DataObjects.Enum.FieldTypeType), DataMapper.MapToInt(row["TYP"]));
                resultList.Add(linkDet);
            }

            return resultList;
        }

        #endregion

        #region Save()

        public override List<EstateDet> Save(List<EstateDet> dets)
        {
            List<EstateDet> ret;

            // The integer from BeginTransaction identifies this transaction and is the value
            // handed back to CommitTransaction or RollbackTransaction.
            int transaction = _transactionManager.BeginTransaction();
            try
            {
                ret = base.Save(dets);
                _transactionManager.CommitTransaction(transaction);
            }
            catch (Exception)
            {
                // Any failure rolls back, and the bare throw rethrows the original exception with
                // its stack trace.
                _transactionManager.RollbackTransaction(transaction);
                throw;
            }
            return ret;
        }

        #endregion

        #region Delete()

        /// <summary>
        /// Unlike Save, this opens no transaction of its own; exceptions from the base delete pass
        /// through unchanged.
        /// </summary>
        public override void Delete(List<EstateDet> dets)
        {
            try
            {
                base.Delete(dets);
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #endregion

        #endregion

        #endregion
    }
    #endregion
}
