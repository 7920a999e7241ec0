/*
 * Holds one activity as public string fields, which XmlSerializer writes as elements named after
 * the fields. Each ObvaLix attribute gives the matching column name, its type and, for strings, a
 * maximum length. Nested objects carry the ID, details, attachments and characteristics.
 */
using System.Xml.Serialization;

namespace BelteRel.Solution.Classic.Common.Model
{
    /// <summary>
    /// Activity exchanged as XML. ObvaLix names the database column and type. Values are kept as
    /// strings whatever that type is.
    /// </summary>
    public class Activity
    {
        [ObvaLix("ActivityType", "aktivitätenart")]
        public string ActivityType;
        [ObvaLix("ActivityCategory", "emsk")]
        public string ActivityCategory;
        [ObvaLix("Touch", "DateTime")]
        public string Touch;
        [ObvaLix("Datum", "DateTime")]
        public string Date;
        [ObvaLix("Datum_bis", "DateTime")]
        public string DateTo;
        [ObvaLix("Vorlage", "DateTime")]
        public string Resubmissiondate;
        /// <summary>
        /// Done, along with the int, double and DateTime columns, is still exchanged as text.
        /// </summary>
        [ObvaLix("Erledigt", "bool")]
        public string Done;
        [ObvaLix("Periodenart", "int")]
        public string Periodtype;
        [ObvaLix("Periodenintervall", "int")]
        public string Period;
        [ObvaLix("Betrag", "double")]
        public string Amount;
        [ObvaLix("km", "double")]
        public string km;
        [ObvaLix("mailto", "text")]
        public string MailTo;
        [ObvaLix("cc", "text")]
        public string CC;
        [ObvaLix("bcc", "text")]
        public string BCC;
        [ObvaLix("mailfrom", "text")]
        public string MailFrom;
        [ObvaLix("Subject", "string", 256)]
        public string Subject;
        [ObvaLix("delivery_state", "int")]
        public string DeliveryState;
        [ObvaLix("Ort", "string", 255)]
        public string City;
        [ObvaLix("FArchiv", "int")]
        public string ArchiveState;
        [ObvaLix("Priorität", "int")]
        public string Priority;
        [ObvaLix("Stichwort", "string", 100)]
        public string Keyword;
        [ObvaLix("Stichwort2", "string", 100)]
        public string Keyword2;
        [ObvaLix("Notiz", "text")]
        public string Notice;

        /// <summary>
        /// These members start as new objects, so they are never null after construction.
        /// </summary>
        public ActivityId Id = new ActivityId();
        public Details Details = new Details();
        public Attachments Attachments = new Attachments();

        /// <summary>
        /// Each entry is written as a Characteristic element inside the Characteristics element.
        /// </summary>
        [XmlArrayItem(ElementName = "Characteristic")]
        public Characteristics Characteristics = new Characteristics();
    }
}
