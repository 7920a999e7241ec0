/*
 * Pairs one source activity type (name plus numeric ID) with one target activity type in BelteRel
 * (name plus record number, DSN), for editing in a property grid. Each name setter fills in its ID
 * or DSN by a lookup, while the ID and DSN setters only store their value. ActivityTypeMappings
 * matches these entries by IxbenoFieldID or BelteRelFieldName and falls back to its first entry
 * when nothing matches.
 */
using System;
using static BelteRel.Solution.Classic.Library.Settings;
using System.ComponentModel;
using BelteRel.Solution.Classic.Common;

namespace BelteRel.Solution.Classic.DataImport.Standards.Makler2000
{
    public class ActivityTypeMapping
    {

        private string _ixbenoFieldName = string.Empty;
        private string _ixbenoFieldID = string.Empty;
        private string _belteRelFieldName = string.Empty;
        private string _belteRelFieldDSN = string.Empty;

        [Description("Wird zu Laufzeit mit dem Namen des Quellfeldes gefüllt.")]
        [ReadOnly(true)]
        [Category("Aktivitätenartenmapping")]
        [DisplayName("Name")]
        [Browsable(false)]
        public string Name
        {
            // Example: source "A" and target "B" give "A -> B"; two empty names give " -> ".
            get { return this._ixbenoFieldName + " -> " + this._belteRelFieldName; }
        }

        /// <summary>
        /// Feldname aus der Activity-Tabelle von Ixbeno.
        /// </summary>
        [TypeConverter( typeof( GetSourceActivityTypes ) )]
        [DisplayName("Quell-Aktivitätenart")]
        [Description("Quellaktivitätenart aus Ixbeno.")]
        [Category("Aktivitätenartenmapping")]
        public string IxbenoFieldName
        {
            get { return this._ixbenoFieldName; }
            set { 
                this._ixbenoFieldName = value;
                // The ID changes only for a known, non-empty name; an unknown or empty name keeps
                // the previous ID, so name and ID can then disagree.
                if (value != string.Empty && SourceActivityTypes.ActivityTypeIds.ContainsKey(value))
                    this._ixbenoFieldID = SourceActivityTypes.ActivityTypeIds[value].ToString();
            }
        }

        /// <summary>
        /// Eindeutige ID des Feldes.
        /// </summary>
        [DisplayName("Quell-Aktivitätenart-Id")]
        [Category("Aktivitätenartenmapping")]
        [ReadOnly(true)]
        [Description("ID der Aktivitätenart.")]
        public String IxbenoFieldID
        {
            // ReadOnly(true) only blocks editing in the property grid; assigning here in code
            // skips the name lookup in IxbenoFieldName.
            get { return this._ixbenoFieldID; }
            set { this._ixbenoFieldID = value; }
        }

        /// <summary>
        /// Aktivitätenart, wie sie in BelteRel angezeigt wird. (The human readable name)
        /// </summary>
        [DisplayName("Ziel-Aktivitätenart")]
        [Description("Zielaktivitätenart in BelteRel CRM.")]
        [Category("Aktivitätenartenmapping")]
        [TypeConverter(typeof(GetFFAktivitaetenarten))]
        public string BelteRelFieldName
        {
            get { return this._belteRelFieldName; }
            set {
                this._belteRelFieldName = value;

                // An empty name skips the lookup and keeps the previous DSN; the name is stored
                // before the lookup runs.
                if (this._belteRelFieldName != string.Empty)
                    this._belteRelFieldDSN = Core.oDev.AKTART_FindDsnByName(value);
            }
        }


        /// <summary>
        /// Eindeutige ID der Aktivitätenart in BelteRel.
        /// </summary>
        [DisplayName("Ziel-Aktivitätenart-DSN")]
        [Category("Aktivitätenartenmapping")]
        [Description("Datensatznummer der Aktivitätenart.")]
        [ReadOnly(true)]
        public String BelteRelFieldDSN
        {
            get { return this._belteRelFieldDSN; }
            set { this._belteRelFieldDSN = value; }
        }

        
    }
}
