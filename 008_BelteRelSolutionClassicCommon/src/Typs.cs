using System;

namespace BelteRel.Solution.Classic.Common
{
    /// <summary>
    /// Enums whose member names are used as table, column and pane names.
    /// </summary>
    public static class Typs
    {
        public enum MainTable { AD, AKT, ANF, OBJ, PROJEKTE, ARCHIV }

        public enum Pane { AD, OBJ, Akten, Projekte }

        /// <summary>
        /// The values are those of FLDART.TYP.
        /// </summary>
        public enum FldArtTyp { Option = 0, Currency = 1, Numeric = 2, Text = 3, YesNo = 4, DateTime = 5, Country_PostalCode_City = 6, Address = 7 }

        public enum FldArtIdentifier { DSN, Kürzel }

        public enum FldArtOpIdentifier { Bezeichnung }

        public enum MKmIdentifier { DSN }

        public enum AktArtIdentifier { DSN }

        /// <summary>
        /// The table a pane shows; Akten lists AKT records.
        /// </summary>
        public static MainTable ToMainTable(this Pane pane) => pane switch
        {
            Pane.AD => MainTable.AD,
            Pane.OBJ => MainTable.OBJ,
            Pane.Akten => MainTable.AKT,
            Pane.Projekte => MainTable.PROJEKTE,
            _ => throw new ArgumentOutOfRangeException(nameof(pane))
        };
    }
}
