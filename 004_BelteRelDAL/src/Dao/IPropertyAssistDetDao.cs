/*
 * Specializes the detail contract for PropertyAssistDet and adds two further queries, each keyed
 * by a single property-assist Guid.
 */
using BelteRel.DAL.Dao.Generic;
using BelteRel.DataObjects.CRM;

namespace BelteRel.DAL.Dao
{
    using System;
    using System.Collections.Generic;

    public interface IPropertyAssistDetDao : IGenericDetDao<PropertyAssistDet>
    {
        List<PropertyAssistDet> GetDetByPropertyAssistDSNAndWithQuickSelEnabled(Guid propertyAssistDSN);

        List<PropertyAssistDet> GetAllDetailsByIdOrderedByFieldTypeSortOrder(Guid propertyAssistDSN);
    }
}
