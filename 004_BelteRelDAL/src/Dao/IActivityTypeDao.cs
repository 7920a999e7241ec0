/*
 * Extends the generic ActivityType DAO with a single lookup by name.
 */
using BelteRel.DAL.Dao.Generic;
using BelteRel.DataObjects.CRM;

namespace BelteRel.DAL.Dao
{
    public interface IActivityTypeDao : IGenericDao<ActivityType>
    {
        ActivityType GetByName(string name);
    }
}
