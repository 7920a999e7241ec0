/*
 * Holds the user-editable settings for importing spreadsheet rows into BelteRel as objects or
 * activities, and uses System.ComponentModel attributes to group, label and describe them for a
 * property editor. Most properties are plain values backed by a field. The ones that name a
 * BelteRel entry (input help, activity type, field type, info activity) also resolve that name to
 * a DSN through Core.oDev in their setter and store it in a read-only companion property. The
 * column pickers take their Defaults from the static ExcelCols.cols array, which the string[]
 * constructor fills, so the columns must be set before a GetExcelCols converter is created.
 * GetDestTable offers the two fixed target tables.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;
using BelteRel.Solution.Classic.Library;

namespace BelteRel.Solution.Classic.DataImport.Config
{
    /// <summary>
    /// Import einstellungen
    /// </summary>
    public class ImportSettings : BelteRel.Solution.Classic.Library.Settings
    {
        /// <summary>
        /// Leaves every property at its field initializer and does not touch ExcelCols.cols, so the
        /// column list from any earlier string[] construction stays in effect for this instance's
        /// pickers.
        /// </summary>
        public ImportSettings()
        {
        }

        /// <summary>
        /// Sets up settings for a known sheet layout. The column names go into the static
        /// ExcelCols.cols, not into this instance, so every ImportSettings and every GetExcelCols
        /// created afterwards shares them. A second construction with other columns replaces the
        /// list for all of them.
        /// </summary>
        public ImportSettings(string[] excelCols)
        {
            // Only the array reference is stored, so later changes the caller makes to the
            // elements of excelCols show up in the shared column list too.
            ExcelCols.cols = excelCols;
            new MappingField();
        }

        /// <summary>
        /// Setzen Sie diesen Schalter auf 'true' und ein das Objekt oder die Aktivität wird in BelteRel neu angelegt, falls kein passender Eintrag gefunden wird.
        /// </summary>
        [Category("1. Zieleinstellungen")]
        [Description("Setzen Sie diesen Schalter auf 'true' und ein das Objekt oder die Aktivität wird in BelteRel neu angelegt, falls kein passender Eintrag gefunden wird.")]
        [DisplayName("Neuanlage erlauben?")]
        public bool AddNew
        {
            get { return this._addNew; }
            set { this._addNew = value; }
        }
        private bool _addNew = false;


        /// <summary>
        /// Setzen Sie diesen Schalter auf 'true' und es werden nur Objekte importiert, die in BelteRel CRM noch nicht vorhanden sind.
        /// </summary>
        [Category("1. Zieleinstellungen")]
        [Description("Setzen Sie diesen Schalter auf 'true' und es werden nur Objekte importiert, die in BelteRel CRM noch nicht vorhanden sind.")]
        [DisplayName("Nur Neuanlage?")]
        public bool OnlyNew
        {
            get { return this._onlyNew; }
            set { this._onlyNew = value; }
        }
        private bool _onlyNew = false;

        /// <summary>
        /// Setzen Sie diesen Schalter auf 'true' wird das Betreff- oder Internfeld neu gesetzt. Dabei werden die Felder aus dem Feldmapping verwendet.
        /// </summary>
        [Category("1. Zieleinstellungen")]
        [DisplayName("Betreff oder Intern neu füllen?")]
        [Description("Setzen Sie diesen Schalter auf 'true' wird das Betreff- oder Internfeld neu gesetzt. Dabei werden die Felder aus dem Feldmapping verwendet.")]
        public bool UpdateTitle
        {
            get { return this._updateTitle; }
            set { this._updateTitle = value; }
        }
        private bool _updateTitle = false;

        #region Eigenschaften für die Zieleinstellungen
        /// <summary>
        /// Hier stellen Sie die Zieltabelle des Imports ein
        /// </summary>
        [Category("1. Zieleinstellungen")]
        [DisplayName("Zieltabelle")]
        [TypeConverter(typeof(GetDestTable))]
        public string DestTable
        {
            get { return this._destTable; }
            set { this._destTable = value; }
        }
        private string _destTable = String.Empty;

        /// <summary>
        /// The category names start with a number, so an alphabetical sort of categories shows them
        /// in the order 1 to 5, followed by System. This property holds the name of the target
        /// input help, and its setter keeps DestEMSKDSN in step with that name.
        /// </summary>
        [Category("1. Zieleinstellungen")]
        [TypeConverter(typeof(BelteRel.Solution.Classic.Library.Settings.GetFFEMSK))]
        [DisplayName("Ziel-Eingabehilfe")]
        public string DestEMSK
        {
            get
            {
                return this._destEMSK;
            }
            set
            {
                this._destEMSK = value;
                // Only a non-empty name is looked up, and String.Empty clears the DSN instead. A
                // null value is not equal to String.Empty, so null is passed to the lookup rather
                // than taking the else branch.
                if (this._destEMSK != String.Empty)
                {
                    // The lookup runs on every assignment, even when the same name is assigned
                    // again. Its result overwrites any value written directly to DestEMSKDSN
                    // before it, while a direct write to DestEMSKDSN after this setter wins.
                    this._destEMSKDSN = BelteRel.Solution.Classic.Common.Core.oDev.EMSK_FindDsnByName(value);
                }
                else
                {
                    this._destEMSKDSN = String.Empty;
                }
            }
        }
        private string _destEMSK = String.Empty;

        /// <summary>
        /// Uses the same pattern as DestEMSK, but the name is an activity type that
        /// AKTART_FindDsnByName resolves into DestAKTARTDSN, and an empty name clears that DSN.
        /// </summary>
        [Category("1. Zieleinstellungen")]
        [TypeConverter(typeof(GetFFAktivitaetenarten))]
        [DisplayName("Ziel-Aktivitätenart")]
        public string DestAKTART
        {
            get
            {
                return this._destAKTART;
            }
            set
            {
                this._destAKTART = value;
                if (this._destAKTART != String.Empty)
                {
                    this._destAKTARTDSN = BelteRel.Solution.Classic.Common.Core.oDev.AKTART_FindDsnByName(value);
                }
                else
                {
                    this._destAKTARTDSN = String.Empty;
                }
            }
        }
        private string _destAKTART = String.Empty;

        /// <summary>
        /// Diese Einstellung sorgt dafür, dass bereits veränderte Eingabehilfen richtig übernommen werden.
        /// </summary>
        [Category("1. Zieleinstellungen")]
        [Description("Diese Einstellung sorgt dafür, dass bereits veränderte Eingabehilfen richtig übernommen werden.")]
        [DisplayName("Eingabehilfe aus Objekt/Aktivität?")]
        public bool GetDefaultEMSKFromEstate
        {
            get { return this._getDefaultEMSKFromEstate; }
            set { this._getDefaultEMSKFromEstate = value; }
        }
        /// <summary>
        /// Unlike the other switches in this group, this one starts as true, so a new settings
        /// object has it enabled unless it is turned off.
        /// </summary>
        private bool _getDefaultEMSKFromEstate = true;
        #endregion

        #region Mappingeigenschaften
        /// <summary>
        /// Identifikationsfeld aus Excel
        /// </summary>
        [Category("2. Mapping")]
        [TypeConverter(typeof(GetExcelCols))]
        [DisplayName("Excel ID")]
        [Description("Identifikationsfeld aus Excel")]
        public string ExcelIdentCol
        {
            get { return _excelIdentCol; }
            set { _excelIdentCol = value; }
        }
        private string _excelIdentCol = string.Empty;

        /// <summary>
        /// A plain switch with nothing in its setter. This class does not tie it to ExcelIdentCol,
        /// FFIdentCol or IdStichwort, so any combination of these can be stored.
        /// </summary>
        [Category("2. Mapping")]
        [Description("Automatische Kennung")]
        [DisplayName("Automatische Kennung")]
        public bool AutoKennung
        {
            get { return _autoKennung; }
            set { _autoKennung = value; }
        }
        private bool _autoKennung = false;

        /// <summary>
        /// ID auch ins Stichwort setzen
        /// </summary>
        [Category("2. Mapping")]
        [Description("ID auch ins Stichwort setzen")]
        [DisplayName("ID auch ins Stichwort")]
        public bool IdStichwort
        {
            get { return _idStichwort; }
            set { _idStichwort = value; }
        }
        private bool _idStichwort = false;

        /// <summary>
        /// EArt
        /// </summary>
        [Category("2. Mapping")]
        [Description("EArt des Objektes (0Kauf,1Miete,2Kauf/Miete)")]
        [DisplayName("EArt des Objektes")]
        public int EArt
        {
            // The getter and setter pass values straight through. No range check limits EArt to
            // the three codes in its description, so a value such as 5 or -1 is stored as given.
            get
            {
                return _eArt;
            }
            set { _eArt = value; }
        }
        /// <summary>
        /// 0 is the starting code for a new settings object.
        /// </summary>
        private int _eArt = 0;

        /// <summary>
        /// Identifikationsfeld aus Excel für die automatische Verknüpfung von Objekten.
        /// </summary>
        [Category("2. Mapping")]
        [Description("Identifikationsfeld aus Excel für die automatische Verknüpfung von Objekten.\r\nGilt nur beim Import von Aktivitäten.")]
        [DisplayName("BelteRel ID des Objekts")]
        [TypeConverter(typeof(GetExcelCols))]
        public string ExcelAktToObjCol
        {
            get { return _excelAktToObjCol; }
            set { _excelAktToObjCol = value; }
        }
        private string _excelAktToObjCol = string.Empty;

        /// <summary>
        /// Identifikationsfeld aus BelteRel für die automatische Verknüpfung von Objekten.
        /// </summary>
        [Category("2. Mapping")]
        [Description("Identifikationsfeld aus BelteRel für die automatische Verknüpfung von Objekten.\r\nGilt nur beim Import von Aktivitäten.")]
        [DisplayName("BelteRel ID Feld des Objekts")]
        [TypeConverter(typeof(BelteRel.Solution.Classic.Library.Settings.GetFFFldArtTypAll))]
        public string FfAktToObjCol
        {
            get { return _ffAktToObjCol; }
            // Resolves the chosen field type name into FfAktToObjColDSN through
            // FldArt_FindDsnByName, and an empty name clears it. ExcelAktToObjCol is a separate
            // string; setting one does not change the other.
            set 
            {
                _ffAktToObjCol = value;
                if (this._ffAktToObjCol != String.Empty)
                {
                    this._ffAktToObjColDSN = BelteRel.Solution.Classic.Common.Core.oDev.FldArt_FindDsnByName(value);
                }
                else
                {
                    this._ffAktToObjColDSN = String.Empty;
                }
            }
        }
        private string _ffAktToObjCol = string.Empty;

        /// <summary>
        /// Identifikationsfeld aus BelteRel
        /// </summary>
        [Category("2. Mapping")]
        [Description("Identifikationsfeld aus BelteRel")]
        [DisplayName("BelteRel ID")]
        [TypeConverter(typeof(BelteRel.Solution.Classic.Library.Settings.GetFFFldArtTypAll))]
        public string FFIdentCol
        {
            get 
            { 
                return _fFIdentCol; 
            }
            set 
            { 
                _fFIdentCol = value;
                // Works like FfAktToObjCol and fills FFIdentColDSN. Both use FldArt_FindDsnByName,
                // so choosing the same field name for both gives the same DSN in both companion
                // properties.
                if (this._fFIdentCol != String.Empty)
                {
                    this._fFIdentColDSN = BelteRel.Solution.Classic.Common.Core.oDev.FldArt_FindDsnByName(value);
                }
                else
                {
                    this._fFIdentColDSN = String.Empty;
                }
            }
        }
        private string _fFIdentCol = string.Empty;

        /// <summary>
        /// There is no TypeConverter or Description here. The field initializer creates the list,
        /// so it is empty rather than null on a new instance, but the setter accepts null and
        /// replaces the whole list rather than merging entries.
        /// </summary>
        [Category("2. Mapping")]
        [DisplayName("Quellfelder zu BelteRelfelder")]
        public List<MappingField> MappingFields
        {
            get { return _mappingFields; }
            set { _mappingFields = value; }
        }
        private List<MappingField> _mappingFields = new List<MappingField>();

        /// <summary>
        /// The same rules as MappingFields apply: the list starts empty, and the setter replaces it
        /// as a whole.
        /// </summary>
        [Category("2. Mapping")]
        [DisplayName("Felder für die Intern- oder Betreffzeile")]
        public List<TitleField> TitleFields
        {
            get { return _titleFields; }
            set { _titleFields = value; }
        }
        private List<TitleField> _titleFields = new List<TitleField>();

        /// <summary>
        /// Stored independently of UpdateTitle. This class does not enforce any combination of the
        /// two switches, so this one can be true while UpdateTitle is false.
        /// </summary>
        [Category("2. Mapping")]
        [DisplayName("Intern- oder Betreffzeile nur bei Neuanlage")]
        public bool SetTitleNew
        { 
            get { return this._setTitleNew; }
            set { this._setTitleNew = value; }
        }
        private bool _setTitleNew = false;

        /// <summary>
        /// Wenn ein Objekt neu angelegt wird, wird die in der Spalte eingetragenen Eingabehilfe auf das Objetk angewendet.
        /// </summary>
        [Category("2. Mapping")]
        [Description("Wenn ein Objekt neu angelegt wird, wird die in der Spalte eingetragenen Eingabehilfe auf das Objetk angewendet.")]
        [DisplayName("Eingabehilfe für das Objekt")]
        [TypeConverter(typeof(GetExcelCols))]
        public string ExcelEmskCol
        {
            get { return m_sExcelEmskCol; }
            set { m_sExcelEmskCol = value; }
        }
        private string m_sExcelEmskCol = string.Empty;

        /// <summary>
        /// The third list-valued mapping setting. Like the others it starts empty, and its setter
        /// replaces it as a whole.
        /// </summary>
        [Category("2. Mapping")]
        [DisplayName("Felder zur Indentifizierung des Datensatzes")]
        public List<PrimaryKeyField> PrimaryKeyFields
        {
            get { return _primaryKeyFields; }
            set { _primaryKeyFields = value; }
        }
        private List<PrimaryKeyField> _primaryKeyFields = new List<PrimaryKeyField>();

        /// <summary>
        /// Identifikationsfeld aus Excel
        /// </summary>
        [Category("2. Mapping")]
        [DisplayName("Notiz")]
        [Description("Identifikationsfeld aus Excel")]
        [TypeConverter(typeof(GetExcelCols))]
        public string Notiz
        {
            get { return _notiz; }
            set { _notiz = value; }
        }
        private string _notiz = string.Empty;

        /// <summary>
        /// Sollen die Rechte des Objekts auf die Aktivität übertragen werden?
        /// </summary>
        [Category("2. Mapping")]
        [Description("Sollen die Rechte des Objekts auf die Aktivität übertragen werden?")]
        [DisplayName("Objektrechte auf Aktivität?")]
        public bool SetAKTRightsFromOBJ
        {
            get { return this._setAKTRightsFromOBJ; }
            set { this._setAKTRightsFromOBJ = value; }
        }
        private bool _setAKTRightsFromOBJ = false;

        #endregion

        #region Eigenschaften für Objektdetails
        /// <summary>
        /// Each property in this region stores one spreadsheet column name offered by GetExcelCols.
        /// None of their setters performs a lookup or has a side effect, and all of them start as
        /// an empty string.
        /// </summary>
        [Category("3. Objektspezifische Informationen")]
        [DisplayName("Text Objekt")]
        [TypeConverter(typeof(GetExcelCols))]
        [Description("Identifikationsfeld aus Excel")]
        public string TextObjekt
        {
            get { return this._textObjekt; }
            set { this._textObjekt = value; }
        }
        private string _textObjekt = string.Empty;

        [Category("3. Objektspezifische Informationen")]
        [DisplayName("Text Lage")]
        [Description("Identifikationsfeld aus Excel")]
        [TypeConverter(typeof(GetExcelCols))]
        public string TextLage
        {
            get { return this._textLage; }
            set { this._textLage = value; }
        }
        private string _textLage = string.Empty;

        [Category("3. Objektspezifische Informationen")]
        [DisplayName("Text Ausstattung")]
        [Description("Identifikationsfeld aus Excel")]
        [TypeConverter(typeof(GetExcelCols))]
        public string TextAusstattung
        {
            get { return this._textAusstattung; }
            set { this._textAusstattung = value; }
        }
        private string _textAusstattung = string.Empty;

        [Category("3. Objektspezifische Informationen")]
        [DisplayName("Text Erschließung")]
        [Description("Identifikationsfeld aus Excel")]
        [TypeConverter(typeof(GetExcelCols))]
        public string TextErschliessung
        {
            get { return this._textErschliessung; }
            set { this._textErschliessung = value; }
        }
        private string _textErschliessung = string.Empty;

        [Category("3. Objektspezifische Informationen")]
        [DisplayName("Text Bebaubarkeit")]
        [Description("Identifikationsfeld aus Excel")]
        [TypeConverter(typeof(GetExcelCols))]
        public string TextBebaubarkeit
        {
            get { return this._textBebaubarkeit; }
            set { this._textBebaubarkeit = value; }
        }
        private string _textBebaubarkeit = string.Empty;

        [Category("3. Objektspezifische Informationen")]
        [DisplayName("Text Frei")]
        [Description("Identifikationsfeld aus Excel")]
        [TypeConverter(typeof(GetExcelCols))]
        public string TextFrei
        {
            get { return this._textFrei; }
            set { this._textFrei = value; }
        }
        private string _textFrei = string.Empty;

        [Category("3. Objektspezifische Informationen")]
        [DisplayName("Text Extra1")]
        [Description("Identifikationsfeld aus Excel")]
        [TypeConverter(typeof(GetExcelCols))]
        public string TextExtra1
        {
            get { return this._textExtra1; }
            set { this._textExtra1 = value; }
        }
        private string _textExtra1 = string.Empty;

        [Category("3. Objektspezifische Informationen")]
        [DisplayName("Text Extra2")]
        [Description("Identifikationsfeld aus Excel")]
        [TypeConverter(typeof(GetExcelCols))]
        public string TextExtra2
        {
            get { return this._textExtra2; }
            set { this._textExtra2 = value; }
        }
        private string _textExtra2 = string.Empty;

        [Category("3. Objektspezifische Informationen")]
        [DisplayName("Text Extra3")]
        [Description("Identifikationsfeld aus Excel")]
        [TypeConverter(typeof(GetExcelCols))]
        public string TextExtra3
        {
            get { return this._textExtra3; }
            set { this._textExtra3 = value; }
        }
        private string _textExtra3 = string.Empty;

        [Category("3. Objektspezifische Informationen")]
        [DisplayName("Text Extra4")]
        [Description("Identifikationsfeld aus Excel")]
        [TypeConverter(typeof(GetExcelCols))]
        public string TextExtra4
        {
            get { return this._textExtra4; }
            set { this._textExtra4 = value; }
        }
        private string _textExtra4 = string.Empty;

        /// <summary>
        /// Identifikationsfeld aus Excel
        /// </summary>
        [Category("3. Objektspezifische Informationen")]
        [DisplayName("Abteilung")]
        [Description("Identifikationsfeld aus Excel")]
        [TypeConverter(typeof(GetExcelCols))]
        public string Abteilung
        {
            get { return _abteilung; }
            set { _abteilung = value; }
        }
        private string _abteilung = string.Empty;

        #endregion
        #region Dateiimport

        /// <summary>
        /// The setter does not check QuellPfad, so this switch can be true while the source path is
        /// still empty.
        /// </summary>
        [Category("4. Dateiimport")]
        [DisplayName("Dateien importieren?")]
        [Description("Sollen Dateien nach der Definition des Pfades importiert werden?")]
        public bool DateienImportieren
        {
            get { return this._dateienImportieren; }
            set { this._dateienImportieren = value; }
        }
        private bool _dateienImportieren = false;

        
        [Category("4. Dateiimport")]
        [DisplayName("Verknüpfungen?")]
        [Description("Sollen Dateien nur als Verknüpfung in die Aktivität importiert werden?")]
        public bool AlsVerknuepfungImportieren
        {
            get { return this._alsVerknuepfungImportieren; }
            set { this._alsVerknuepfungImportieren = value; }
        }
        /// <summary>
        /// Starts as true, unlike DateienImportieren, so a new settings object already has this
        /// option switched on.
        /// </summary>
        private bool _alsVerknuepfungImportieren = true;

        /// <summary>
        /// Stored exactly as entered; no check for existence, trailing separator or empty value
        /// happens here.
        /// </summary>
        [Category("4. Dateiimport")]
        [DisplayName("Quellpfad")]
        [Description("In diesem Pfad steht das Hauptverzeichnis für den Dateienimport.\r\nSollte dieses nicht angegeben sein, dann wird auch keine Datei importiert.")]
        public string QuellPfad
        {
            get { return this._quellPfad; }
            set { this._quellPfad = value; }
        }
        private string _quellPfad = string.Empty;

        /// <summary>
        /// A List keeps the order in which entries were added, and that order is what the
        /// description calls important for building the subfolder name.
        /// </summary>
        [Category("4. Dateiimport")]
        [DisplayName("Unterordnerliste")]
        [Description("Anhand der Spalten in dieser Liste wird leerzeichengetrennt der Unterordner zusammengebaut.\r\nACHTUNG: Die Reihenfolge ist sehr wichtig!")]
        public List<ExcelFileimportSubfolderList> UnterordnerListe
        {
            get { return this._unterordnerListe; }
            set { this._unterordnerListe = value; }
        }
        private List<ExcelFileimportSubfolderList> _unterordnerListe = new List<ExcelFileimportSubfolderList>();
        #endregion
         
        #region Terminimport
        /// <summary>
        /// Settings for the schedule import. StartDatum and EndDatum hold column names, not dates,
        /// so nothing here parses them or checks that start comes before end.
        /// </summary>
        [Category("5. Terminimport")]
        [DisplayName("Termin importieren?")]
        [Description("Aktuelle Aktivitätneliste als Kalendertermin mit REAM des Objekts als Teilnehmer importieren?")]
        public bool TerminImport 
        {
            get { return this._terminImport; }
            set { this._terminImport = value; }
        }
        private bool _terminImport = false;

        [Category("5. Terminimport")]
        [DisplayName("Starddatum")]
        [Description("Hier die Excelspalte für das Startdatum angeben")]
        [TypeConverter(typeof(GetExcelCols))]
        public string StartDatum
        {
            get { return this._startDatum; }
            set { this._startDatum = value; }
        }
        private string _startDatum = string.Empty;

        [Category("5. Terminimport")]
        [DisplayName("Enddatum")]
        [Description("Hier die Excelspalte für das Enddatum angeben")]
        [TypeConverter(typeof(GetExcelCols))]
        public string EndDatum
        {
            get { return this._endDatum; }
            set { this._endDatum = value; }
        }
        private string _endDatum = string.Empty;

        /// <summary>
        /// Starts as an empty list and, like the other list settings, is replaced as a whole by its
        /// setter.
        /// </summary>
        [Category("5. Terminimport")]
        [DisplayName("Zusätzliche Merkmale aus BelteRel")]
        [Description("Hier können weitere Merkmale angegeben werdne, die auf alle Termine gelegt werden sollen.")]
        public List<BelteRelCharacteristicFields> BelteRelCharacteristics
        {
            get { return this._belteRelCharacteristics; }
            set { this._belteRelCharacteristics = value; }
        }
        private List<BelteRelCharacteristicFields> _belteRelCharacteristics = new List<BelteRelCharacteristicFields>();

        [Category("5. Terminimport")]
        [DisplayName("Zusätzliche Merkmale aus Excel")]
        [Description("Hier können Spalten aus Excel definiert werden, deren Inhalt als Merkmal auf den importieren Termin gelegt werden soll.\r\nACHTUNG: Die Texte der Spalten werden als neues Merkmal angelegt, falls nicht vorhanden!\r\nDiese werden in den Merkmalsordner 'Excelimport Merkmale' gelegt.")]
        public List<ExcelCharacteristicFields> ExcelCharacteristics
        {
            get { return this._excelCharacteristics; }
            set { this._excelCharacteristics = value; }
        }
        private List<ExcelCharacteristicFields> _excelCharacteristics = new List<ExcelCharacteristicFields>();

        [Category("5. Terminimport")]
        [DisplayName("Ordner für aus Excel importierte Merkmale")]
        [Description("Der Ordnername für die Merkmale. Mit '/' können auch Unterordner angegeben werden.")]
        public string MerkmalsOrdner
        {
            get { return this._merkmalsOrdner; }
            set { this._merkmalsOrdner = value; }
        }
        /// <summary>
        /// The starting folder name matches the one named in the ExcelCharacteristics description.
        /// Assigning another name changes only this instance, and the value is stored as given,
        /// with any '/' left unparsed.
        /// </summary>
        private string _merkmalsOrdner = "Excelimport Merkmale";
        #endregion
        #region Systemeigenschaften
        /// <summary>
        /// Settings under the System category. Those marked ReadOnly(true) cannot be edited in a
        /// property editor, but their public setters still accept any value from code.
        /// </summary>
        [Category("System")]
        [DisplayName("StatusLog aktivieren?")]
        [Description("Soll die Protokollierung in einem Statusprotokoll eingeschaltet werden?")]
        public bool UseStatusLog
        {
            get
            {
                return _useStatusLog;
            }
            set 
            { 
                _useStatusLog = value;
            }
        }
        private bool _useStatusLog = false;

        [Category("System")]
        [DisplayName("Pfad der Exceldatei")]
        [ReadOnly(true)]
        public string ExcelFile
        {
            get { return _excelFile; }
            // Stores the path as given, with no file check. ExcelSheet is not reset, so it can
            // still name a sheet from a previously chosen file.
            set 
            { 
                _excelFile = value;
                GetDestTable cTabelInUse = new GetDestTable();
            }
        }
        private string _excelFile = string.Empty;

        [Category("System")]
        [DisplayName("Sheet der Exceldatei")]
        [ReadOnly(true)]
        public string ExcelSheet
        {
            get { return _excelSheet; }
            set { _excelSheet = value; }
        }
        private string _excelSheet = string.Empty;

        /// <summary>
        /// Normally filled by the DestEMSK setter. A value written here directly is overwritten the
        /// next time DestEMSK is assigned.
        /// </summary>
        [Category("System")]
        [DisplayName("Ziel-Eingabehilfe-DSN")]
        [Description("Wird zu Laufzeit mit dem Wert für Formatierung für diese Feldart gefüllt.")]
        [ReadOnly(true)]
        public string DestEMSKDSN
        {
            get { return _destEMSKDSN; }
            set { _destEMSKDSN = value; }
        }
        private string _destEMSKDSN = string.Empty;

        [Category("System")]
        [Description("Wird zu Laufzeit mit dem Wert für Formatierung für diese Feldart gefüllt.")]
        [DisplayName("Ziel-Aktivitätenart-DSN")]
        [ReadOnly(true)]
        public string DestAKTARTDSN
        {
            // Filled by the DestAKTART setter in the same way, so the last assignment to either
            // property decides its value.
            get { return _destAKTARTDSN; }
            set { _destAKTARTDSN = value; }
        }
        private string _destAKTARTDSN = string.Empty;

        /// <summary>
        /// ID FIELD-DSN
        /// </summary>
        [Category("System")]
        [DisplayName("BelteRel ID DSN")]
        [Description("DSN des ID-Feldes aus BelteRel")]
        [ReadOnly(true)]
        public string FFIdentColDSN
        {
            // Filled by the FFIdentCol setter. An empty FFIdentCol resets it to String.Empty.
            get { return _fFIdentColDSN; }
            set { _fFIdentColDSN = value; }
        }
        private string _fFIdentColDSN = string.Empty;

        /// <summary>
        /// ID FIELD-DSN
        /// </summary>
        [Category("System")]
        [DisplayName("BelteRel ID DSN für Objekt")]
        [Description("DSN des ID-Feldes aus BelteRel")]
        [ReadOnly(true)]
        public string FfAktToObjColDSN
        {
            // The companion of FfAktToObjCol, filled by that property's setter in the same way
            // that FFIdentCol fills FFIdentColDSN.
            get { return _ffAktToObjColDSN; }
            set { _ffAktToObjColDSN = value; }
        }
        private string _ffAktToObjColDSN = string.Empty;

        [Category("System")]
        [DisplayName("Informationsaktivität")]
        [Description("Sobald im Mapping das Feld 'User informieren?' auf 'true' gesetzt wird, wird eine Aktivität generiert, die das ID Feld, den Feldnamen des geänderten Feldes und den neuen Wert beinhaltet. Die dafür benötigte Aktivitätenart ist durch diesen Eintrag eingestellt.")]
        [TypeConverter(typeof(GetFFAktivitaetenarten))]
        public string InfoAKT
        {
            get
            {
                return this._infoAKT;
            }
            // Resolves the activity type name into InfoAKTDSN with the same AKTART lookup that
            // DestAKTART uses, so the two DSNs are equal whenever the two names are equal.
            set
            {
                this._infoAKT = value;
                if (this._infoAKT != String.Empty)
                {
                    this._infoAKTDSN = BelteRel.Solution.Classic.Common.Core.oDev.AKTART_FindDsnByName(value);
                }
                else
                {
                    this._infoAKTDSN = String.Empty;
                }
            }
        }
        private string _infoAKT = string.Empty;

        [Category("System")]
        [DisplayName("Informationsaktivität-DSN")]
        [Description("Wird zu Laufzeit mit dem Wert für Formatierung für diese Feldart gefüllt.")]
        [ReadOnly(true)]
        public string InfoAKTDSN
        {
            // Filled by the InfoAKT setter. A value written here directly is overwritten the next
            // time InfoAKT is assigned.
            get { return this._infoAKTDSN; }
            set { this._infoAKTDSN = value; }
        }
        private string _infoAKTDSN = String.Empty;
        #endregion
    }

    /// <summary>
    /// Converter for DestTable that supplies two fixed table codes. Unlike GetExcelCols, its
    /// Defaults do not depend on any shared static state.
    /// </summary>
    public class GetDestTable : BelteRel.Solution.Classic.Library.Settings.PropertiesDefaultValues
    {
        public GetDestTable()
        {
            this.Defaults = new string[2] { "AKT", "OBJ" };
        }
    }

    /// <summary>
    /// Reads ExcelCols.cols once, in its constructor, and stores the array reference current at
    /// that moment as Defaults. If the columns were never set, Defaults is null. If ExcelCols.cols
    /// is later replaced with a new array, an existing instance keeps the old one.
    /// </summary>
    public class GetExcelCols : BelteRel.Solution.Classic.Library.Settings.PropertiesDefaultValues
    {
        public GetExcelCols()
        {
            this.Defaults = ExcelCols.cols;
        }
    }

    /// <summary>
    /// A single shared slot for the whole application: the last assignment wins for every reader,
    /// whichever settings object made it.
    /// </summary>
    public static class ExcelCols
    {
        /// <summary>
        /// Null until an ImportSettings is built with columns or other code assigns it directly.
        /// </summary>
        public static string[] cols = null;
        /// <summary>
        /// A default sheet name, shared statically like cols. ImportSettings.ExcelSheet is a
        /// separate per-instance value, and setting one does not change the other.
        /// </summary>
        public static string excelTable = "Sheet1$";
    }
}
