using System;
using BelteRel.DataObjects.Enum;

namespace BelteRel.DAL.Dao
{
    /// <summary>
    ///     Interface for the data access object of IniManager
    /// </summary>
    public interface IIniDao
    {
        /// <summary>
        ///     Gets an ini value from the given section and key of the ini file
        /// </summary>
        /// <param name="type"></param>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="userDSN"></param>
        /// <returns>The indicated value of the indicated key of the indicated section</returns>
        string GetIniValue(IniType type, string section, string key, Guid userDSN);

        /// <summary>
        ///     Sets a value at the indicated key and section of the ini file
        /// </summary>
        /// <param name="type"></param>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="userDSN"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        bool SetIniValue(IniType type, string section, string key, Guid userDSN, string value);
    }
}
