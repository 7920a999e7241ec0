// Stand-in for the host members that 001 AdresslinkFieldTransformer calls: saving a recordset with the
// database password, a new activity (table AKT) with files attached (table BLOB).
using System;
using System.IO;
using ADODB;

namespace BelteRelHost
{
    public partial class Application
    {
        public void UpdateRecordset(Recordset recordset, object password) => Host.UpdateRecordset(recordset);
    }

    public partial class Developer
    {
        /// <summary>
        /// A new activity of the type, created now by the logged-in user; empty DSNs link nothing. Slot 8
        /// is left out (Missing) by every caller; the alarm date and the details DSN have no AKT column.
        /// </summary>
        public string AKT_Create(string aktArtDsn, string subject, string note, bool done, DateTime date, DateTime dateUntil, DateTime dateReminder, DateTime dateAlarm, object slot8 = null,
            string keyword1 = "", string keyword2 = "", string emskDsn = "", string adDsn1 = "", string adDsn2 = "", string objDsn = "", string anfDsn = "",
            string projekteDsn = "", string aktenDsn = "", string vertraegeDsn = "", string detailsDsn = "", string rootAktDsn = "")
        {
            string dsn = Host.NewDsn();
            object Link(string value) => string.IsNullOrEmpty(value) ? (object)DBNull.Value : value;
            Host.Insert("AKT", new[] { "DSN", "Art_Dsn", "Subject", "Notiz", "erledigt", "datum", "datum_bis", "vorlage", "Stichwort1", "Stichwort2", "EMSK_DSN", "Ad_Dsn", "Ad_B_Dsn",
                "Obj_Dsn", "ANF_DSN", "Projekte_Dsn", "AKTEN_DSN", "Verträge_Dsn", "akt_dsn", "NEU_Ben_DSN", "Angelegt", "Touch" },
                new object[] { dsn, aktArtDsn, subject, note, done, date, dateUntil, dateReminder, keyword1, keyword2, Link(emskDsn), Link(adDsn1), Link(adDsn2),
                Link(objDsn), Link(anfDsn), Link(projekteDsn), Link(aktenDsn), Link(vertraegeDsn), Link(rootAktDsn),
                Host.CurrentUserRS().Fields["DSN"].Value, DateTime.Now, DateTime.Now });
            return dsn;
        }

        /// <summary>Attaches the file to the activity: its content (BLOB type 6) or, as a link, its full path (type 7). A missing file is reported and not attached.</summary>
        public void AKT_Blob_Add(string aktDsn, string fileName, bool asLink = false, bool markSend = true)
        {
            if (!File.Exists(Host.MapPath(fileName)))
            {
                Console.WriteLine("AKT_Blob_Add: file not found: " + fileName);
                return;
            }
            Host.SaveBlob(fileName, aktDsn, asLink ? 7 : 6, Host.NewDsn(), markSend, "AKT");
        }
    }
}
