/*
 * Declares the generic data-access contract for IPrimaryKey entities: fetch by Guid, fetch all,
 * fetch through a caller-built DbCommand, and save or delete one or many.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using BelteRel.DataObjects;

namespace BelteRel.DAL.Dao.Generic
{
    public interface IGenericDao<T> : IDao where T : IPrimaryKey
    {
        T GetById(Guid dsn);
        List<T> GetAll();
        List<T> GetByCommand(DbCommand dbCommand);

        T Save(T entity);
        List<T> Save(List<T> entities);

        void Delete(List<T> entities);
        void Delete(T entity);
    }
}
