using System;

namespace BelteRel.DataObjects.CRM
{
    /// <summary>
    /// An estate (table obj).
    /// </summary>
    public class Estate : IPrimaryKey
    {
        public Guid DSN { get; set; }
        public string Id { get; set; }
        /// <summary>
        /// The identifier without the blanks that pad it to ten characters, e.g. "OB7" for "OB       7".
        /// </summary>
        public string IdWithoutBlank { get { return (Id ?? "").Replace(" ", ""); } }
        public string Title { get; set; }
        public string File { get; set; }
        public string Notice { get; set; }
        public string ACL { get; set; }
        public string Keyword { get; set; }
        public Guid ParentDSN { get; set; }
        public Guid Address1DSN { get; set; }
        public Guid Address2DSN { get; set; }
        public Guid OwnerDSN { get; set; }
        public Guid PropertyAssistDSN { get; set; }
        public float Latitude { get; set; }
        public float Longitude { get; set; }
        public bool IsActive { get; set; }
        public int Archive { get; set; }
        public int EART { get; set; }
        public DateTime Modified { get; set; }
        public DateTime Created { get; set; }
    }
}
