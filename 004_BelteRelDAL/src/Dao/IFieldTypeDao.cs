/*
 * Extends the generic FieldType DAO with a lookup by field type name and a list filtered by nine
 * flags: only-active plus one per window (estate, inquiry, details, contract, papers, selection,
 * activity, projects).
 */
using System.Collections.Generic;
using BelteRel.DAL.Dao.Generic;
using BelteRel.DataObjects.CRM;

namespace BelteRel.DAL.Dao
{
    public interface IFieldTypeDao : IGenericDao<FieldType>
    {
        FieldType GetFieldTypeByName(string fieldTypeName);
        List<FieldType> GetFilteredFieldTypes(bool blnOnlyActive, bool blnWindowEstate, bool blnWindowInquiry, bool blnWindowDetails, bool blnWindowContract, bool blnWindowPapers, bool blnWindowSelection, bool blnWindowActivity, bool blnWindowProjects);
    }
}
