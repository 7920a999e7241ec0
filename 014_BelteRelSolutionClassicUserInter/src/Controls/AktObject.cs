/*
 * Holds a Dsn string, a subject and a date as a mutable record. The parameterless constructor
 * leaves both strings null and the date at DateTime.MinValue until the setters fill them.
 */
using System;

namespace BelteRel.Solution.Classic.UserInterface.Controls
{
    public class AktObject
    {
        private string _dsn;
        private string _subject;
        private DateTime _date;

        public AktObject()
        {
        }

        /// <summary>
        /// Stores the arguments as given, with no null checks.
        /// </summary>
        public AktObject(string dsn, string subject, DateTime date)
        {
            _dsn = dsn;
            _subject = subject;
            _date = date;
        }

        public string Dsn
        {
            get { return _dsn; }
            set { _dsn = value; }
        }

        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }
    }
}
