using System.ComponentModel;
using System.Windows.Forms;

using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Connectors;
using BelteRel.Solution.Classic.Library;
using static BelteRel.Solution.Classic.Library.Settings;
using BelteRel.Solution.Classic.UserInterface;

namespace BelteRel.Solution.Classic.DataImport.Standards.Ixbeno
{
    // Klasse GeolageFieldTypeMapping stellt alle Felder des Feldartenmappings zur Verfügung
    public class GeolageFieldTypeMapping
    {
        // Privater Member mit dem Namen der Quell-Feldart aus der Ixbeno-Datenbank
        private string _ixbenoFieldName = string.Empty;
        // Privater Member mit der ID der Quell-Feldart aus der Ixbeno-Datenbank
        private string _ixbenoFieldID = string.Empty;
        // Privater Member mit dem Namen der Ziel-Feldart der BelteRel-Datenbank
        private string _belteRelFieldName = string.Empty;
        // Privater Member mit der DSN der Ziel-Feldart der BelteRel-Datenbank
        private string _belteRelFieldDSN = string.Empty;
        // Privater Member mit dem Namen der Ziel-Feldartoption der BelteRel-Datenbank
        private string _belteRelFieldOptionName = string.Empty;
        // Privater Member mit der DSN der Ziel-Feldartoption der BelteRel-Datenbank
        private string _belteRelFieldOptionDSN = string.Empty;

        public GeolageFieldTypeMapping()
        {

        }

        // Eigenschaft Name gibt den Namen(BOB-Satzfeld) einer Feldart zurück
        [CategoryAttribute("Feldartenmapping"),
        DisplayName("Name"),
        DescriptionAttribute("Wird zu Laufzeit mit dem Namen des Quellfeldes gefüllt."),
        Browsable(false),
        ReadOnly(true)]
        public string Name
        {
            // Display key in the form "source -> target|option", derived on every read.
            get { return _ixbenoFieldName + " -> " + _belteRelFieldName + "|" + _belteRelFieldOptionName; }
        }

        // Eigenschaft IxbenoFieldName gibt den Namen(BOB-Satzfeld) einer Quell-Feldart in der 
        // Ixbeno-Datenbank zurück.
        [CategoryAttribute("Feldartenmapping"),
        DisplayName("Quell-Feldart"),
        DescriptionAttribute("Feldart aus Ixbeno.")]
        [TypeConverter(typeof(GetSourceGeolageFieldTypes))]
        public string IxbenoFieldName
        {
            get { return _ixbenoFieldName; }
            set
            {
                // The name is always stored. The ID changes only for names known to
                // SourceGeolageFieldTypes.
                _ixbenoFieldName = value;
                if (value != string.Empty)
                {
                    if (SourceGeolageFieldTypes.FieldTypeIds.ContainsKey(value))
                    {
                        _ixbenoFieldID = SourceGeolageFieldTypes.FieldTypeIds[value].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Lets a saved ID be restored directly, independent of the name.
        /// </summary>
        [CategoryAttribute("Feldartenmapping"),
        DisplayName("Quell-Feldart-Id"),
        DescriptionAttribute("ID der Feldart."),
        ReadOnly(true)]
        public string IxbenoFieldID
        {
            get { return _ixbenoFieldID; }
            set { _ixbenoFieldID = value; }
        }

        // Eigenschaft BelteRelFieldName gibt den Namen(BOB-Satzfeld) einer Ziel-Feldart in der 
        // BelteRel-Datenbank zurück.
        [CategoryAttribute("Feldartenmapping"),
        DisplayName("Ziel-Feldart"),
        DescriptionAttribute("Feldart in BelteRel CRM."),
        TypeConverter(typeof(GetFFFldArtTypAll))]
        public string BelteRelFieldName
        {
            get { return _belteRelFieldName; }
            set
            {
                _belteRelFieldName = value;

                // An empty name keeps the previous DSN. The option setter below relies on this
                // DSN, so set it first.
                if (_belteRelFieldName != string.Empty)
                {
                    _belteRelFieldDSN = Core.oDev.FldArt_FindDsnByName(value);
                }
            }
        }

        [CategoryAttribute("Feldartenmapping"),
        DisplayName("Ziel-Feldart-DSN"),
        DescriptionAttribute("Datensatznummer der Feldart."),
        ReadOnly(true)]
        public string BelteRelFieldDSN
        {
            get { return _belteRelFieldDSN; }
            set { _belteRelFieldDSN = value; }
        }

        // Eigenschaft BelteRelFieldOptionName gibt den Namen einer Ziel-Feldartoption in der 
        // BelteRel-Datenbank zurück.
        [CategoryAttribute("Feldartenmapping"),
        DisplayName("Ziel-Feldart-Option"),
        DescriptionAttribute("Feldart in BelteRel CRM."),
        TypeConverter(typeof(GetGeolageOptionValues))]
        public string BelteRelFieldOptionName
        {
            get { return _belteRelFieldOptionName; }
            set
            {
                _belteRelFieldOptionName = value;

                // Nothing happens unless both the option name and the target field DSN are set.
                if (_belteRelFieldOptionName != string.Empty && _belteRelFieldDSN != string.Empty)
                {
                    _belteRelFieldOptionDSN = Core.oDev.FldArtOp_FindDsnByName(_belteRelFieldDSN, value);
                    // An empty lookup result means the option does not exist yet. It is created
                    // right away in the target database.
                    if (_belteRelFieldOptionDSN == string.Empty)
                    {
                        // The new option gets the next free option value of the field type. The
                        // returned DSN is kept.
                        _belteRelFieldOptionDSN = Core.oDev.FldArtOp_Create(value, _belteRelFieldDSN, SupportFunctions.GetNextOptionWert(_belteRelFieldDSN).ToString(), "");
                    }
                }
            }
        }

        [CategoryAttribute("Feldartenmapping"),
        DisplayName("Ziel-Feldartoption-DSN"),
        DescriptionAttribute("Datensatznummer der Feldartoption."),
        ReadOnly(true)]
        public string BelteRelFieldOptionDSN
        {
            get { return _belteRelFieldOptionDSN; }
            set { _belteRelFieldOptionDSN = value; }
        }
    }
}
