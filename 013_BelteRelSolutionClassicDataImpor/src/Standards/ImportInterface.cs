namespace BelteRel.Solution.Classic.DataImport.Standards
{
    /// <summary>
    /// Interface für Standards-Importklassen
    /// </summary>
    interface ImportInterface
    {
        /// <summary>
        /// Stößt den Importvorgang an.
        /// </summary>
        void Import();

        /// <summary>
        /// Läd Daten aus Makler2000 in temporäre Tabellen
        /// </summary>
        void LoadImportData();

        /// <summary>
        /// Importieren der ausgelesenen Daten
        /// </summary>
        void ImportData();
    }
}
