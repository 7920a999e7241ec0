/*
 * One named entry read from and written to XML attributes, holding a value with optional type,
 * numeric and string ranges, must flag, quantifier and link id.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    public class Detail
    {
        [XmlAttribute("Type")]
        public string Type;

        [XmlAttribute("Name")]
        public string Name;

        [XmlAttribute("FLDART_DSN")]
        public string FLDART_DSN;

        [XmlAttribute("FLDARTOP_DSN")]
        public string FLDARTOP_DSN;

        [XmlAttribute("Value")]
        public string Value;

        [XmlAttribute("Value_LCID1033")]
        public string Value_LCID1033;

        [XmlAttribute("Value_LCID1034")]
        public string Value_LCID1034;

        [XmlAttribute("AD_Detail Name")]
        public string AD_Detail_Name;

        /// <summary>
        /// Starts as true, so an entry deserialized without an Overwrite attribute keeps true
        /// rather than false.
        /// </summary>
        [XmlAttribute("Overwrite")]
        public bool Overwrite = true;

        [XmlAttribute("Von_Num")]
        public double Von_Num;

        [XmlAttribute("Bis_Num")]
        public double Bis_Num;

        [XmlAttribute("Von_Str")]
        public string Von_Str;

        [XmlAttribute("Bis_Str")]
        public string Bis_Str;

        [XmlAttribute("Must")]
        public string Must;

        [XmlAttribute("Quantifier")]
        public string Quantifier;

        [XmlAttribute("LinkId")]
        public string LinkId;

        /// <summary>
        /// Excluded from XML, so after a save and reload it reads back as 0.
        /// </summary>
        [XmlIgnore]
        public int MaxLength;
    }
}
