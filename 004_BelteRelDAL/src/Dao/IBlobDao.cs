/*
 * Extends the generic Blob DAO with a query returning the blobs tied to one link DSN.
 */
using System;
using System.Collections.Generic;
using BelteRel.DAL.Dao.Generic;
using BelteRel.DataObjects.CRM;

namespace BelteRel.DAL.Dao
{
    public interface IBlobDao : IGenericDao<Blob>
    {
        List<Blob> GetBlobsByLinkDsn(Guid linkDsn);
    }
}
