/*
 * Holds one file record for import in the same shape as an estate: string fields tagged with
 * ObvaLixAttribute, then nested Id, Details and Characteristics objects created with the record.
 * Unlike an estate, Keyword and Keyword2 carry a length of 100, not 50. GetElementname uses Rubrum
 * in place of a title.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    #region Belege

    /// <summary>
    /// A plain List&lt;File&gt; with no members of its own.
    /// </summary>
    public class Files: List<File>
    {
    }

    #endregion

    #region Beleg

    public class File
    {
        #region Felder für Datenbank

        #region nvarchar(50)

        [ObvaLixAttribute("Rubrum", "string", 50)]
        public string Rubrum;

        #endregion

        #region nvarchar(100)

        [ObvaLixAttribute("Stichwort", "string", 100)]
        public string Keyword;

        [ObvaLixAttribute("Stichwort2", "string", 100)]
        public string Keyword2;

        #endregion

        #region text

        [ObvaLixAttribute("Notiz", "text")]
        public string Notice;

        #endregion

        #region datetime

        [ObvaLixAttribute("Touch", "DateTime")]
        public string Touch;

        #endregion

        #region emsk gesteuert

        [ObvaLixAttribute("FileCategory", "emsk")]
        public string FileCategory;

        #endregion

        #region integer

        [ObvaLixAttribute("FArchiv", "int")]
        public string ArchiveState;

        #endregion

        #endregion

        #region Methoden

        public string GetElementname()
        {
            // Returns the Id text, a space, then Rubrum. A null Rubrum leaves a trailing space.
            return  this.Id.GetFFWithOutBlank() + " " + this.Rubrum;
        }

        #endregion

        #region Nested Classes

        public FileId Id = new FileId();
        public Details Details = new Details();
        /// <summary>
        /// Makes XmlSerializer write each Characteristics entry as a "Characteristic" element.
        /// </summary>
        [XmlArrayItem(ElementName = "Characteristic")]
        public Characteristics Characteristics = new Characteristics();

        #endregion

    }

    #endregion
}
