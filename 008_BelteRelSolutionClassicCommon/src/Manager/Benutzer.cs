using System;

using ADODB;

namespace BelteRel.Solution.Classic.Common.Manager
{
    public static class Benutzer
    {
        #region Properties              
      
        public static bool CurrentUserIsAdmin
        {
            get
            {
                // Only the value "1" in CHEF means admin.
                if (Core.oFF.CurrentUserRS().Fields["CHEF"].Value.ToString() == "1")
                    return true;
                return false;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gibt die MKM-Werte des Benutzers zurück
        /// </summary>
        /// <returns>Merkmal als DSN</returns>
        public static string CurrentUserMKMGet()
        {
            string sName = Core.oFF.CurrentUserRS().Fields["LOGIN_NAME"].Value.ToString();

            // Doubling quotes keeps a name with an apostrophe a single literal. Only the first MKM
            // row is used, and null is returned when none exists.
            string sSql = "Select * from MKM where BENUTZER = '" + sName.Replace("'", "''") + "'";

            ADODB.Recordset rs = Core.oFF.GetRecordset(sSql);
            //mkm vorhanden
            if (!rs.EOF)
            {
                return rs.Fields["DSN"].Value.ToString();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Diese Funktion gibt die MKM's anhand der StandardMKM's im CUD anhängen.
        /// um nicht immer in den Input Modus gehen zu müssen.
        /// </summary>
        /// <param name="MainTable">Haupttabelle </param>
        /// <param name="sMainTableDSN">Haupttabelle</param>
        public static void CurrentUserMKMAddSTD(Typs.MainTable MainTable, string sMainTableDSN)
        {
            string[] sSTD_MKM = new string[5] { "STD_MKM1", "STD_MKM2", "STD_MKM3", "STD_MKM4", "STD_MKM5" };

            //MKM-Werte zu der MainTable hinzufügen
            foreach (string sum in sSTD_MKM)
            {
                // Empty STD_MKM fields are skipped.
                if (Core.oFF.CurrentUserRS().Fields[sum].Value.ToString() != "")
                    Manager.Merkmale.Add(MainTable, sMainTableDSN, Core.oFF.CurrentUserRS().Fields[sum].Value.ToString());

            }
        }


        /// <summary>
        /// Gibt alle Gruppen in den der aktuelle Benutzer ist zurück
        /// </summary>
        /// <returns>Array mit DSN der Gruppen</returns>
        public static string[] CurrentUserGroups()
        {

            int Count = 0;
            string sDSN = Core.CurrentUserDSN;

            // Substring match of "U" plus the DSN in Mitglieder.
            string sSQL = "Select DSN From Gruppen Where Mitglieder Like '%U" + sDSN + "%'";

            ADODB.Recordset rs = Core.oDevBase.FF_GetRecordset(sSQL);
            // One slot per group plus the fixed "G{1}R" entry. This relies on RecordCount; a
            // cursor that reports -1 gives length 0, and the assignment below then throws.
            string[] sAUser = new string[rs.RecordCount + 1];

            while (!rs.EOF)
            {
                sAUser[Count] = "G" + rs.Fields["DSN"].Value.ToString();

                rs.MoveNext();
                Count++;
            }
            // The fixed token is always appended, so the array is never empty.
            sAUser[Count] = "G{1}R";

            return sAUser;
        }

        /// <summary>
        /// Gibt den GUI.ini Pfad des aktuellen Benutzers zurück
        /// </summary>       
        public static string CurrentUserGUIFilename()
        {
            return Core.oFF.Folder() + @"\Profiles\" + Core.oFF.CurrentUserRS().Fields["Profile"].Value.ToString() + @"\GUI.INI";
        }
        #endregion
    }
}
