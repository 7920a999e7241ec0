using System.ComponentModel;
using System.Windows.Forms;

using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Connectors;
using BelteRel.Solution.Classic.Library;
using static BelteRel.Solution.Classic.Library.Settings;
using BelteRel.Solution.Classic.UserInterface;

namespace BelteRel.Solution.Classic.DataImport.Standards.Ixbeno
{
    // Klasse ObjektartFieldTypeMapping stellt alle Felder des Feldartenmappings zur Verfügung
    public class ObjektartFieldTypeMapping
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
        // Privater Member mit der Ziel-EMSK-Anfrage der BelteRel-Datenbank
        private string _belteRelAnfEmskName = string.Empty;
        // Privater Member mit der DSN des Ziel-EMSK-Anfrage der BelteRel-Datenbank
        private string _belteRelAnfEmskDsn = string.Empty;
        // Privater Member mit der Ziel-EMSK-Objekt-Kauf der BelteRel-Datenbank
        private string _belteRelObjKaufEmskName = string.Empty;
        // Privater Member mit der DSN des Ziel-EMSK-Objekt-Kauf der BelteRel-Datenbank
        private string _belteRelObjKaufEmskDsn = string.Empty;
        // Privater Member mit der Ziel-EMSK-Objekt-Miete der BelteRel-Datenbank
        private string _belteRelObjMieteEmskName = string.Empty;
        // Privater Member mit der DSN des Ziel-EMSK-Objekt-Miete der BelteRel-Datenbank
        private string _belteRelObjMieteEmskDsn = string.Empty;

        public ObjektartFieldTypeMapping()
        {

        }

        // Eigenschaft Name gibt den Namen(BOB-Satzfeld) einer Feldart zurück
        [CategoryAttribute("1. Feldartenmapping"),
        DisplayName("Name"),
        DescriptionAttribute("Wird zu Laufzeit mit dem Namen des Quellfeldes gefüllt."),
        Browsable(false),
        ReadOnly(true)]
        public string Name
        {
            // Display key in the form "source -> target|option"; it is derived on each read.
            get { return _ixbenoFieldName + " -> " + _belteRelFieldName + "|" + _belteRelFieldOptionName; }
        }

        // Eigenschaft IxbenoFieldName gibt den Namen(BOB-Satzfeld) einer Quell-Feldart in der 
        // Ixbeno-Datenbank zurück.
        [CategoryAttribute("1. Feldartenmapping"),
        DisplayName("Quell-Feldart"),
        DescriptionAttribute("Feldart aus Ixbeno.")]
        [TypeConverter(typeof(GetSourceObjektartFieldTypes))]
        public string IxbenoFieldName
        {
            get { return _ixbenoFieldName; }
            set
            {
                // The name is always stored. The ID is updated only for names listed in
                // SourceObjektartFieldTypes, so an unknown name keeps the previous ID.
                _ixbenoFieldName = value;
                if (value != string.Empty)
                {
                    if (SourceObjektartFieldTypes.FieldTypeIds.ContainsKey(value))
                    {
                        _ixbenoFieldID = SourceObjektartFieldTypes.FieldTypeIds[value].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// This setter does not touch the name, so loading a saved ID needs no lookup.
        /// </summary>
        [CategoryAttribute("1. Feldartenmapping"),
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
        [CategoryAttribute("1. Feldartenmapping"),
        DisplayName("Ziel-Feldart"),
        DescriptionAttribute("Feldart in BelteRel CRM."),
        TypeConverter(typeof(GetFFFldArtTypAll))]
        public string BelteRelFieldName
        {
            get { return _belteRelFieldName; }
            set
            {
                _belteRelFieldName = value;

                // An empty name leaves the old DSN. Set this property before the option name,
                // because the option lookup depends on it.
                if (_belteRelFieldName != string.Empty)
                {
                    _belteRelFieldDSN = Core.oDev.FldArt_FindDsnByName(value);
                }
            }
        }

        [CategoryAttribute("1. Feldartenmapping"),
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
        [CategoryAttribute("1. Feldartenmapping"),
        DisplayName("Ziel-Feldart-Option"),
        DescriptionAttribute("Feldart in BelteRel CRM."),
        TypeConverter(typeof(GetObjektartOptionValues))]
        public string BelteRelFieldOptionName
        {
            get { return _belteRelFieldOptionName; }
            set
            {
                _belteRelFieldOptionName = value;

                // Unlike the other mapping types, this class only looks the option up and never
                // creates it. A missing option leaves whatever empty result the lookup returns.
                if (_belteRelFieldOptionName != string.Empty && _belteRelFieldDSN != string.Empty)
                {
                    _belteRelFieldOptionDSN = Core.oDev.FldArtOp_FindDsnByName(_belteRelFieldDSN, value);
                }
            }
        }

        [CategoryAttribute("1. Feldartenmapping"),
        DisplayName("Ziel-Feldartoption-DSN"),
        DescriptionAttribute("Datensatznummer der Feldartoption."),
        ReadOnly(true)]
        public string BelteRelFieldOptionDSN
        {
            get { return _belteRelFieldOptionDSN; }
            set { _belteRelFieldOptionDSN = value; }
        }

        // Eigenschaft BelteRelAnfEmskName gibt den Namen(BOB-Satzfeld) einer Ziel-EMSK in der 
        // BelteRel-Datenbank zurück.
        [CategoryAttribute("2. Eingabehilfenmapping"),
        DisplayName("Ziel-Eingabehilfe-Anfrage"),
        DescriptionAttribute("Eingabehilfe für die Anfrage in BelteRel CRM."),
        TypeConverter(typeof(GetFFEMSKAnf))]
        public string BelteRelAnfEmskName
        {
            // The three input-template names below each resolve their own DSN by name. Setting an
            // empty name keeps the old DSN.
            get { return _belteRelAnfEmskName; }
            set
            {
                _belteRelAnfEmskName = value;

                if (_belteRelAnfEmskName != string.Empty)
                {
                    _belteRelAnfEmskDsn = Core.oDev.EMSK_FindDsnByName(_belteRelAnfEmskName);
                }
            }
        }

        /// <summary>
        /// This setter is for restoring a saved DSN without looking up the name again.
        /// </summary>
        [CategoryAttribute("2. Eingabehilfenmapping"),
        DisplayName("Ziel-Eingabehilfe-Anfrage-DSN"),
        DescriptionAttribute("Datensatznummer der Eingabehilfe für Anfragen."),
        ReadOnly(true)]
        public string BelteRelAnfEmskDsn
        {
            get { return _belteRelAnfEmskDsn; }
            set { _belteRelAnfEmskDsn = value; }
        }

        // Eigenschaft BelteRelObjKaufEmskName gibt den Namen(BOB-Satzfeld) einer Ziel-EMSK in der 
        // BelteRel-Datenbank zurück.
        [CategoryAttribute("2. Eingabehilfenmapping"),
        DisplayName("Ziel-Eingabehilfe-Objekt-Kauf"),
        DescriptionAttribute("Eingabehilfe für Kaufobjekte in BelteRel CRM."),
        TypeConverter(typeof(GetFFEMSKObj))]
        public string BelteRelObjKaufEmskName
        {
            // Uses the same template list as the rent template (GetFFEMSKObj). Only the separate
            // fields distinguish purchase from rent.
            get { return _belteRelObjKaufEmskName; }
            set
            {
                _belteRelObjKaufEmskName = value;

                if (_belteRelObjKaufEmskName != string.Empty)
                {
                    _belteRelObjKaufEmskDsn = Core.oDev.EMSK_FindDsnByName(_belteRelObjKaufEmskName);
                }
            }
        }

        [CategoryAttribute("2. Eingabehilfenmapping"),
        DisplayName("Ziel-Eingabehilfe-Objekt-Kauf-DSN"),
        DescriptionAttribute("Datensatznummer der Eingabehilfe für Kaufobjekte."),
        ReadOnly(true)]
        public string BelteRelObjKaufEmskDsn
        {
            get { return _belteRelObjKaufEmskDsn; }
            set { _belteRelObjKaufEmskDsn = value; }
        }

        // Eigenschaft BelteRelObjMieteEmskName gibt den Namen(BOB-Satzfeld) einer Ziel-EMSK in der 
        // BelteRel-Datenbank zurück.
        [CategoryAttribute("2. Eingabehilfenmapping"),
        DisplayName("Ziel-Eingabehilfe-Objekt-Miete"),
        DescriptionAttribute("Eingabehilfe für Mietobjekte in BelteRel CRM."),
        TypeConverter(typeof(GetFFEMSKObj))]
        public string BelteRelObjMieteEmskName
        {
            // Same lookup as for purchase; the resolved DSN goes to its own field.
            get { return _belteRelObjMieteEmskName; }
            set
            {
                _belteRelObjMieteEmskName = value;

                if (_belteRelObjMieteEmskName != string.Empty)
                {
                    _belteRelObjMieteEmskDsn = Core.oDev.EMSK_FindDsnByName(_belteRelObjMieteEmskName);
                }
            }
        }

        [CategoryAttribute("2. Eingabehilfenmapping"),
        DisplayName("Ziel-Eingabehilfe-Objekt-Miete-DSN"),
        DescriptionAttribute("Datensatznummer der Eingabehilfe für Mietobjekte."),
        ReadOnly(true)]
        public string BelteRelObjMieteEmskDsn
        {
            get { return _belteRelObjMieteEmskDsn; }
            set { _belteRelObjMieteEmskDsn = value; }
        }
    }
}
