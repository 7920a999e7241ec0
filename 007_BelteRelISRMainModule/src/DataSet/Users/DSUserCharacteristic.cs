/*
 * Pairs a DSUser with a DSCharacteristic as a read-only object; both are fixed by the constructor
 * and exposed unchanged through User and Characteristic.
 */
using System;

using BelteRel.Common.ComponentModel;
using BelteRel.Common.Nodes;
using BelteRel.ISR.MainModule.DataSet.Characteristics;
using BelteRel.ISR.MainModule.DataSet.Interfaces;

namespace BelteRel.ISR.MainModule.DataSet.Users
{
    public class DSUserCharacteristic
    {
        #region Members

        private DSCharacteristic _characteristic;
        private DSUser _user;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the DSUserCharacteristic class.
        /// </summary>
        public DSUserCharacteristic(DSUser user, DSCharacteristic characteristic)
        {
            // Both arguments are required; a null one throws ArgumentNullException before either
            // field is set.
            if (user == null)
                throw new ArgumentNullException("user");
            if (characteristic == null)
                throw new ArgumentNullException("characteristic");

            _user = user;
            _characteristic = characteristic;
        }

        #endregion

        #region Properties

        public DSUser User { get { return _user; } }

        public DSCharacteristic Characteristic { get { return _characteristic; } }

        #endregion
    }
}
