/*
 * Extends the generic contract with two detail queries that each take a record Guid and the
 * current user's Guid.
 */
using System;
using System.Collections.Generic;
using BelteRel.DataObjects;

namespace BelteRel.DAL.Dao.Generic
{
    public interface IGenericDetDao<T> : IGenericDao<T> where T : IPrimaryKey
    {
        List<T> GetAllDetailsById(Guid dsn, Guid currentUserDsn);

        List<T> GetAllBrochureDetailsById(Guid dsn, Guid currentUserDsn);
    }
}
