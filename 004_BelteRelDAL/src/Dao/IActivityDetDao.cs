/*
 * Extends the detail DAO for ActivityDet with list queries: all or brochure details of an activity
 * for a user, and one field type's details.
 */
using System;
using System.Collections.Generic;
using BelteRel.DAL.Dao.Generic;
using BelteRel.DataObjects.CRM;

namespace BelteRel.DAL.Dao
{
    public interface IActivityDetDao : IGenericDetDao<ActivityDet>
    {
        List<ActivityDet> GetAllDetailsById(Guid aktivityDsn, Guid currentUserDsn);
        List<ActivityDet> GetAllBrochureDetailsById(Guid dsn, Guid currentUserDsn);
        List<ActivityDet> GetDetByFieldTypeDsn(Guid aktivityDsn, Guid fieldTypeDsn);
    }
}
