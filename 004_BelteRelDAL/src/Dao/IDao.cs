using System;
using System.Collections.Generic;
using System.Data.Common;
using BelteRel.DataObjects;

namespace BelteRel.DAL.Dao
{
    /// <summary>
    ///     The base interface responsible for handling the persistence of CoreObject and inherited classes
    /// </summary>
    public interface IDao
    {
        /// <summary>
        ///     Returns the core object identified by the given primary key
        /// </summary>
        /// <param name="dsn"></param>
        /// <returns>
        ///     Returns the core object identified by the given primary key
        /// </returns>
        IPrimaryKey GetById(Guid dsn);

        /// <summary>
        ///     Returns all core objects
        /// </summary>
        /// <returns>
        ///     Returns all core objects
        /// </returns>
        List<IPrimaryKey> GetAll();

        /// <summary>
        ///     Gets objects by the given DbCommand
        /// </summary>
        /// <param name="dbCommand"></param>
        /// <returns>
        ///     Returns the result of the query asuming, that the first column of the result is the primary key of the desired table
        /// </returns>
        List<IPrimaryKey> GetByCommand(DbCommand dbCommand);

        /// <summary>
        ///     Saves the given core object
        /// </summary>
        /// <param name="entity"></param>
        /// <returns>
        ///     Returns the given core object
        /// </returns>
        IPrimaryKey Save(IPrimaryKey entity);

        /// <summary>
        ///     Saves the list of core objects
        /// </summary>
        /// <param name="entities"></param>
        /// <returns>
        ///     Returns the given list of core objects
        /// </returns>
        List<IPrimaryKey> Save(List<IPrimaryKey> entities);

        /// <summary>
        ///     Deletes the given list of core objects
        /// </summary>
        /// <param name="entities"></param>
        void Delete(List<IPrimaryKey> entities);

        /// <summary>
        ///     Deletes the given core object
        /// </summary>
        /// <param name="entity"></param>
        void Delete(IPrimaryKey entity);
    }
}
