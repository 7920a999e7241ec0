/*
 * Holds one estate record for import, and a named list type for many of them. Every field is a
 * string, even those tagged int, bool, DateTime or currency, so the attribute's type tag, not the
 * C# type, says what kind of value a field carries. The nested objects at the end are created with
 * the record, so Id, Details and the rest are non-null unless a caller replaces them.
 * GetElementname builds a display name from the Id and Title. When serialized with XmlSerializer,
 * Characteristics writes each item as a "Characteristic" element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    #region Bestände

    /// <summary>
    /// A plain List&lt;Estate&gt; with no members of its own; it only gives the collection a type
    /// name of its own.
    /// </summary>
    public class Estates : List<Estate>
    {
    }

    #endregion

    #region Bestand

    /// <summary>
    /// An estate record for the import. Each ObvaLixAttribute names a target database field, its type
    /// and, where given, a maximum length.
    /// </summary>
    public class Estate
    {
        #region Felder für Datenbank

        #region nvarchar(50)

        [ObvaLixAttribute("Stichwort", "string", 50)]
        public string Keyword;

        #endregion

        #region varchar

        [ObvaLixAttribute("Intern", "string", 254)]
        public string Title;

        [ObvaLixAttribute("Headline", "string")]
        public string Headline;

        [ObvaLixAttribute("Straße", "string")]
        public string Street;

        [ObvaLixAttribute("Land_PLZ_Ort", "string")]
        public string Country_Zipcode_City;

        /// <summary>
        /// Tagged "currency" but held as a string, so whatever text the source gives is stored
        /// unchanged here.
        /// </summary>
        [ObvaLixAttribute("##Price", "currency")]
        public string Price;

        [ObvaLixAttribute("Nettomiete", "string")]
        public string RentNetto;

        [ObvaLixAttribute("Nebenkosten", "string")]
        public string RentExtra;

        [ObvaLixAttribute("Etage", "string")]
        public string Floor;

        [ObvaLixAttribute("Etagenzahl", "string")]
        public string FloorNumber;

        [ObvaLixAttribute("Zimmer", "string")]
        public string RoomNumber;

        [ObvaLixAttribute("Wohnfläche", "string")]
        public string SurfaceLiving;

        [ObvaLixAttribute("Grundstücksfläche", "string")]
        public string SurfaceProperty;

        [ObvaLixAttribute("Nutzfläche", "string")]
        public string SurfaceUsable;

        [ObvaLixAttribute("Baujahr", "string")]
        public string YearBuilt;

        [ObvaLixAttribute("GewerbeFläche", "string")]
        public string CommercialArea;

        [ObvaLixAttribute("HeizKosten", "string")]
        public string HeatingCosts;

        #endregion

        #region text

        [ObvaLixAttribute("Notiz", "text")]
        public string Notice;

        [ObvaLixAttribute("Gruppe", "text")]
        public string Group;

        #endregion

        #region datetime

        /// <summary>
        /// Both datetime fields hold text; nothing in this class parses or checks the format.
        /// </summary>
        [ObvaLixAttribute("Touch", "DateTime")]
        public string Touch;

        [ObvaLixAttribute("Auftragsende", "DateTime")]
        public string EndOfContract;

        #endregion

        #region eart gesteuert

        /// <summary>
        /// Two fields share the "eart" tag, while EstateCategory below uses "emsk".
        /// </summary>
        [ObvaLixAttribute("EART", "eart")]
        public string TradeType;

        [ObvaLixAttribute("Auftragsart", "eart")]
        public string ContractType;

        #endregion

        #region emsk gesteuert

        [ObvaLixAttribute("EstateCategory", "emsk")]
        public string EstateCategory;

        #endregion

        #region Listen

        [ObvaLixAttribute("Objektart", "Option")]
        public string EstateType;

        #endregion

        #region integer

        /// <summary>
        /// The four "int" fields are strings too, so a non-numeric value is not rejected here.
        /// </summary>
        [ObvaLixAttribute("Abteilung", "int")]
        public string Department;

        [ObvaLixAttribute("FArchiv", "int")]
        public string ArchiveState;

        [ObvaLixAttribute("Priorität", "int")]
        public string Priority;

        [ObvaLixAttribute("Tracking", "int")]
        public string TrackingFlag;

        #endregion

        #region bool

        [ObvaLixAttribute("Aktiv", "bool")]
        public string Enabled;

        #endregion

        #endregion

        #region Methoden

        /// <summary>
        /// Joins the text from Id.GetFFWithOutBlank() and Title with one space between them. A null
        /// Title adds nothing after the space, because C# string concatenation treats null as
        /// empty. The result then ends in a trailing space.
        /// </summary>
        public string GetElementname()
        {
            string elementname = this.Id.GetFFWithOutBlank() + " " + this.Title;
            return elementname;
        }

        #endregion

        #region Nested Classes

        /// <summary>
        /// Created here so that GetElementname can call Id without a null check, as long as no
        /// caller assigns null to Id.
        /// </summary>
        public EstateId Id = new EstateId();
        public Details Details = new Details();
        public Comission Comission = new Comission();
        public Description Description = new Description();
        public Attachments Attachments = new Attachments();
        /// <summary>
        /// XmlArrayItem renames each serialized list entry to "Characteristic", in place of the
        /// element type's default name.
        /// </summary>
        [XmlArrayItem(ElementName = "Characteristic")]
        public Characteristics Characteristics = new Characteristics();

        #endregion

    }

    #endregion
}
