/*
 * Pairs one source address type value from Makler2000 (name plus ID) with a BelteRel feature
 * (Merkmal) name and its record number (DSN), for editing in a property grid. Setting
 * Makler2000FieldName looks up the ID in SourceAdrTyp.FieldTypeIds, and setting BelteRelMkmName
 * looks up the DSN through MKM_FindDsnByName. MkmAdrTypMappings finds entries by Makler2000FieldID
 * or BelteRelMkmName, answers a blank ID with a new empty mapping, and otherwise falls back to its
 * first entry.
 */
using System;
using static BelteRel.Solution.Classic.Library.Settings;
using System.ComponentModel;
using BelteRel.Solution.Classic.Common;

namespace BelteRel.Solution.Classic.DataImport.Standards.Makler2000
{
    /// <summary>
    /// Merkmalsmapping - Adressart
    /// </summary>
    public class MkmAdrTypMapping
    {

        /// <summary>
        /// All four fields start empty; MkmAdrTypMappings returns a fresh instance with these
        /// defaults when it is given a blank source ID.
        /// </summary>
        private string _Makler2000FieldID = string.Empty;
        
        private string _makler2000FieldName = string.Empty;
        private string _belteRelMkmName = string.Empty;
        private string _belteRelMkmDSN = string.Empty;

        [Description("Wird zu Laufzeit mit dem Namen des Quellfeldes gefüllt.")]
        [Category("Merkmalsmapping")]
        [DisplayName("Name")]
        [Browsable( false)]
        [ReadOnly(true)]
        public string Name
        {
            get { return this.Makler2000FieldName + " -> " + this._belteRelMkmName; }
        }

        /// <summary>
        /// Eindeutige ID des Feldes.
        /// </summary>
        [Category("Merkmalsmapping")]
        [Description("ID des Merkmals.")]
        [DisplayName("Quell-Merkmal-Id")]
        [ReadOnly( true )]
        public String Makler2000FieldID
        {
            get { return this._Makler2000FieldID; }
            set { this._Makler2000FieldID = value; }
        }

        /// <summary>
        /// Feldname aus der macler.mari_types.feld_inhalt Tabelle von BelteRel Classic.
        /// </summary>
        [Description("Feld aus Makler2000.")]
        [Category("Merkmalsmapping")]
        [DisplayName("Quell-Merkmal")]
        [TypeConverter( typeof( GetSourceAdrTyp ) )]
        public string Makler2000FieldName
        {
            get { return this._makler2000FieldName; }
            set
            {
                this._makler2000FieldName = value;
                // The ID is replaced only when the name is a known key, so clearing or mistyping
                // the name leaves the old ID.
                if (!string.IsNullOrEmpty(value) && SourceAdrTyp.FieldTypeIds.ContainsKey(value))
                    this._Makler2000FieldID = SourceAdrTyp.FieldTypeIds[value].ToString();
            }
        }

        /// <summary>
        /// Merkmansname, wie er in BelteRel angezeigt wird. (The human readable name)
        /// </summary>
        [DisplayName("Ziel-Merkmal")]
        [Category("Merkmalsmapping")]
        [Description("Merkmal in BelteRel CRM.")]
        [TypeConverter( typeof(GetFFMKM ) )]
        public string BelteRelMkmName
        {
            get { return this._belteRelMkmName; }
            set {
                this._belteRelMkmName = value;

                // Setting an empty target name skips the lookup and leaves the previous DSN in
                // place.
                if (this._belteRelMkmName != string.Empty)
                    this._belteRelMkmDSN = Core.oDev.MKM_FindDsnByName(this._belteRelMkmName);
            }
        }

        /// <summary>
        /// Eindeutige ID des Merkmals in BelteRel.
        /// </summary>
        [Category("Merkmalsmapping")]
        [Description("Datensatznummer des Merkmals.")]
        [DisplayName("Ziel-Merkmal-DSN")]
        [ReadOnly(true)]
        public String BelteRelMkmDSN
        {
            // Assigning this directly in code bypasses the name lookup; ReadOnly(true) only
            // affects the property grid.
            get { return this._belteRelMkmDSN; }
            set { this._belteRelMkmDSN = value; }
        }
    }
}
