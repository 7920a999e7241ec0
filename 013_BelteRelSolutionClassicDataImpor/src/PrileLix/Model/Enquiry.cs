/*
 * Models enquiry records for the import file, together with the free-text description block.
 * Fields are strings tagged with an ObvaLix column name, a type and, where given, a length. An
 * enquiry also carries its id, free detail fields and characteristics, and GetElementname builds
 * its tree label.
 */
namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    public class Enquiries : List<Enquiry>
    {
    }

    public class Enquiry
    {
        [ObvaLix("Touch", "DateTime")]
        public string Touch;

        public EnquiryId Id = new EnquiryId();

        [ObvaLix("EART", "eart")] public string TradeType;

        [ObvaLix("EnquiryCategory", "emsk")] public string EnquiryCategory;

        [ObvaLix("Abteilung", "int")] public string Department;

        [ObvaLix("Aktiv", "bool")] public string Enabled;

        [ObvaLix("FArchiv", "int")] public string ArchiveState;

        [ObvaLix("Priorität", "int")] public string Priority;
        
        [ObvaLix("Notiz", "text")] public string Notice;
        
        [ObvaLix("Manuell", "string", 255)] public string Title;

        [ObvaLix("Prospectheadline", "string", 200)]
        public string Prospectheadline;

        [ObvaLix("Transfer", "bool")]
        public string Transfer;


        public Details Details = new Details();

        /// <summary>
        /// XmlSerializer writes each entry of this list as an element named Characteristic.
        /// </summary>
        [XmlArrayItem(ElementName = "Characteristic")]
        public Characteristics Characteristics = new Characteristics();

        /// <summary>
        /// Elementenname bzw. Treeviewtext
        /// </summary>
        public string GetElementname()
        {
            // The label is the id without blanks, one space, then Title. A null title leaves only
            // the id and a trailing space.
            string s = this.Id.GetFFWithOutBlank() + " " + this.Title;
            return s;
        }
    }

    /// <summary>
    /// Groups the long texts of a record. Every field maps to a column of type text, and none of
    /// the attributes carries a length argument.
    /// </summary>
    public class Description 
    {
        [ObvaLix("TextObjekt", "text")] public string Estate;

        [ObvaLix("PROVINFO", "text")] public string Provision;

        [ObvaLix("TextLage", "text")] public string Situation;

        [ObvaLix("TextFrei", "text")] public string Free;
        
        [ObvaLix("TextErschliessung", "text")] public string Development;

        [ObvaLix("TextBebaubarkeit", "text")] public string DevelopmentPotential;
        
        [ObvaLix("TextAusstattung", "text")] public string Equipment;

        [ObvaLix("TextExtra1", "text")] public string Extra1;

        [ObvaLix("TextExtra2", "text")] public string Extra2;

        [ObvaLix("TextExtra3", "text")] public string Extra3;

        [ObvaLix("TextExtra4", "text")] public string Extra4;

        [ObvaLix("ADVERTISEMENT1", "text")] public string Advertisement;
    }
}
