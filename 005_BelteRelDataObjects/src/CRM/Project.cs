using System;

namespace BelteRel.DataObjects.CRM
{
    /// <summary>
    /// A project (table projekte).
    /// </summary>
    public class Project : IPrimaryKey
    {
        public Guid DSN { get; set; }
        public string Id { get; set; }
        public string Title { get; set; }
    }
}
