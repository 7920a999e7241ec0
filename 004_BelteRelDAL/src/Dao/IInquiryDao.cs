/*
 * Data access contract for Inquiry records; adds no members to IGenericDao.
 */
using BelteRel.DAL.Dao.Generic;
using BelteRel.DataObjects.CRM;

namespace BelteRel.DAL.Dao
{
    public interface IInquiryDao : IGenericDao<Inquiry>
    {
    }
}
