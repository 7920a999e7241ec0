/*
 * Extends the detail DAO for InquiryDet with a query for all details of an inquiry, given the
 * current user.
 */
using System;
using System.Collections.Generic;
using BelteRel.DAL.Dao.Generic;
using BelteRel.DataObjects.CRM;

namespace BelteRel.DAL.Dao
{
    public interface IInquiryDetDao : IGenericDetDao<InquiryDet>
    {
        List<InquiryDet> GetAllDetailsById(Guid dsn, Guid currentUserDsn);
    }
}
