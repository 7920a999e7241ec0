/*
 * Reads contract detail rows from the VerträgeDET table into ContractDet objects. The class plugs
 * into GenericDetDao by overriding its hooks: the table name, the single-row select by DSN and the
 * row-to-object mapping. GetDetByFieldTypeDsn builds its own filtered query, fills a DataTable
 * through DataManager and reuses MapToDataObject for each returned row. The generic lookups and
 * this filtered lookup therefore share one column mapping.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data;

using BelteRel.DataObjects.CRM;
using BelteRel.DAL.Dao;
using BelteRel.DAL.MSSQL.Generics;
using BelteRel.DAL.MSSQL.ObvaLix;

namespace BelteRel.DAL.MSSQL
{
    internal class ContractDetDao : GenericDetDao<ContractDet>, IContractDetDao
    {
        /// <summary>
        /// The transaction manager goes to the base class, and GetDetByFieldTypeDsn hands the same
        /// _transactionManager to DataManager, so both paths use one manager.
        /// </summary>
        internal ContractDetDao(TransactionManager transactionManager)
            : base(transactionManager)
        {
        }

        internal override string GetTableName()
        {
            return "VerträgeDET";
        }


        internal override DbCommand GetCommandForGetById(Guid dsn)
        {
            SqlCommand command = new SqlCommand("SELECT * FROM VerträgeDET WHERE dsn=@DSN");
            // The parameter is declared as UniqueIdentifier before its value is set, so the Guid
            // is sent with that explicit SQL type instead of an inferred one.
            command.Parameters.Add("DSN", System.Data.SqlDbType.UniqueIdentifier);
            command.Parameters["DSN"].Value = dsn;
            return command;
        }

        internal override global::System.Data.Common.DbCommand GetCommandForGetAll()
        {
 	        throw new NotImplementedException();
        }

        internal override ContractDet MapToDataObject(System.Data.DataRow row, ContractDet dataObject)
        {
            // Each property is filled from its column through DataMapper. The object passed in is
            // filled in place and also returned, so callers may use either reference.
            dataObject.DSN = DataMapper.MapToGuid(row["DSN"]);
            dataObject.ContractDsn = DataMapper.MapToGuid(row["Verträge_Dsn"]);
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

        internal override void MapToDatabase(ContractDet dataObject, System.Data.DataRow row)
        {
            throw new NotImplementedException();
        }

        #region IContractDetDao Members

        public List<ContractDet> GetDetByFieldTypeDsn(Guid contractDsn, Guid fieldTypeDsn)
        {
            List<ContractDet> dets = new List<ContractDet>();

            // Both conditions must hold: the detail belongs to the given contract and to the given
            // field type. Sorting by dsn keeps the order the same across calls. A contract with no
            // details for that field type yields an empty list, not null.
            SqlCommand command = new SqlCommand("SELECT * FROM VerträgeDET WHERE Verträge_DSN=@contractDsn AND Fldart_Dsn=@feldartDsn Order By dsn");
            command.Parameters.Add("contractDsn", System.Data.SqlDbType.UniqueIdentifier);
            command.Parameters["contractDsn"].Value = contractDsn;
            command.Parameters.Add("feldartDsn", System.Data.SqlDbType.UniqueIdentifier);
            command.Parameters["feldartDsn"].Value = fieldTypeDsn;

            DataTable dt = DataManager.FillDataTable(command, _transactionManager);
            foreach (DataRow row in dt.Rows)
            {
                if (dt.Rows.Count > 0)
                {
                    // Each row gets a fresh object, so the returned list holds independent
                    // instances.
                    ContractDet projectDet = new ContractDet();
                    projectDet = this.MapToDataObject(row, projectDet);
                    dets.Add(projectDet);
                }
            }
            return dets;
        }

        #endregion

        #region IGenericDetDao<ContractDet> Members

        public override List<ContractDet> Save(List<ContractDet> dets)
        {
            throw new NotImplementedException();
        }

        public override void Delete(List<ContractDet> dets)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
