using System.ComponentModel;
using System.Windows.Forms;

using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Connectors;
using BelteRel.Solution.Classic.Library;
using static BelteRel.Solution.Classic.Library.Settings;
using BelteRel.Solution.Classic.UserInterface;

namespace BelteRel.Solution.Classic.DataImport.Standards.Ixbeno
{
    // Klasse ReasonFieldTypeMapping stellt alle Felder des Feldartenmappings zur Verfügung
    public class ReasonFieldTypeMapping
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

        public ReasonFieldTypeMapping()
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
            // Display key in the form "source -> target|option", derived on read.
            get { return _ixbenoFieldName + " -> " + _belteRelFieldName + "|" + _belteRelFieldOptionName; }
        }

        // Eigenschaft IxbenoFieldName gibt den Namen(BOB-Satzfeld) einer Quell-Feldart in der 
        // Ixbeno-Datenbank zurück.
        [CategoryAttribute("Feldartenmapping"),
        DisplayName("Quell-Feldart"),
        DescriptionAttribute("Feldart aus Ixbeno."),
        TypeConverter(typeof(GetSourceReasonFieldTypes))]
        public string IxbenoFieldName
        {
            get { return _ixbenoFieldName; }
            set
            {
                // The name is always stored. The ID is only updated for names known to
                // SourceReasonFieldTypes.
                _ixbenoFieldName = value;
                if (value != string.Empty)
                {
                    if (SourceReasonFieldTypes.FieldTypeIds.ContainsKey(value))
                    {
                        _ixbenoFieldID = SourceReasonFieldTypes.FieldTypeIds[value].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Restores a saved ID without deriving it from the name.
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

                // An empty name keeps the old DSN. Set this before the option name, which needs
                // the DSN.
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
        TypeConverter(typeof(GetReasonOptionValues))]
        public string BelteRelFieldOptionName
        {
            get { return _belteRelFieldOptionName; }
            set
            {
                _belteRelFieldOptionName = value;

                // The option is resolved only once both the option name and the target field DSN
                // exist.
                if (_belteRelFieldOptionName != string.Empty && _belteRelFieldDSN != string.Empty)
                {
                    _belteRelFieldOptionDSN = Core.oDev.FldArtOp_FindDsnByName(_belteRelFieldDSN, value);
                    // When the lookup finds nothing, the option is created in the target database
                    // as a side effect of the assignment.
                    if (_belteRelFieldOptionDSN == string.Empty)
                    {
                        // The new option uses the next free option value of this field type, and
                        // its DSN is stored.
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
