using System;

namespace BelteRel.DataObjects
{
	/// <summary>
	/// Link between a business object and a characteristic
	/// </summary>
	public interface IEntityCharacteristic: IPrimaryKey
	{
        /// <summary>
        /// Key of the business object that the characteristic is linked to.
        /// </summary>
        Guid LinkDSN { get; set; }
        Guid CharacteristicDSN { get; set; }
    }
}
