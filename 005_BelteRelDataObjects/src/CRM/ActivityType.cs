/*
 * Holds one activity type as settable properties with no logic of their own. Nothing is checked or
 * derived here, so a new object has empty keys, null strings, zero numbers and false flags until a
 * reader fills it.
 */
using System;

namespace BelteRel.DataObjects.CRM
{
    /// <summary>
    /// A kind of activity (table Aktivitätenarten) with the defaults for new activities of it.
    /// </summary>
    public class ActivityType : IPrimaryKey
    {
        /// <summary>
        /// The Guid key; a new object holds Guid.Empty until it is assigned.
        /// </summary>
        public Guid DSN { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string Notice { get; set; }
        public string DefaultViews { get; set; }
        public int Priority { get; set; }
        public int BackColor { get; set; }
        public int FontColor { get; set; }
        public int PeriodInterval { get; set; }
        public int PeriodType { get; set; }
        public bool Active { get; set; }
        public bool Appointment { get; set; }
        public bool MarkAsDone { get; set; }
        public bool ToDoDateWithoutTime { get; set; }
        public bool QuickMenu { get; set; }
        public double Costs { get; set; }
        public double Distance { get; set; }
        public double ToDoDateDays { get; set; }
        public double ToDoDateMinutes { get; set; }
        /// <summary>
        /// This is a Guid key, not a PropertyAssist object; it is Guid.Empty when unset.
        /// </summary>
        public Guid PropertyAssist { get; set; }
    }
}
