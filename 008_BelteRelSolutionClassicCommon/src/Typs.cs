using System;

namespace BelteRel.Solution.Classic.Common
{
    /// <summary>
    /// Enums whose member names are used as table, column and pane names.
    /// </summary>
    public static class Typs
    {
        public enum MainTable { AD, AKT, ANF, OBJ, PROJEKTE, ARCHIV }

        /// <summary>
        /// The panes with a main table carry the host's pane names (F_ and the table).
        /// </summary>
        public enum Pane { F_AD, F_OBJ, F_AKT, F_PROJEKTE, info, info_admin, Securitys, Bookmarks, Documents, Desktop, Mails, Notes, Workgroup }

        /// <summary>
        /// The values are those of FLDART.TYP (10 is the project link); LongTextField, TimeField and
        /// MonthField have no FLDART.TYP code.
        /// </summary>
        public enum FldArtTyp { OptionsField = 0, PriceField = 1, NumberField = 2, TextField = 3, YesNo = 4, DateField = 5, Country_PostalCode_City = 6, Adresslink = 7, LongTextField = 8, TimeField = 9, MonthField = 11 }

        public enum FldArtIdentifier { DSN, Kürzel }

        public enum FldArtOpIdentifier { DSN, Bezeichnung }

        public enum MKmIdentifier { DSN }

        public enum AktArtIdentifier { DSN }

        /// <summary>
        /// The table a pane shows.
        /// </summary>
        public static MainTable ToMainTable(this Pane pane) => pane switch
        {
            Pane.F_AD => MainTable.AD,
            Pane.F_OBJ => MainTable.OBJ,
            Pane.F_AKT => MainTable.AKT,
            Pane.F_PROJEKTE => MainTable.PROJEKTE,
            _ => throw new ArgumentOutOfRangeException(nameof(pane))
        };
    }
}
