/*
 * Extends the generic UserGroup contract with a lookup by name and a list of the groups for one
 * user Guid.
 */
using BelteRel.DAL.Dao.Generic;
using BelteRel.DataObjects.CRM;
using System;
using System.Collections.Generic;

namespace BelteRel.DAL.Dao
{
    public interface IUserGroupDao : IGenericDao<UserGroup>, IDao
    {
        UserGroup GetByName(string name);

         List<UserGroup> GetGroupsOfUser(Guid benDsn);
    }
}
