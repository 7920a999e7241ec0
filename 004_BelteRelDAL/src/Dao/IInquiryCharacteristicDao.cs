/*
 * Extends the generic InquiryCharacteristic DAO with a query returning the characteristics linked
 * to one inquiry DSN.
 */
using System;
using System.Collections.Generic;
using BelteRel.DAL.Dao.Generic;
using BelteRel.DataObjects.CRM;

namespace BelteRel.DAL.Dao
{
    public interface IInquiryCharacteristicDao : IGenericDao<InquiryCharacteristic>
    {
        List<InquiryCharacteristic> GetByInquiryDSN (Guid inquiryDSN);
    }
}
