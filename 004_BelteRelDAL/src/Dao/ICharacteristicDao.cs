/*
 * Extends the generic Characteristic DAO with lookups by user login name and by name, plus lists
 * of user characteristics and activity characteristics.
 */
using System.Collections.Generic;
using BelteRel.DAL.Dao.Generic;
using BelteRel.DataObjects.CRM;

namespace BelteRel.DAL.Dao
{
    public interface ICharacteristicDao : IGenericDao<Characteristic>
    {
        Characteristic GetCharacteristicByUserLoginName(string userLoginName);
        Characteristic GetByName(string name);
        List<Characteristic> GetAllUserCharacteristics();
        List<Characteristic> GetAllCharacteristicsForActivity();
    }
}
