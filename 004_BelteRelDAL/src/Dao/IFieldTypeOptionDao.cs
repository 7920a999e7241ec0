/*
 * Extends the generic FieldTypeOption DAO with the options of one field type, options for a
 * property-assist DSN and field type filtered by OPFilter, and a list filtered by the same nine
 * flags as the field type query: only-active plus one per window.
 */
using System;
using System.Collections.Generic;
using BelteRel.DAL.Dao.Generic;
using BelteRel.DataObjects.CRM;

namespace BelteRel.DAL.Dao
{
    public interface IFieldTypeOptionDao : IGenericDao<FieldTypeOption>
    {
        List<FieldTypeOption> GetByFieldTypeDsn(Guid fieldTypeDsn);
        List<FieldTypeOption> GetByPropertyAssistDSNFieldTypeDSNFilteredByOPFilter(Guid propertyAssistDSN, Guid fieldTypeDSN);
        List<FieldTypeOption> GetFilteredFieldTypeOptions(bool blnOnlyActive, bool blnWindowEstate, bool blnWindowInquiry, bool blnWindowDetails, bool blnWindowContract, bool blnWindowPapers, bool blnWindowSelection, bool blnWindowActivity, bool blnWindowProjects);
    }
}
