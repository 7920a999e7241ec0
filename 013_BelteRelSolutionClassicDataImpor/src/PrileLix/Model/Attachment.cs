/*
 * Keeps the file attachments of an import record, with type, title, path, date and marked flag
 * written as XML attributes. The one-argument Add derives type and page from a bare path by
 * parsing its file name.
 */
namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    using BelteRel.Solution.Classic.DataImport.PrileLix.Data;

    public class Attachments : List<Attachment>
    {
        public void Add(string type, string title, string path)
        {
            var a = new Attachment { Type = type, Title = title, Path = path };
            this.Add(a);
        }

        /// <summary>
        /// Parses the file name without extension in two steps: first the part after the first '#'
        /// becomes the page, then the part after the first '-' becomes the type. A null or empty
        /// path adds nothing.
        /// </summary>
        public void Add(string path)
        {
            if (string.IsNullOrEmpty(path)) return;
            int pos;
            var filename = System.IO.Path.GetFileNameWithoutExtension(path);
            // extract page
            string pageNumber = null;
            if (!String.IsNullOrEmpty(filename))
            {
                pos = filename.IndexOf('#');
                // pos > 0 ignores a '#' at the very start. For example, "Plan-Grundriss#3" gives
                // page "3" and leaves "Plan-Grundriss" for the type step, so a '-' inside the page
                // part never counts.
                if (pos > 0)
                {
                    pageNumber = filename.Substring(pos + 1);
                    filename = filename.Substring(0, pos);
                }
            }
            // extract type
            string type = null;
            if (!string.IsNullOrEmpty(filename))
            {
                pos = filename.IndexOf('-');
                if (pos > 0)
                {
                    type = filename.Substring(pos + 1);
                    if (!String.IsNullOrEmpty(type))
                    {
                        // The known file-name tokens are replaced by the markers (SHORT) and
                        // (LONG), and everything after the first '-' stays in the type, further
                        // dashes included.
                        type = type.Replace(ObvaLix.StdMMDateiKurz, "(SHORT)");
                        type = type.Replace(ObvaLix.StdMMDateiLang, "(LONG)");
                    }
                }
            }
            // The page number is passed as the title, so "Plan-Grundriss#3.pdf" becomes type
            // "Grundriss", title "3" and the full path. Parts that are not found stay null.
            this.Add(type, pageNumber, path);
        }
    }

    public class Attachment
    {
        [XmlAttribute("Type")] public String Type;

        [XmlAttribute("Title")] public String Title;

        [XmlAttribute("Filename")] public String Path;

        [XmlAttribute("Date")] public String Date;

        [XmlAttribute("Marked")] public String Marked;
    }
}
