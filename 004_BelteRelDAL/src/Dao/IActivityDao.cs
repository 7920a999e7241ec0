/*
 * Extends the generic Activity DAO with one query returning activities by link type, dsn, current
 * user and optional art_dsn.
 */
using System;
using System.Collections.Generic;
using BelteRel.DAL.Dao.Generic;
using BelteRel.DataObjects.CRM;
using BelteRel.DataObjects.Enum;

namespace BelteRel.DAL.Dao
{
    public interface IActivityDao : IGenericDao<Activity>
    {
        List<Activity> GetAllByLinkType(Guid dsn, ActivityLinkType type, Guid currentUserDsn, Guid? art_dsn);
    }
}
