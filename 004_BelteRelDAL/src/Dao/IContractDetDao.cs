/*
 * Extends the detail DAO for ContractDet with queries for a contract's details of one field type,
 * and for all or brochure details of a contract for a user.
 */
using System;
using System.Collections.Generic;
using BelteRel.DAL.Dao.Generic;
using BelteRel.DataObjects.CRM;

namespace BelteRel.DAL.Dao
{
    public interface IContractDetDao : IGenericDetDao<ContractDet>
    {
        List<ContractDet> GetDetByFieldTypeDsn(Guid contractDsn, Guid fieldTypeDsn);
        List<ContractDet> GetAllDetailsById(Guid dsn, Guid currentUserDsn);
        List<ContractDet> GetAllBrochureDetailsById(Guid dsn, Guid currentUserDsn);
        
    }
}
