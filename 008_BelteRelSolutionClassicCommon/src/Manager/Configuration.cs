/*
 * Looks up IDs and names in the Fldart, AKTIVITÄTENARTEN and MKM tables. The Get…DSN methods
 * filter on a column named after the given enum value and return the first matching row's DSN, or
 * null when nothing matches; the name methods return one column for a given DSN.
 */
using BelteRel.Solution.Classic.Common.Database;

namespace BelteRel.Solution.Classic.Common.Manager
{
    public static class Configuration
    {
        public static string GetFldArtDSN(Typs.FldArtIdentifier FldArtIdentifier, string Identifier)
        {
            // A DSN identifier is passed through SqlDsn before it is quoted.
            if (FldArtIdentifier == Typs.FldArtIdentifier.DSN)
                Identifier = Core.oFFUtil.SqlDsn(Identifier);

            // The enum value's name serves as the column name; a null identifier is compared as an
            // empty string, and quotes are doubled.
            string strSql = "Select * from Fldart where " +
                FldArtIdentifier + " = '" +  (Identifier ?? "").Replace("'", "''") + "'";
            var dt = Connectivity.GetDataTable(strSql);
            // No match gives null; with several matches the first row returned wins, and there is
            // no ORDER BY to fix which one that is.
            if (dt.Rows.Count < 1)
            {
                return null;
            }
            return dt.Rows[0]["DSN"].ToString();
        }

        public static string GetAktArtDSN(Typs.AktArtIdentifier AktArtIdentifier, string Identifier)
        {
            if (AktArtIdentifier == Typs.AktArtIdentifier.DSN)
                Identifier = Core.oFFUtil.SqlDsn(Identifier);

            string strSql = "Select * from AKTIVITÄTENARTEN where " +
                AktArtIdentifier + " = '" +  (Identifier ?? "").Replace("'", "''") + "'";
            var dt = Connectivity.GetDataTable(strSql);
            if (dt.Rows.Count < 1)
            {
                return null;
            }
            return dt.Rows[0]["DSN"].ToString();
        }

        public static string GetAktName(string sDsn) 
        {
            string strSql = "SELECT Name FROM Aktivitätenarten WHERE DSN=" + Connectivity.MakeSqlDsnString(sDsn);
            return Connectivity.GetDataRowFieldValue("Name", strSql);
        }

        public static string GetMkmDSN(Typs.MKmIdentifier MkmIdentifier, string Identifier)
        {
            if (MkmIdentifier == Typs.MKmIdentifier.DSN)
                Identifier = Core.oFFUtil.SqlDsn(Identifier);

            string strSql = "Select * from MKM where " +
                MkmIdentifier + " = '" +  (Identifier ?? "").Replace("'", "''") + "'";
            var dt = Connectivity.GetDataTable(strSql);
            if (dt.Rows.Count < 1)
            {
                return null;
            }
            return dt.Rows[0]["DSN"].ToString();
        }

        public static string GetMkmName(string sDsn)
        {
            string strSql = "SELECT Merkmal FROM MKM WHERE DSN=" + Connectivity.MakeSqlDsnString(sDsn);
            return Connectivity.GetDataRowFieldValue("Merkmal", strSql);
        }
    }
}
