// Stand-in for the host application: the members 014's dialogs and controls reach (current user,
// option names, activities shown in their pane, blob infos and files).
using System;
using System.IO;
using ADODB;

namespace BelteRelHost
{
    public partial class Base
    {
        public Recordset FF_CurrentUserRS() => Host.CurrentUserRS();
    }

    public partial class Developer
    {
        /// <summary>Shows the activity in the activities pane.</summary>
        public void AKT_ShowDSN(string dsn)
        {
            Host.Pane("F_AKT").FindDsn(dsn);
            Host.Pane("F_AKT").Show();
        }

        public string FldArtOp_NameByDSN(string dsn)
        {
            Recordset option = Host.GetRecordset("SELECT Bezeichnung FROM FLDARTOP WHERE DSN = @p0", dsn);
            return option.EOF ? "" : Convert.ToString(option.Fields["Bezeichnung"].Value);
        }
    }

    public partial class Blob
    {
        /// <summary>Writes the stored file into the temp folder under its source name and returns the path; "" when it is not stored.</summary>
        public string OpenBlobFile(string blobDsn, string linkDsn, long blobTyp)
        {
            Recordset blob = Host.GetRecordset("SELECT Blob, strSourceFilename FROM BLOB WHERE DSN = @p0 AND uidLINK_DSN = @p1", blobDsn, linkDsn);
            if (blob.EOF || !(blob.Fields["Blob"].Value is byte[] content)) return "";
            string path = Path.Combine(Path.GetTempPath(), Path.GetFileName(Convert.ToString(blob.Fields["strSourceFilename"].Value).Replace('\\', '/')));
            File.WriteAllBytes(path, content);
            return path;
        }
    }
}
