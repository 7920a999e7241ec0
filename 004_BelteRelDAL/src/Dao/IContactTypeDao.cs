/*
 * Extends the generic ContactType DAO with a lookup of the contact type for an address DSN.
 */
using System;
using BelteRel.DAL.Dao.Generic;
using BelteRel.DataObjects.CRM;

namespace BelteRel.DAL.Dao
{
    public interface IContactTypeDao : IGenericDao<ContactType>
    {
        ContactType GetByAddressDsn(Guid addressDsn);
    }
}
