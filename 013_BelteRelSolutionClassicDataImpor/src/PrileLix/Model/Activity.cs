/*
 * Holds one activity record as text fields. Each field carries an ObvaLixAttribute that pairs a
 * name with a type tag and, for some strings, a length. The record also has id, detail, attachment
 * and characteristic parts.
 */
using System;
using System.Xml.Serialization;


namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    public class Activity
    {
        /// <summary>
        /// Created eagerly, like Details, Attachments and Characteristics below, so a new Activity
        /// never has these parts null.
        /// </summary>
        public ActivityId Id = new ActivityId();

        [ObvaLixAttribute("ActivityType", "aktivitätenart")]
        public string ActivityType;
        [ObvaLixAttribute("ActivityCategory", "emsk")]
        public string ActivityCategory;
        /// <summary>
        /// Declared as string even though the tag says DateTime; the fields tagged bool, int and
        /// double below are strings too, so every value stays text here.
        /// </summary>
        [ObvaLixAttribute("Touch", "DateTime")]
        public string Touch;
        [ObvaLixAttribute("Datum", "DateTime")]
        public string Date;
        [ObvaLixAttribute("Datum_bis", "DateTime")]
        public string DateTo;
        [ObvaLixAttribute("Vorlage", "DateTime")]
        public string Resubmissiondate;
        [ObvaLixAttribute("Erledigt", "bool")]
        public string Done;
        [ObvaLixAttribute("Periodenart", "int")]
        public string Periodtype;
        [ObvaLixAttribute("Periodenintervall", "int")]
        public string Period;
        [ObvaLixAttribute("Betrag", "double")]
        public string Amount;
        [ObvaLixAttribute("km", "double")]
        public string km;
        [ObvaLixAttribute("mailto", "text")]
        public string MailTo;
        [ObvaLixAttribute("cc", "text")]
        public string CC;
        [ObvaLixAttribute("bcc", "text")]
        public string BCC;
        [ObvaLixAttribute("mailfrom", "text")]
        public string MailFrom;
        [ObvaLixAttribute("Subject", "string", 256)]
        public string Subject;
        [ObvaLixAttribute("delivery_state", "int")]
        public string DeliveryState;
        [ObvaLixAttribute("Ort", "string", 255)]
        public string City;
        [ObvaLixAttribute("FArchiv", "int")]
        public string ArchiveState;
        [ObvaLixAttribute("Priorität", "int")]
        public string Priority;
        [ObvaLixAttribute("Stichwort", "string", 100)]
        public string Keyword;
        [ObvaLixAttribute("Stichwort2", "string", 100)]
        public string Keyword2;
        [ObvaLixAttribute("Notiz", "text")]
        public string Notice;

        public Details Details = new Details();
        public Attachments Attachments = new Attachments();
        /// <summary>
        /// With XmlSerializer, each item of this list is written and read as a Characteristic
        /// element.
        /// </summary>
        [XmlArrayItem(ElementName = "Characteristic")]
        public Characteristics Characteristics = new Characteristics();

        /// <summary>
        /// Joins the text from Id.GetFFWithOutBlank, a space and Subject. For id text A7 and
        /// Subject Call the result is A7 Call; a null Subject leaves only a trailing space.
        /// </summary>
        public string GetElementname() {
            string elementName = this.Id.GetFFWithOutBlank() + " " + this.Subject;
            return elementName;
        }
    }
}
