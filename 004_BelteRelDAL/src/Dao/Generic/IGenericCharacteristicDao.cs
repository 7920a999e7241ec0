/*
 * Declares a data-access contract for link records that join an entity to a characteristic, adding
 * add, check, remove and lookup-by-entity operations to the generic ones.
 */
using System;
using System.Collections.Generic;
using BelteRel.DataObjects;

namespace BelteRel.DAL.Dao.Generic
{
    public interface IGenericCharacteristicDao<TCEntity> : IGenericDao<TCEntity> where TCEntity : IEntityCharacteristic
    {
        void AddCharacteristic(Guid entityId, Guid characteristicId);

        bool HasCharacteristic(Guid entityId, Guid characteristicId);

        void RemoveCharacteristic(Guid entityId, Guid characteristicId);

        IEnumerable<TCEntity> GetByEntityId(Guid entityId);
    }
}
