using System;
using System.Collections.Generic;
using BelteRel.DAL.Dao.Generic;
using BelteRel.DataObjects.CRM;

namespace BelteRel.DAL.Dao
{
    /// <summary>
    /// This is the data access object for classes derived DocumentDet
    /// </summary>
    public interface IDocumentDetDao : IGenericDao<DocumentDet>
    {
        /// <summary>
        /// Same field-type lookup as the other detail DAOs, but this one derives from IGenericDao,
        /// not IGenericDetDao.
        /// </summary>
        List<DocumentDet> GetDetByFieldTypeDsn(Guid documentDsn, Guid fieldTypeDsn);
    }
}
