/*
 * Model types: Contract holds a contract's id, details, characteristics and attribute-marked text
 * fields that ObvaLixDetails fills or reads by reflection. Agency carries header data with preset
 * defaults.
 */
using System.Xml.Serialization;
using BelteRel.Solution.Classic.DataImport.PrileLix.Data;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    public class Contract
    {
        /// <summary>
        /// Fields without ObvaLixAttribute are not moved by ObvaLixDetails.GetObject or SetObject.
        /// </summary>
        public ContractId Id = new ContractId();
        public Details Details = new Details();

        /// <summary>
        /// XmlSerializer writes each Characteristics item as an element named Characteristic.
        /// </summary>
        [XmlArrayItem(ElementName = "Characteristic")]
        public Characteristics Characteristics = new Characteristics();
        [ObvaLixAttribute("Touch", "DateTime")]
        public string Touch;
        [ObvaLixAttribute("ContractCategory", "emsk")]
        public string ContractCategory;
        [ObvaLixAttribute("Intern", "string", 40)]
        public string Title;
        [ObvaLixAttribute("Vertragsnummer", "string", 50)]
        public string ContractNumber;
        [ObvaLixAttribute("Aktiv", "bool", 50)]
        public string Enabled;
        [ObvaLixAttribute("FArchiv", "int")]
        public string ArchiveState;
        [ObvaLixAttribute("Notiz", "text")]
        public string Notice;
        
        /// <summary>
        /// Joins Id, number and title with single blanks; a null number or title contributes
        /// nothing between its blanks.
        /// </summary>
        public string GetElementname()
        {
            return Id.GetFFWithOutBlank() + " " + ContractNumber + " " + Title;
        }
    }

    public class Agency
    {
        public string Name;
        public string Street;
        public string Zipcode;
        public string City;
        public string Phone;
        public string Mobile;
        public string Fax;
        public string Email;
        public string Generator;
        /// <summary>
        /// ID and Version start with fixed defaults; ExportDate is taken when the object is
        /// created, in the current culture's short date format.
        /// </summary>
        public string ID = "00";
        public string Version = "1.0";
        public string ExportDate = System.DateTime.Now.ToShortDateString();
    }
}
