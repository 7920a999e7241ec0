/*
 * Defines the address record and list types for addresses and attributes. Address holds mostly
 * string fields, each tagged with ObvaLixAttribute giving a name, a type word and, for text
 * fields, a length; values are held as strings even where the tag says DateTime, int or bool. The
 * helper methods build display text from these fields: GetElementname combines the id with
 * GetLastname, the company and the city, and the e-mail helpers split the Emails list into the
 * first address and the further ones.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections.Specialized;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    /// <summary>
    /// Liste der FF-Datenbankattribute
    /// </summary>
    public class ObvaLixAttributeList : List<ObvaLixAttribute>
    {
    }
    /// <summary>
    /// Liste der Adressen
    /// </summary>
    public class Addresses : List<Address>
    {
    }
    /// <summary>
    /// Adresse
    /// </summary>
    public class Address
    {
        /// <summary>
        /// Initialized at construction; GetElementname calls into it without a null check.
        /// </summary>
        public AddressId Id = new AddressId();
        [ObvaLixAttribute("Touch", "DateTime")]public string Touch;
        [ObvaLixAttribute("Firma", "string", 254)]public string Company;		
        [ObvaLixAttribute("IDX_FIRMA", "string", 254)]public string CompanySearchname;
        [ObvaLixAttribute("AnredeKurz", "string", 50)]public string ShortSalutation;
		[ObvaLixAttribute("Anrede", "string", 40)]public string Salutation;
		[ObvaLixAttribute("Briefanrede", "string", 200)]public string LetterSalutation;
		[ObvaLixAttribute("Name", "string", 100)]public string Name;		
        [ObvaLixAttribute("IDX_Name", "string", 254)]public string Lastname;
        [ObvaLixAttribute("IDX_Name2", "string", 254)]public string Lastname2;
        /// <summary>
        /// XmlArrayItem makes the XML serializer write each entry as an Email element. Index 0 is
        /// read by GetFirstEmail and the remaining entries by GetWeitEmail.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem(ElementName="Email")]
        public StringCollection Emails = new StringCollection();

        public PhoneNumbers PhoneNumbers = new PhoneNumbers();
		
        [ObvaLixAttribute("Straße", "string", 254)]public string Street;
		[ObvaLixAttribute("Postfach", "string", 30)]public string PostofficeBox;
		[ObvaLixAttribute("PF_PLZ", "string", 50)]public string PostofficeBoxZipCode;
		[ObvaLixAttribute("Land_Plz", "string", 50)]public string Zipcode;
		[ObvaLixAttribute("Ort", "string", 30)]public string City;
		[ObvaLixAttribute("Ortsteil", "string", 100)]public string District;
		[ObvaLixAttribute("Land", "string", 100)]public string Country;
		[ObvaLixAttribute("Bank", "string", 40)]public string BankName;
		[ObvaLixAttribute("BLZ", "string", 8)]public string BankCodenumber;
		[ObvaLixAttribute("Kontonr", "string", 20)]public string BankAccountnumber;
		[ObvaLixAttribute("IBAN", "string", 34)]public string IBAN;
		[ObvaLixAttribute("BIC", "string", 11)]public string BIC;
		[ObvaLixAttribute("Gruppe", "text")]public string Group;
		[ObvaLixAttribute("Extra", "string", 254)]public string Extra;
		[ObvaLixAttribute("Stichwort", "string", 100)]public string Keyword;
		[ObvaLixAttribute("Stichwort2", "string", 100)]public string Keyword2;
		[ObvaLixAttribute("LCID", "int")]public string LCID;
		[ObvaLixAttribute("FARCHIV", "int")]public string ArchiveState;
		[ObvaLixAttribute("Achtung", "bool")]public string Attention;

        [ObvaLixAttribute("Internet", "string", 254)]public string Homepage;

        [ObvaLixAttribute("Notiz", "text")]public string Notice;
		/// <summary>
		/// Details, Characteristics and PicturePath carry no ObvaLixAttribute tag; Characteristics
		/// entries are serialized as Characteristic elements.
		/// </summary>
		public Details Details = new Details();
		[System.Xml.Serialization.XmlArrayItem(ElementName="Characteristic")]
        public Characteristics Characteristics = new Characteristics();
        public string PicturePath;

        public string GetElementname()
        {
            // With id text "12", Lastname "X", Lastname2 "Y", company "Co" and city "Z", this
            // gives "12 X/Y, Co, Z"; a null company or city leaves an empty slot between the
            // commas.
            string str = Id.GetFFWithOutBlank() + " " + this.GetLastname() + ", " + this.Company + ", " + this.City;
            // CR LF line breaks, such as those in a multi-line company name, are turned into "/"
            // so the result stays on one line.
            return str.Replace("\r\n", "/");

        }
        /// <summary>
        /// Gibt den Nachnamen zurück, wenn ein zweiter Nachname enthalten ist, so wird dieser durch ein / Zeichen getrennt mit angehängt
        /// </summary>
        public string GetLastname()
        {
            // The second surname is appended after a slash only when it is non-empty; otherwise
            // Lastname is returned as is, possibly null.
            if (!string.IsNullOrEmpty(Lastname2))
            {
                return Lastname + "/" + Lastname2;
            }
            return Lastname;
        }

        public string GetFirstEmail()
        {
            if (this.Emails.Count == 0)
                return null;
            // Returns null both for an empty list and for an empty first entry.
            string mail = this.Emails[0] as string;
            if (string.IsNullOrEmpty(mail))
                return null;
            return mail;
        }

        public string GetWeitEmail()
        {
            // Joins the entries from index 1 on with CR LF. With two or more entries, the result
            // is never null but can be empty. The separator is skipped while the text built so far
            // is empty, so ["a","b","c"] gives "b\r\nc" and ["a","","c"] gives "c".
            if (this.Emails.Count < 2)
                return null;
            string mail = "";
            for (int i = 1; i < this.Emails.Count; i++)
            {
                if (!string.IsNullOrEmpty(mail))
                {
                    mail += "\r\n";
                }
                mail += Emails[i];
            }
            return mail;
        }

        /// <summary>
        /// Holt den Nachnamen aus dem vorhanden Namensstring.
        /// </summary>
        public static string GetLastname(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;

            // Prefers the last '#' as separator and falls back to the last space; with neither,
            // pos is -1 and the whole trimmed name is returned. "X Y Z" gives "Z", and "X#Y Z"
            // gives "Y Z".
            int pos = name.LastIndexOf('#');
            if (pos < 0)
                pos = name.LastIndexOf(' ');

            string result = name.Substring(pos + 1);
            return result.Trim();
        }
    }
}
