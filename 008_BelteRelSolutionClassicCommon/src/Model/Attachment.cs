/*
 * Describes one attachment; every field is serialized as an XML attribute, and Path is written
 * under the name Filename.
 */
using System.Xml.Serialization;

namespace BelteRel.Solution.Classic.Common.Model
{
    public class Attachment
    {
        [XmlAttribute("Type")]
        public string Type;

        [XmlAttribute("Title")]
        public string Title;

        [XmlAttribute("Filename")]
        public string Path;

        [XmlAttribute("Date")]
        public string Date;

        [XmlAttribute("Marked")]
        public string Marked;
    }
}
