/*
 * Extends the detail DAO for EstateDet with list queries: an estate's details of one field type,
 * details by field type and link DSN, all or brochure details for a user. A last query returns an
 * estate's LinkDet records instead of EstateDet.
 */
using System;
using System.Collections.Generic;
using BelteRel.DAL.Dao.Generic;
using BelteRel.DataObjects.CRM;

namespace BelteRel.DAL.Dao
{
    /// <summary>
    /// This is the data access object for classes derived from EstateDet
    /// </summary>
    public interface IEstateDetDao : IGenericDetDao<EstateDet>
    {
        
        List<EstateDet> GetDetByFieldTypeDsn(Guid estateDsn, Guid fieldTypeDsn);
        List<EstateDet> GetDetByFieldTypeDsnAndLinkDSN(Guid fieldTypeDsn, Guid LinkDSN);
        List<EstateDet> GetAllDetailsById(Guid dsn,Guid currentUserDsn);

        List<EstateDet> GetAllBrochureDetailsById(Guid dsn, Guid currentUserDsn);

        List<LinkDet> GetLinkDetByEstate(Guid estateDsn);
    }
}
