using System;

namespace BelteRel.DataObjects.CRM
{
    /// <summary>
    /// Link of a record (LinkDSN) to a characteristic, one row of a record table's MKM table.
    /// </summary>
    public abstract class EntityCharacteristic : IEntityCharacteristic
    {
        public Guid DSN { get; set; }
        public Guid LinkDSN { get; set; }
        public Guid CharacteristicDSN { get; set; }
    }

    /// <summary>Table AKTMKM.</summary>
    public class ActivityCharacteristic : EntityCharacteristic
    {
    }

    /// <summary>Table ADMKM.</summary>
    public class AddressCharacteristic : EntityCharacteristic
    {
    }

    /// <summary>Table ANFMKM.</summary>
    public class InquiryCharacteristic : EntityCharacteristic
    {
    }
}
