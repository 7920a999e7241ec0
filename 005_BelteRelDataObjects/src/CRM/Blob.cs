using System;
using BelteRel.DataObjects.Enum;

namespace BelteRel.DataObjects.CRM
{
    /// <summary>
    /// A stored file (table BLOB), linked to a record of the table LinkTable by LinkDsn.
    /// </summary>
    public class Blob : IPrimaryKey
    {
        public Guid DSN { get; set; }
        public byte[] FileData { get; set; }
        public DateTime FileDate { get; set; }
        public string FileName { get; set; }
        public int FileSize { get; set; }
        public AttachmentType FileType { get; set; }
        public bool MailAttachmant { get; set; }
        public Guid LinkDsn { get; set; }
        public string LinkTable { get; set; }
    }
}
