namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    public class Projects : List<Project>
    {
    }

    /// <summary>
    /// A project record for the import file. Values are kept as strings; the ObvaLix attribute names
    /// the target column, its type and, for strings, the maximum length.
    /// </summary>
    public class Project
    {
        [ObvaLix("Touch", "DateTime")] public string Touch;

        public ProjectId Id = new ProjectId();

        [ObvaLix("ProjectCategory", "emsk")] public string ProjectCategory;

        [ObvaLix("Abteilung", "int")] public string Department;

        [ObvaLix("FArchiv", "int")] public string ArchiveState;

        [ObvaLix("Priorität", "int")] public string Priority;

        [ObvaLix("Stichwort", "string", 100)] public string Keyword;

        [ObvaLix("Stichwort2", "string", 100)] public string Keyword2;

        [ObvaLix("Notiz", "text")] public string Notice;

        [ObvaLix("Bezeichnung", "string", 255)] public string Title;

        public Details Details = new Details();

        /// <summary>
        /// Each characteristic is written as a "Characteristic" element when the list is serialized
        /// to XML.
        /// </summary>
        [XmlArrayItem(ElementName = "Characteristic")]
        public Characteristics Characteristics = new Characteristics();

        /// <summary>
        /// Elementenname bzw. Treeviewtext
        /// </summary>
        public string GetElementname()
        {
            // Element or tree-view text: the id without blanks, a space, then the title. Example:
            // id "P 12" with title "Park" gives "P12 Park".
            var str = this.Id.GetFFWithOutBlank() + " " + this.Title;
            return str;
        }
    }
}
