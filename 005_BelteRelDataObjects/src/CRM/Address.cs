/*
 * Holds one address as settable properties. PhoneNumbers is the only one with a starting value,
 * built by PhoneNumbers.Parse(null). Parse turns null into "" and splits it into one empty line,
 * so ToObvaLixString on a new address returns "" rather than failing on null.
 */
using System;

namespace BelteRel.DataObjects.CRM
{
    /// <summary>
    /// An address (table ad).
    /// </summary>
    public class Address : IPrimaryKey
    {
        /// <summary>
        /// The Guid key; it stays Guid.Empty on a new object until a reader or writer sets it.
        /// </summary>
        public Guid DSN { get; set; }
        public string Identifier { get; set; }
        public string Name { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string Company { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string CountryPostalCode { get; set; }
        public string Country { get; set; }
        public string Email { get; set; }
        public string AdditionalEmail { get; set; }
        public string Website { get; set; }
        public string Fax { get; set; }
        public string Extra { get; set; }
        public string Salutation { get; set; }
        public string SalutationShort { get; set; }
        public string StandardOpening { get; set; }
        public string Note { get; set; }
        public string ACL { get; set; }
        /// <summary>
        /// Owned and Modified are DateTime values, so an address whose dates were never set carries
        /// DateTime.MinValue.
        /// </summary>
        public DateTime Owned { get; set; }
        public DateTime Modified { get; set; }
        /// <summary>
        /// Both Guid references default to Guid.Empty when not assigned.
        /// </summary>
        public Guid OwnerDSN { get; set; }
        public Guid Modifier_DSN { get; set; }
        /// <summary>
        /// Starts empty, so a new address is saved without numbers.
        /// </summary>
        public PhoneNumbers PhoneNumbers { get; set; } = PhoneNumbers.Parse(null);
    }
}
