/*
 * Extends the generic Address DAO with a call returning a SalutationList.
 */
using BelteRel.DAL.Dao.Generic;
using BelteRel.DataObjects.CRM;

namespace BelteRel.DAL.Dao
{
    public interface IAddressDao : IGenericDao<Address>
    {
        SalutationList GetSalutationList();
    }
}
