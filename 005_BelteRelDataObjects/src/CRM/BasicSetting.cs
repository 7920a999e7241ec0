using System;

namespace BelteRel.DataObjects.CRM
{
    /// <summary>
    /// The basic settings (the one row of table STD).
    /// </summary>
    public class BasicSetting : IPrimaryKey
    {
        public Guid DSN { get; set; }
        public string MMFileLong { get; set; }
        public string MMFileShort { get; set; }
        public string Office1Internet { get; set; }
    }
}
