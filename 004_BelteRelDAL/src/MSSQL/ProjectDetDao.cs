/*
 * Reads project detail rows from PROJEKTEDET into ProjectDet objects, keyed to their project
 * through the PROJEKTE_DSN column. GenericDetDao overrides supply the table name, the by-DSN
 * select and the row mapping. GetDetByFieldTypeDsn runs its own filtered query through DataManager
 * and maps each row with the same MapToDataObject, so both paths fill ProjectDet identically.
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
    internal class ProjectDetDao : GenericDetDao<ProjectDet>, IProjectDetDao
    {
        internal ProjectDetDao(TransactionManager transactionManager)
            : base(transactionManager)
        {
        }
        
        internal override string GetTableName()
        {
            return "PROJEKTEDET";
        }


        internal override DbCommand GetCommandForGetById(Guid dsn)
        {
            // The DSN parameter is declared as UniqueIdentifier before its value is set, so the
            // Guid is sent with that explicit type.
            SqlCommand command = new SqlCommand("SELECT * FROM PROJEKTEDET WHERE dsn=@DSN");
            command.Parameters.Add("DSN", System.Data.SqlDbType.UniqueIdentifier);
            command.Parameters["DSN"].Value = dsn;
            return command;
        }

        internal override global::System.Data.Common.DbCommand GetCommandForGetAll()
        {
 	        throw new NotImplementedException();
        }

        internal override ProjectDet MapToDataObject(System.Data.DataRow row, ProjectDet dataObject)
        {
            // Ten columns are mapped. The object given is filled in place and returned, so a
            // caller can pass in an existing instance.
            dataObject.DSN = DataMapper.MapToGuid(row["DSN"]);
            dataObject.ProjectDsn = DataMapper.MapToGuid(row["PROJEKTE_Dsn"]);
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

        internal override void MapToDatabase(ProjectDet dataObject, System.Data.DataRow row)
        {
            throw new NotImplementedException();
        }

        #region IProjectDetDao Members

        public List<ProjectDet> GetDetByFieldTypeDsn(Guid projectDsn, Guid fieldTypeDsn)
        {
            List<ProjectDet> dets = new List<ProjectDet>();

            // Both conditions must hold: the detail belongs to the given project and to the given
            // field type. No match gives an empty list, and sorting by dsn keeps the order the
            // same across calls.
            SqlCommand command = new SqlCommand("SELECT * FROM PROJEKTEDET WHERE PROJEKTE_DSN=@projektDsn AND Fldart_Dsn=@feldartDsn Order By dsn");
            command.Parameters.Add("projektDsn", System.Data.SqlDbType.UniqueIdentifier);
            command.Parameters["projektDsn"].Value = projectDsn;
            command.Parameters.Add("feldartDsn", System.Data.SqlDbType.UniqueIdentifier);
            command.Parameters["feldartDsn"].Value = fieldTypeDsn;

            // DataManager receives the same _transactionManager that the constructor passed to the
            // base class.
            DataTable dt = DataManager.FillDataTable(command, _transactionManager);
            foreach (DataRow row in dt.Rows)
            {
                if (dt.Rows.Count > 0)
                {
                    // Each row gets its own new ProjectDet, so the list never shares one instance
                    // between rows.
                    ProjectDet projectDet = new ProjectDet();
                    projectDet = this.MapToDataObject(row, projectDet);
                    dets.Add(projectDet);
                }
            }
            return dets;
        }

        #endregion

        #region IGenericDetDao<ProjectDet> Members

        public override List<ProjectDet> Save(List<ProjectDet> dets)
        {
            throw new NotImplementedException();
        }

        public override void Delete(List<ProjectDet> dets)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
