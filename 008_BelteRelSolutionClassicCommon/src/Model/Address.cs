/*
 * Holds one address as public string fields, which XmlSerializer writes under the field names.
 * ObvaLix names each column, its type and its maximum length; for example, Zipcode maps to
 * Land_Plz and Lastname to IDX_Name. Phone numbers, e-mails, details and characteristics are
 * nested lists.
 */
using System.Collections.Specialized;
using System.Xml.Serialization;

namespace BelteRel.Solution.Classic.Common.Model
{
    /// <summary>
    /// Address exchanged as XML. ObvaLix gives the column, type and, where present, the maximum
    /// length.
    /// </summary>
    public class Address
    {
        [ObvaLix("Touch", "DateTime")]
        public string Touch;
        [ObvaLix("Firma", "string", 254)]
        public string Company;
        [ObvaLix("IDX_FIRMA", "string", 254)]
        public string CompanySearchname;
        [ObvaLix("AnredeKurz", "string", 50)]
        public string ShortSalutation;
        [ObvaLix("Anrede", "string", 40)]
        public string Salutation;
        [ObvaLix("Briefanrede", "string", 200)]
        public string LetterSalutation;
        [ObvaLix("Name", "string", 100)]
        public string Name;
        [ObvaLix("IDX_Name", "string", 254)]
        public string Lastname;
        [ObvaLix("IDX_Name2", "string", 254)]
        public string Lastname2;
        [ObvaLix("Straße", "string", 254)]
        public string Street;
        [ObvaLix("Postfach", "string", 30)]
        public string PostofficeBox;
        [ObvaLix("PF_PLZ", "string", 50)]
        public string PostofficeBoxZipCode;
        [ObvaLix("Land_Plz", "string", 50)]
        public string Zipcode;
        [ObvaLix("Ort", "string", 30)]
        public string City;
        [ObvaLix("Ortsteil", "string", 100)]
        public string District;
        [ObvaLix("Land", "string", 100)]
        public string Country;
        [ObvaLix("Bank", "string", 40)]
        public string BankName;
        [ObvaLix("BLZ", "string", 8)]
        public string BankCodenumber;
        [ObvaLix("Kontonr", "string", 20)]
        public string BankAccountnumber;
        [ObvaLix("IBAN", "string", 34)]
        public string IBAN;
        [ObvaLix("BIC", "string", 11)]
        public string BIC;
        [ObvaLix("Gruppe", "text")]
        public string Group;
        /// <summary>
        /// Has no ObvaLix attribute, so it is not mapped to a database column.
        /// </summary>
        public string PicturePath;
        [ObvaLix("Stichwort", "string", 100)]
        public string Keyword;
        [ObvaLix("Stichwort2", "string", 100)]
        public string Keyword2;
        /// <summary>
        /// LCID, ArchiveState and Attention have int or bool columns but are exchanged as strings.
        /// </summary>
        [ObvaLix("LCID", "int")]
        public string LCID;
        [ObvaLix("FARCHIV", "int")]
        public string  ArchiveState;
        [ObvaLix("Achtung", "bool")]
        public string Attention;
        [ObvaLix("Internet", "string", 254)]
        public string Homepage;
        [ObvaLix("Notiz", "text")]
        public string Notice;

        /// <summary>
        /// The ID and the lists start as new objects, so they are never null after construction and
        /// are written as empty elements when unused.
        /// </summary>
        public AddressId Id = new AddressId();
        public PhoneNumbers PhoneNumbers = new PhoneNumbers();

        /// <summary>
        /// StringCollection items would otherwise be written as string elements; this names each
        /// one Email.
        /// </summary>
        [XmlArrayItem(ElementName="Email")]
        public StringCollection Emails = new StringCollection();
        public Details Details = new Details();

        /// <summary>
        /// Each entry is written as a Characteristic element.
        /// </summary>
        [XmlArrayItem(ElementName="Characteristic")]
        public Characteristics Characteristics = new Characteristics();
    }
}
