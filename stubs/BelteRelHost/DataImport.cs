// Stand-in for the host members that 013's Excel import and its settings call: field types, options,
// input helps, activity types and characteristics by name, estates and activities with their details,
// an activity's update and characteristics, a detail's value; for its Ixbeno and Makler2000 imports
// new field types, input helps with their field types, a characteristic's name, the characteristics of
// addresses, enquiries and estates. DSNs are taken and given as the strings ADO gives ("{...}").
using System;
using System.Linq;
using ADODB;

namespace BelteRelHost
{
    public partial class Developer
    {
        /// <summary>The DSN of the field type with that short name; "" if there is none.</summary>
        public string FldArt_FindDsnByName(string shortName) => Host.FindDsn("SELECT DSN FROM FLDART WHERE Kürzel = @p0", shortName);

        /// <summary>The field types that the caller's condition selects.</summary>
        public Recordset FldArt_Find(string where, string orderBy = "") => Host.GetRecordset("SELECT * FROM FLDART WHERE " + where + (orderBy == "" ? "" : " ORDER BY " + orderBy));

        public string FldArtOp_FindDsnByName(string fldArtDsn, string name) => Host.FindDsn("SELECT DSN FROM FLDARTOP WHERE FLDART_DSN = @p0 AND BEZEICHNUNG = @p1", fldArtDsn, name);

        /// <summary>A new option of the field type; its DSN.</summary>
        public string FldArtOp_Create(string name, string fldArtDsn, string value = "", string shortName = "")
        {
            string dsn = Host.NewDsn();
            Host.Insert("FLDARTOP", new[] { "DSN", "FLDART_DSN", "BEZEICHNUNG", "WERT", "KURZ" }, new object[] { dsn, fldArtDsn, name, value, shortName });
            return dsn;
        }

        public Recordset EMSK_FindByDSN(string dsn) => Host.GetRecordset("SELECT * FROM EMSK WHERE DSN = @p0", dsn);

        public string AKTART_FindDsnByName(object name) => Host.FindDsn("SELECT DSN FROM Aktivitätenarten WHERE Name = @p0", name);

        public string MKM_FindDsnByName(string name) => Host.FindDsn("SELECT DSN FROM MKM WHERE Merkmal = @p0", name);

        /// <summary>The first characteristic that the caller's condition selects; "" if none.</summary>
        public string MKM_FindDSN(string where, string orderBy) => Host.FindDsn("SELECT DSN FROM MKM WHERE " + where + (orderBy == "" ? "" : " ORDER BY " + orderBy));

        /// <summary>A new active characteristic for the tables of the list (e.g. "AKT,OBJ") in the group (folder); its DSN.</summary>
        public string MKM_Create(string name = "", string sorting = "", string note = "", string tableCommaList = "", string group = "")
        {
            string dsn = Host.NewDsn();
            var columns = new[] { "DSN", "Merkmal", "SORTIERUNG", "Notiz", "GRUPPE", "AKTIV", "ANGELEGT", "TOUCH" }.ToList();
            var values = new object[] { dsn, name, sorting, note, group, true, DateTime.Now, DateTime.Now }.ToList();
            foreach (string table in tableCommaList.Split(',').Select(t => t.Trim()).Where(t => t != ""))
            {
                columns.Add(table);
                values.Add(true);
            }
            Host.Insert("MKM", columns.ToArray(), values.ToArray());
            return dsn;
        }

        public Recordset OBJ_FindByDSN(string dsn) => Host.GetRecordset("SELECT * FROM OBJ WHERE DSN = @p0", dsn);

        public void AKT_Update(Recordset activity) => Host.UpdateRecordset(activity);

        /// <summary>Link the characteristics of the comma list to the activity, address, enquiry or estate; those it has already stay once.</summary>
        public void AKT_Merkmal_Add(string aktDsn, string mkmDsnCommaList) => MerkmalAdd("AKTMKM", aktDsn, mkmDsnCommaList);
        public void AD_Merkmal_Add(string adDsn, string mkmDsnCommaList) => MerkmalAdd("ADMKM", adDsn, mkmDsnCommaList);
        public void ANF_Merkmal_Add(string anfDsn, string mkmDsnCommaList) => MerkmalAdd("ANFMKM", anfDsn, mkmDsnCommaList);
        public void OBJ_Merkmal_Add(string objDsn, string mkmDsnCommaList) => MerkmalAdd("OBJMKM", objDsn, mkmDsnCommaList);

        private static void MerkmalAdd(string table, string linkDsn, string mkmDsnCommaList)
        {
            foreach (string mkm in mkmDsnCommaList.Split(',').Select(m => m.Trim()).Where(m => m != ""))
                if (Host.GetRecordset("SELECT DSN FROM " + table + " WHERE LINK_DSN = @p0 AND MKM_DSN = @p1", linkDsn, mkm).EOF)
                    Host.Insert(table, new[] { "DSN", "LINK_DSN", "MKM_DSN" }, new object[] { Host.NewDsn(), linkDsn, mkm });
        }

        /// <summary>The name of the characteristic; "" if there is none.</summary>
        public string MKM_NameByDSN(string dsn)
        {
            Recordset found = Host.GetRecordset("SELECT Merkmal FROM MKM WHERE DSN = @p0", dsn);
            return found.EOF ? "" : Convert.ToString(found.Fields["Merkmal"].Value);
        }

        /// <summary>
        /// A new active field type of the type (009's ENUM_FLDARTTYP is FLDART.TYP) for the tables of the list (e.g. "OBJ,ANF");
        /// its DSN. Note, internal name and groups have no FLDART column.
        /// </summary>
        public string Fldart_Create(string shortName = "", int type = 3, string sorting = "", string plausibility = "", string format = "", string note = "", string tableCommaList = "", string intern = "", string groups = "")
        {
            string dsn = Host.NewDsn();
            var columns = new[] { "DSN", "Kürzel", "TYP", "SORTIERUNG", "PLAUSIBILITÄT", "FORMAT", "AKTIV" }.ToList();
            var values = new object[] { dsn, shortName, type, sorting, plausibility, format, 1 }.ToList();
            foreach (string table in tableCommaList.Split(',').Select(t => t.Trim()).Where(t => t != ""))
            {
                columns.Add(table);
                values.Add(true);
            }
            Host.Insert("FLDART", columns.ToArray(), values.ToArray());
            return dsn;
        }

        public Recordset EMSK_FindByName(string name) => Host.GetRecordset("SELECT * FROM EMSK WHERE NAME = @p0", name);

        public void EMSK_Update(Recordset emsk) => Host.UpdateRecordset(emsk);

        public bool EMSK_ContainsFldart(string emskDsn, string fldArtDsn) => !Host.GetRecordset("SELECT DSN FROM EMSKDet WHERE EMSK_DSN = @p0 AND FLDART_DSN = @p1", emskDsn, fldArtDsn).EOF;

        /// <summary>Puts the field type on the input help.</summary>
        public bool EMSK_AddFldart(string emskDsn, string fldArtDsn, bool mandatory = false, long backColor = 0, string defaultAcl = "", string optionFilter = "")
        {
            Host.Insert("EMSKDet", new[] { "DSN", "EMSK_DSN", "FLDART_DSN", "PFLICHTFELD", "BACKCOLOR", "DEFAULT_ACL", "FLDARTOP_FILTER" },
                new object[] { Host.NewDsn(), emskDsn, fldArtDsn, mandatory, (int)backColor, defaultAcl, optionFilter });
            return true;
        }

        public void OBJ_Detail_SetOptionDSN(string objDsn, string fldArtDsn, string fldArtOpDsn, string acl) => DetailSet("OBJ", objDsn, fldArtDsn, acl, "FLDARTOP_DSN", fldArtOpDsn);

        public void AKT_Detail_SetOptionDSN(string aktDsn, string fldArtDsn, string fldArtOpDsn, string acl) => DetailSet("AKT", aktDsn, fldArtDsn, acl, "FLDARTOP_DSN", fldArtOpDsn);

        /// <summary>The record's detail of the field type (a new one if it has none) with its ACL and the given column values.</summary>
        internal static void DetailSet(string table, string ownerDsn, string fldArtDsn, string acl, params object[] columnValues)
        {
            Recordset detail = Host.GetRecordset("SELECT * FROM " + table + "DET WHERE " + table + "_DSN = @p0 AND FLDART_DSN = @p1", ownerDsn, fldArtDsn);
            if (detail.EOF) detail.AddNew(new[] { "DSN", table + "_DSN", "FLDART_DSN" }, new object[] { Host.NewDsn(), ownerDsn, fldArtDsn });
            detail.Fields["ACL"].Value = acl;
            for (int i = 0; i < columnValues.Length; i += 2) detail.Fields[(string)columnValues[i]].Value = columnValues[i + 1];
            Host.UpdateRecordset(detail);
        }
    }

    public partial class Base
    {
        /// <summary>Sets the value (and link) of the record's detail of the field type in the table's details (e.g. OBJ: OBJDET).</summary>
        public bool Det_SetValue(string table, string tableDsn, string fldArtDsn, string value, string acl = "", string linkDsn = "")
        {
            Developer.DetailSet(table, tableDsn, fldArtDsn, acl, "Eingabe", value, "LINK_DSN", string.IsNullOrEmpty(linkDsn) ? (object)DBNull.Value : linkDsn);
            return true;
        }
    }
}
