// Stand-in for the host: the members of the developer object that 010 (BelteRel.Solution.Classic.Library)
// reaches through 009's DevApplication: an input help by name with the default ACL of its
// fields, a field type by short name. DSNs are taken as the strings ADO gives ("{...}").
using ADODB;

namespace BelteRelHost
{
    public partial class Developer
    {
        /// <summary>The DSN of the input help of that name; "" if there is none.</summary>
        public string EMSK_FindDsnByName(string name) => Host.FindDsn("SELECT DSN FROM EMSK WHERE NAME = @p0", name);

        public Recordset FldArt_FindByName(string shortName) => Host.GetRecordset("SELECT * FROM FLDART WHERE Kürzel = @p0", shortName);

        /// <summary>The ACL that the input help gives the field type by default; "" if it has none for it.</summary>
        public string EMSK_GetDefaultACL(string emskDsn, string fldArtDsn)
        {
            Recordset detail = Host.GetRecordset("SELECT DEFAULT_ACL FROM EMSKDet WHERE EMSK_DSN = @p0 AND FLDART_DSN = @p1", emskDsn, fldArtDsn);
            return detail.EOF ? "" : detail.Fields["DEFAULT_ACL"].Value.ToString();
        }
    }
}
