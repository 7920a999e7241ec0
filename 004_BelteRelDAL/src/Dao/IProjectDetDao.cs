/*
 * Specializes the detail contract for ProjectDet and adds a lookup keyed by both a project Guid
 * and a field-type Guid.
 */
using BelteRel.DAL.Dao.Generic;
using BelteRel.DataObjects.CRM;

namespace BelteRel.DAL.Dao
{
   using System;
    using System.Collections.Generic;

    public interface IProjectDetDao : IGenericDetDao<ProjectDet>
    {
        List<ProjectDet> GetDetByFieldTypeDsn(Guid projectDsn, Guid fieldTypeDsn);
        /// <summary>
        /// Matches the inherited signature, so one public implementing method serves both this
        /// member and the base one.
        /// </summary>
        List<ProjectDet> GetAllDetailsById(Guid dsn, Guid currentUserDsn);
        List<ProjectDet> GetAllBrochureDetailsById(Guid dsn, Guid currentUserDsn);


    }
}
