/*
 * Holds archive-document records for the import file. Each field is a string whose ObvaLix
 * attribute gives the target column, its type and, for strings, a maximum length. Each record also
 * carries its own attachment list.
 */
namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    using System.Collections.Generic;

    public class Archives : List<Archive>
    {
    }

    public class Archive
    {
        [ObvaLix("Touch", "DateTime")]
        public string Touch;

        public ArchiveId Id = new ArchiveId();

        [ObvaLix("Bezeichnung", "string", 254)] public string Title;

        [ObvaLix("Seite", "string", 50)] public string Page;

        [ObvaLix("OCR", "bool")] public string OCR;

        [ObvaLix("FArchiv", "int")] public string ArchiveState;

        [ObvaLix("Notiz", "text")] public string Notice;

        public string PicturePath;

        public Attachments Attachments = new Attachments();

        /// <summary>
        /// Elementenname bzw. Treeviewtext
        /// </summary>
        public string GetElementname()
        {
            // Joins the id without blanks and the title with one space, so a null title yields
            // only the id and a trailing space.
            return this.Id.GetFFWithOutBlank() + " " + this.Title;
        }
    }
}
