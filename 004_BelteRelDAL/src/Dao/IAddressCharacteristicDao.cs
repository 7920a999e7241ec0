/*
 * Extends the generic AddressCharacteristic DAO with a query returning the characteristics linked
 * to one address DSN.
 */
using System;
using System.Collections.Generic;
using BelteRel.DAL.Dao.Generic;
using BelteRel.DataObjects.CRM;

namespace BelteRel.DAL.Dao
{
    public interface IAddressCharacteristicDao : IGenericDao<AddressCharacteristic>
    {
        List<AddressCharacteristic> GetByAddressDSN (Guid addressDSN);
    }
}
