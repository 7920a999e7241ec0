/*
 * Turns an activity record into an iCalendar meeting request saved as a temporary .ics file, and
 * pulls single values out of received calendar text. CreateIcalFromAkt checks AktDsn, then
 * ParseAktToStream reads the record and has CreateStream build the calendar text into
 * FileStreamWrite. WriteStreamToFile then saves that text, so the order matters: writing uses
 * whatever FileStreamWrite holds at that moment. The reading side works on FileStreamRead, which
 * callers fill beforehand, and scans it line by line for METHOD:, UID: or any other key.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.VisualBasic;

namespace BelteRel.Solution.Classic.Connectors
{
    using System.IO;

    public class iCal
    {
        #region Fields


        #endregion

        private string _file = string.Empty;
        private string _aktDsn = string.Empty;
        /// <summary>
        /// Raw calendar text supplied by the caller; every reading method scans this.
        /// </summary>
        private string _fileStreamRead = String.Empty;
        private string _fileStreamWrite = String.Empty;
        private string mailto = string.Empty;
        /// <summary>
        /// Set only by CreateIcalFromAkt when no activity DSN is given, and never cleared
        /// afterwards.
        /// </summary>
        private string _error = string.Empty;

        #region Constructor

        #endregion Constructor

        #region Properties

        public string File
        {
            get { return _file; }
            set { _file = value; }
        }

        public string AktDsn
        {
            get { return _aktDsn; }
            set { _aktDsn = value; }
        }

        public string FileStreamRead
        {
            get { return _fileStreamRead; }
            set { _fileStreamRead = value; }
        }

        public string FileStreamWrite
        {
            get { return _fileStreamWrite; }
            set { _fileStreamWrite = value; }
        }

        #endregion Properties

        public string Mailto
        {
            get { return mailto; }
            set { mailto = value; }
        }

        public string Error
        {
            get { return _error; }
        }

        #region Methods
        public Method GetTypeFromStreamRead()
        {
            // Carriage returns are dropped so that CRLF and LF input both split into clean lines.
            string FileStreamRead_cl = FileStreamRead.Replace("\r", "");
            string[] zeilen = FileStreamRead_cl.Split('\n');
            for (int i = 0; i <= zeilen.GetUpperBound(0); i++)
            {
                if (zeilen[i].Contains("METHOD:"))
                {
                    // Replace removes METHOD: wherever it appears, and ToUpper makes the match
                    // case-insensitive. A line such as METHOD:PUBLISH matches neither case, and
                    // the scan moves on to later lines.
                    switch(zeilen[i].Replace("METHOD:","").ToUpper())
                    {
                        case "REQUEST":
                            return Method.Request;

                        case "REPLY":
                            return Method.Reply;
                    }
                }
            }
            // Also reached when the text is empty or has no METHOD: line.
            return Method.Unknown;
        }

        public string GetUIDFromStreamRead()
        {
            return GetTextFromStreamRead("UID:");
        }

        public string GetTextFromStreamRead(string entry)
        {
            return GetTextFromStream(entry, FileStreamRead);
        }

        public string GetTextFromStream(string entry, string stream)
        {
            string FileStreamRead_cl = stream.Replace("\r", "");
            string[] zeilen = FileStreamRead_cl.Split('\n');
            for (int i = 0; i <= zeilen.GetUpperBound(0); i++)
            {
                // Contains matches the key anywhere in a line, and the first hit wins: with entry
                // UID:, a line X-UID:7 comes back as X-7. Folded continuation lines are not
                // joined, so only the first physical line of a value is returned.
                if (zeilen[i].Contains(entry))
                {
                    return zeilen[i].Replace(entry, "");
                }
            }
            return "";
        }

        #region Allgemeine Funktion
        public string CreateIcalFromAkt(string aktDsn, string mailTo)
        {
            this.AktDsn = aktDsn;
            this.Mailto = mailTo;
            return CreateIcalFromAkt();
        }

        public string CreateIcalFromAkt(string aktDsn)
        {
            this.AktDsn = aktDsn;
            return CreateIcalFromAkt();
        }

        public string CreateIcalFromAkt()
        {
            // Mailto is not checked here; when it is empty, it still yields one attendee with an
            // empty address.
            if( this.AktDsn == string.Empty)
            {
                _error = "Keine Aktivitätdsn angegeben.";
                return string.Empty;
            }

            string rueckgabe = string.Empty;
            ParseAktToStream(this.AktDsn, Mailto); //Einlesen der Daten aus der Datenbank in den Speicher
            rueckgabe = WriteStreamToFile(); //Speichern der Daten aus dem Speicher in das Dateisystem
            return rueckgabe;
        }

        #endregion Allgemeine Funktion

        #region Funktionen Convert

        /// <summary>
        /// Konvertiert BelteRel Aktivität zu Speicher
        /// </summary>
        /// <param name="aktDsn"> Aktivitätsdsn</param>
        internal void ParseAktToStream(string aktDsn, string mailto)
        {
            string rueckgabe = string.Empty;
            ADODB.Recordset rs = Common.Core.oDev.AKT_FindByDSN(aktDsn);
            string[,] attendees = extractAttFromMail(mailto);

            string triggerStream = string.Empty;
            // Datum must parse under the current culture or DateTime.Parse throws. Vorlage uses
            // TryParse, so an unparseable value leaves it at DateTime.MinValue.
            DateTime datum = DateTime.Parse(rs.Fields["Datum"].Value.ToString());
            DateTime vorlage;
            DateTime.TryParse(Convert.ToString(rs.Fields["Vorlage"].Value), out vorlage);
            TimeSpan diff = datum.Subtract(vorlage);
            // The alarm is fixed at 30 minutes before the start, whatever the record holds.
            triggerStream = "-PT30M";

            //Mail, Method, DtStart, DtEnd, Location, UID, time
            this.FileStreamWrite = CreateStream(
                attendees,
                "REQUEST",
                Common.Core.oFF.CurrentUserRS().Fields["Email"].Value.ToString(),
                rs.Fields["Datum"].Value.ToString(),
                rs.Fields["Datum_bis"].Value.ToString(),
                rs.Fields["ort"].Value.ToString(),
                rs.Fields["Subject"].Value.ToString(),
                aktDsn,
                triggerStream
                );
        }

        internal string[,] extractAttFromMail(string mailto)
        {
            string[] attendees = mailto.Split(',');
            // The number of comma-separated parts sizes the first dimension; column 0 holds the
            // address and column 1 the role. Example: "a@x,b@y" gives a 2×2 array with both rows
            // REQ-PARTICIPANT. Spaces after commas are kept, so "a@x, b@y" yields " b@y".
            string[,] returnAtt = new string[attendees.GetUpperBound(0) + 1,2];
            for (int i = 0; i <= attendees.GetUpperBound(0); i++)
            {
                returnAtt[i,0] = attendees[i];
                returnAtt[i, 1] = "REQ-PARTICIPANT";
            }
            return returnAtt;
        }

        internal string CreateStream(string[,] attendees, string method, string orga, string dateStart, string dateEnd,
            string location, string summary, string uid, string trigger)
        {
            string rueckgabe = string.Empty;
            // Lines end in CRLF as iCalendar requires, and the calendar holds exactly one VEVENT
            // with one VALARM.
            rueckgabe = rueckgabe + "BEGIN:VCALENDAR\r\n";
            rueckgabe = rueckgabe + "PRODID:-//BelteRel AG//BelteRel 15//DE\r\n";
            rueckgabe = rueckgabe + "VERSION:2.0\r\n";
            rueckgabe = rueckgabe + "METHOD:" + method + "\r\n";
            rueckgabe = rueckgabe + "BEGIN:VEVENT\r\n";

            //Alle Adressen
            for (int i = 0; i <= attendees.GetUpperBound(0); i++)
            {
                // Each attendee row becomes one ATTENDEE line that asks for a reply (RSVP=TRUE).
                rueckgabe = rueckgabe + "ATTENDEE;ROLE=" + attendees[i, 1] + ";RSVP=TRUE:MAILTO:" + attendees[i, 0] + "\r\n";
            }
            
            rueckgabe = rueckgabe + "ORGANIZER:MAILTO:" + orga + "\r\n";
            // An unparseable date converts to an empty string, so the line is written as just
            // DTSTART: or DTEND:.
            rueckgabe = rueckgabe + "DTSTART:" + convertDateTimeToIcal(dateStart) + "\r\n";
            rueckgabe = rueckgabe + "DTEND:" + convertDateTimeToIcal(dateEnd) + "\r\n";
            rueckgabe = rueckgabe + "LOCATION:" + location + "\r\n";
            rueckgabe = rueckgabe + "TRANSP:OPAQUE\r\n";
            rueckgabe = rueckgabe + "SEQUENCE:0\r\n";
            // The activity DSN doubles as the UID, so repeated exports of one activity share an
            // identifier, which GetUIDFromStreamRead reads back from FileStreamRead.
            rueckgabe = rueckgabe + "UID:" + uid + "\r\n";
            // DateTime.Now is turned into text and parsed again, which drops fractions of a
            // second.
            rueckgabe = rueckgabe + "DTSTAMP:" + convertDateTimeToIcal(DateTime.Now.ToString()) + "\r\n";
            rueckgabe = rueckgabe + "DESCRIPTION:" + "\r\n";
            rueckgabe = rueckgabe + "SUMMARY:" + summary + "\r\n";
            rueckgabe = rueckgabe + "PRIORITY:5\r\n";
            rueckgabe = rueckgabe + "X-MICROSOFT-CDO-IMPORTANCE:1\r\n";
            rueckgabe = rueckgabe + "CLASS:PUBLIC\r\n";
            rueckgabe = rueckgabe + "BEGIN:VALARM\r\n";
            rueckgabe = rueckgabe + "TRIGGER:" + trigger + "\r\n";
            rueckgabe = rueckgabe + "ACTION:DISPLAY\r\n";
            rueckgabe = rueckgabe + "DESCRIPTION:Reminder\r\n";
            rueckgabe = rueckgabe + "END:VALARM\r\n";
            rueckgabe = rueckgabe + "END:VEVENT\r\n";
            rueckgabe = rueckgabe + "END:VCALENDAR\r\n";


            return rueckgabe;
        }

        /// <summary>
        /// Schreibt Speicher in das Dateisystem in den Temp Ordner
        /// </summary>
        /// <returns>Dateipfad und Dateiname</returns>
        internal string WriteStreamToFile()
        {
            string label = "Calendar";
            // The name is fixed, so each call overwrites the previous Calendar.ics in the temp
            // folder.
            string File = Common.Core.oFFUtil.GetTempPath() + "\\" + label.Trim() + ".ics";
            return WriteStreamToFile(label, File);
        }

        /// <summary>
        /// Schreibt Speicher in das Dateisystem
        /// </summary>
        /// <param name="file">Dateiname und Pfad</param>
        /// <returns>Dateiname und Pfad</returns> 
        internal string WriteStreamToFile(string label, string file)
        {
            // File.Create truncates an existing file, and Encoding.Default writes in the system's
            // ANSI code page on .NET Framework. Closing the writer flushes it and closes the
            // underlying stream too.
            FileStream f = System.IO.File.Create(file);
            StreamWriter w = new StreamWriter(f, System.Text.Encoding.Default);
            w.Write(this.FileStreamWrite);
            w.Close();
            f.Close();
            return file;
        }

        /// <summary>
        /// Formats the UTC time as year, month, day, "T", hour, minute, second, "Z". Right("00"+n, 2) pads each
        /// part to two digits. Example: 5 March 2021 9:07:00 UTC gives "20210305T090700Z". Unparseable
        /// input returns empty.
        /// </summary>
        internal string convertDateTimeToIcal(string date) 
        {
            DateTime parsedDate;
            bool result = DateTime.TryParse(date, out parsedDate);

            if( ! result)
                return string.Empty;

            // TryParse uses the current culture, and ToUniversalTime treats a value parsed without
            // a zone as local time. Example: 10:07 local on a machine at UTC+1 becomes hour 09,
            // minute 07 with the Z suffix.
            parsedDate = parsedDate.ToUniversalTime();
            string ret;
            ret = parsedDate.Year.ToString() 
                + Strings.Right("00" + parsedDate.Month.ToString(), 2)
                + Strings.Right("00" + parsedDate.Day.ToString(), 2)
                + "T"
                + Strings.Right("00" + parsedDate.Hour.ToString(), 2)
                + Strings.Right("00" + parsedDate.Minute.ToString(), 2)
                + Strings.Right("00" + parsedDate.Second.ToString(), 2)
                + "Z";
            return ret;
        }

        /// <summary>
        /// Result of GetTypeFromStreamRead. Unknown covers a missing METHOD line and any method
        /// other than REQUEST or REPLY.
        /// </summary>
        public enum Method
        {
            Request,
            Reply,
            Unknown
        }
        #endregion Funktionen Convert

        #endregion Methods
    }
}
