namespace BelteRel.Solution.Classic.DataImport.Standards.Ixbeno
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Liste mit Zuordnungen
    /// </summary>
    public class ObjektFieldTypeMappings : List<ObjektFieldTypeMapping>
    {
        #region Public Methods and Operators

        /// <summary>
        /// Ermittelt eine Feldzuordnung anhand der Ixbeno-ID
        /// </summary>
        /// <param name="id">
        /// Ixbeno-ID
        /// </param>
        /// <returns>
        /// Feldzuordnung
        /// </returns>
        public ObjektFieldTypeMapping GetFieldTypeByIxbenoId(string id)
        {
            if (this.Count == 0)
            {
                throw new Exception("Kein Aktivitätenartmapping vorhanden.");
            }

            foreach (var item in this)
            {
                if (item.IxbenoFieldID == id)
                {
                    return item;
                }
            }

            return this[0];
        }

        /// <summary>
        /// Ermittelt eine Feldzuordnung anhand des BelteRel-Feltypnamens
        /// </summary>
        /// <param name="Name">
        /// BelteRel-Feldname
        /// </param>
        /// <returns>
        /// Feldzuordnung
        /// </returns>
        public ObjektFieldTypeMapping GetFieldTypeByBelteRelName(string Name)
        {
            if (this.Count == 0)
            {
                throw new Exception("Kein Feldartenmapping vorhanden.");
            }

            foreach (var item in this)
            {
                if (item.BelteRelFieldName == Name)
                {
                    return item;
                }
            }

            return this[0];
        }

        #endregion
    }
}
