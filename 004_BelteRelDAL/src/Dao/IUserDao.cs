/*
 * Extends the generic User contract with single-user lookups by login name and by address Guid.
 */
using BelteRel.DAL.Dao.Generic;
using BelteRel.DataObjects.CRM;
using System;

namespace BelteRel.DAL.Dao
{
    public interface IUserDao : IGenericDao<User>, IDao
    {
        User GetByLoginName(string name);
        User GetByAddressDsn(Guid addressDsn);
    }
}
