/*
 * Adds and removes links between a main-table record and an MKM entry through ADO recordsets. The
 * links live in the table named by the MainTable value followed by MKM. Add inserts a link only
 * when none exists, and Del removes the first match. The ByAD variants first find the MKM whose
 * BENUTZER equals the login name of the BEN user tied to the given AD record, then call Add or Del
 * with it.
 */
using ADODB;
using BelteRel.Solution.Classic.Common.Model;
using System.Windows.Forms;
using BelteRel.Classic;

namespace BelteRel.Solution.Classic.Common.Manager
{
    public static class Merkmale
    {
        public static void Add(Typs.MainTable MainTable, string sMainTableDSN, string sMKM)
        {
            string strSql;
            Recordset oRS;

            // The link table name is the enum name with MKM appended.
            strSql = "Select * from " + MainTable + "MKM where ";
            strSql = strSql + "LINK_DSN = " + Core.oFFUtil.SqlUid(sMainTableDSN) + " AND ";
            strSql = strSql + "MKM_DSN = " + Core.oFFUtil.SqlUid(sMKM);
            oRS = Core.oFF.GetRecordset(strSql);

            // An existing link leaves the table untouched, so repeated calls create no duplicate.
            if (oRS.EOF)
            {
                // The new row gets a fresh ID, and both link columns are stored in SqlDsn form.
                oRS.AddNew("DSN", Core.oFFUtil.NewGUID());
                oRS.Fields["LINK_DSN"].Value = Core.oFFUtil.SqlDsn(sMainTableDSN);
                oRS.Fields["MKM_DSN"].Value = Core.oFFUtil.SqlDsn(sMKM);
                Core.oFF.UpdateRecordset(oRS);
            }
        }

        public static void AddByAD(Typs.MainTable MainTable, string sMainTableDSN, string sADDSN)
        {
            if (string.IsNullOrEmpty(sADDSN) || string.IsNullOrEmpty(sMainTableDSN)) return;

            string strSql;
            Recordset oRS;

            strSql = "SELECT MKM.DSN FROM MKM INNER JOIN BEN ON dbo.MKM.BENUTZER = dbo.BEN.LOGIN_NAME ";
            strSql = strSql + "INNER JOIN AD ON BEN.AD_DSN = AD.DSN WHERE (AD.DSN = " + Core.oFFUtil.SqlUid(sADDSN) + ")";
            oRS = Core.oFF.GetRecordset(strSql);
            // Only the first MKM found is used; no match does nothing.
            if (!oRS.EOF)
            {
                Add(MainTable, sMainTableDSN,  oRS.Fields["DSN"].Value.ToString());
            }
        }

        public static void Del(Typs.MainTable MainTable, string sMainTableDSN, string sMKM)
        {
            if (string.IsNullOrEmpty(sMKM) || string.IsNullOrEmpty(sMainTableDSN)) return;
            
            string strSql;
            Recordset oRS;

            strSql = "Select * from " + MainTable + "MKM where ";
            strSql = strSql + "LINK_DSN = " + Core.oFFUtil.SqlUid(sMainTableDSN) + " AND ";
            strSql = strSql + "MKM_DSN = " + Core.oFFUtil.SqlUid(sMKM);
            oRS = Core.oFF.GetRecordset(strSql);

            if (!oRS.EOF)
            {
                // Only the current row, the first match, is deleted.
                oRS.Delete(AffectEnum.adAffectCurrent);
                Core.oFF.UpdateRecordset(oRS);
            }
        }

        public static void DelByAD(Typs.MainTable MainTable, string sMainTableDSN, string sADDSN)
        {
            if (string.IsNullOrEmpty(sADDSN) || string.IsNullOrEmpty(sMainTableDSN)) return;

            string strSql;
            Recordset oRS;

            strSql = "SELECT MKM.DSN FROM MKM INNER JOIN BEN ON dbo.MKM.BENUTZER = dbo.BEN.LOGIN_NAME ";
            strSql = strSql + "INNER JOIN AD ON BEN.AD_DSN = AD.DSN WHERE (AD.DSN = " + Core.oFFUtil.SqlUid(sADDSN) + ")";
            oRS = Core.oFF.GetRecordset(strSql);
            if (!oRS.EOF)
            {
                Del(MainTable, sMainTableDSN, oRS.Fields["DSN"].Value.ToString());
            }
        }
    }
}
