/*
 * Holds one user with login data, contact details, signatures and default settings. Three
 * collections of characteristic keys are created empty, so they can be filled without a null
 * check. The other members are plain properties with no logic.
 */
using System;
using System.Collections.Generic;

namespace BelteRel.DataObjects.CRM
{
    /// <summary>
    /// A user (table BEN). The password is held decrypted.
    /// </summary>
    public class User : IPrimaryKey
    {
        public Guid DSN { get; set; }
        public string Name { get; set; }
        public string LoginName { get; set; }
        /// <summary>
        /// This holds a plain string; nothing in this class encrypts or decrypts it.
        /// </summary>
        public string PasswordDecrypted { get; set; }
        public bool IsActive { get; set; }
        public bool IsAdministrator { get; set; }
        /// <summary>
        /// Each of the three lists starts as an empty List&lt;Guid&gt;, so callers can Add at once.
        /// The setters still let a caller replace the list, including with null.
        /// </summary>
        public ICollection<Guid> StandardCharacteristicDsnList { get; set; } = new List<Guid>();
        public ICollection<Guid> ToDoListCharacteristicDsnList { get; set; } = new List<Guid>();
        public ICollection<Guid> OutlookContactCharacteristicDsnList { get; set; } = new List<Guid>();
        public Guid AddressDsn { get; set; }
        /// <summary>
        /// The three default activity type keys are Guid.Empty until assigned.
        /// </summary>
        public Guid DefaultAppointmentActivityTypeDsn { get; set; }
        public Guid DefaultScanActivityTypeDsn { get; set; }
        public Guid DefaultSendMailActivityTypeDsn { get; set; }
        public string Profile { get; set; }
        public string PhoneNumberOffice { get; set; }
        public string PhoneNumberCellPhone { get; set; }
        public string Telefax { get; set; }
        public string Email { get; set; }
        public string Position { get; set; }
        public string SpecialInformation1 { get; set; }
        public string SpecialInformation2 { get; set; }
        public string SpecialInformation3 { get; set; }
        public string Id { get; set; }
        /// <summary>
        /// The signature is kept twice, once as plain text and once as HTML; the class does not
        /// keep the two in step.
        /// </summary>
        public string SignaturePlain { get; set; }
        public string SignatureHtml { get; set; }
    }
}
