/*
 * Holds small property objects for the import setup, pairing Excel source columns with BelteRel
 * fields and characteristics. Their System.ComponentModel attributes (Category, DisplayName,
 * Description, ReadOnly, TypeConverter) let a property grid group, label and edit them. The
 * TypeConverter attribute hands value conversion to the named converter types. Setting a field or
 * characteristic name looks up its DSN at once through Common.Core.oDev, so each DSN property
 * follows its name. Assigning a DSN directly skips that lookup.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelteRel.Solution.Classic.DataImport.Config
{
    /// <summary>
    /// Pairs an Excel column name with the BelteRel name it feeds. Both are set by the constructor
    /// and can be changed later.
    /// </summary>
    public class ExcelBelteRelField
    {
        private string _excel = string.Empty;
        private string _belteRel = string.Empty;

        public ExcelBelteRelField(string excel, string belterel)
        {
            _excel = excel;
            _belteRel = belterel;
        }

        public string Excel
        {
            get { return _excel; }
            set { _excel = value; }
        }

        public string BelteRel
        {
            get { return _belteRel; }
            set { _belteRel = value; }
        }
    }

    /// <summary>
    /// Holds a single BelteRel name, set by the constructor and editable afterwards.
    /// </summary>
    public class BelteRelTitleField
    {
        private string _belteRel = string.Empty;
        public BelteRelTitleField(string belterel)
        {
            _belteRel = belterel;
        }

        public string BelteRel
        {
            get { return _belteRel; }
            set { _belteRel = value; }
        }
    }

    public class TitleField
    {
        private string _field = string.Empty;
        private string _fieldDSN = string.Empty;

        [Category("Felder")]
        [DisplayName("Feld")]
        [TypeConverter(typeof(BelteRel.Solution.Classic.Library.Settings.GetFFFldArtTypAll))]
        public string Field
        {
            get { return _field; }
            // Stores the name first, then resolves its DSN with FldArt_FindDsnByName. An empty
            // name skips the lookup, so FieldDSN keeps the value it already had, which is empty on
            // a new instance.
            set 
            { 
                _field = value;
                if (value != String.Empty)
                    _fieldDSN = Common.Core.oDev.FldArt_FindDsnByName(value);
            }
        }

        /// <summary>
        /// ReadOnly(true) stops the grid from editing this value, which the Field setter fills.
        /// Code can still assign it through the public setter.
        /// </summary>
        [ReadOnly(true)]
        [Category("Information")]
        [DisplayName("Feld DSN")]
        [Description("Wird zu Laufzeit mit der DSN der Feldart gefüllt.")]
        public string FieldDSN
        {
            get { return _fieldDSN; }
            set { _fieldDSN = value; }
        }

    }

    public class PrimaryKeyField
    {
        private string _field = string.Empty;
        private string _fieldDSN = string.Empty;
        private string _source = string.Empty;

        [Category("Felder")]
        [DisplayName("Feld")]
        [TypeConverter(typeof(BelteRel.Solution.Classic.Library.Settings.GetFFFldArtTypAll))]
        public string Name
        {
            get { return _field; }
            // Same lookup as TitleField.Field: an empty name leaves the DSN from an earlier
            // assignment in place.
            set
            {
                _field = value;
                if (value != String.Empty)
                    _fieldDSN = Common.Core.oDev.FldArt_FindDsnByName(value);
            }
        }

        [Category("Felder")]
        [DisplayName("Quelle")]
        [Description("Spalte aus Excel")]
        [TypeConverter(typeof(GetExcelCols))]
        public string Source
        {
            get { return _source; }
            set { _source = value; }
        }

        [ReadOnly(true)]
        [Category("Information")]
        [DisplayName("Feld DSN")]
        [Description("Wird zu Laufzeit mit der DSN der Feldart gefüllt.")]
        public string FieldDSN
        {
            get { return _fieldDSN; }
            set { _fieldDSN = value; }
        }

    }

    public class ExcelFileimportSubfolderList
    {
        private string _source = string.Empty;

        [Category("Felder")]
        [DisplayName("Quelle")]
        [Description("Spalte aus Excel")]
        [TypeConverter(typeof(GetExcelCols))]
        public string Source
        {
            get { return _source; }
            set { _source = value; }
        }
    }

    public class BelteRelCharacteristicFields
    {
	    private string _merkmal = string.Empty;
        private string _merkmalDSN = string.Empty;
	    
        [Category("Merkmal")]
        [DisplayName("Merkmal")]
        [TypeConverter(typeof(BelteRel.Solution.Classic.Library.Settings.GetFFMKM))]
        [Description("Merkmal aus BelteRel")]
        public string Merkmal
        {
            get { return _merkmal; }
            // Uses MKM_FindDsnByName instead of the field lookup. The empty check reads the stored
            // value, which has the same effect as checking value.
            set
            {
                _merkmal = value;
                if (_merkmal != String.Empty)
                    _merkmalDSN = Common.Core.oDev.MKM_FindDsnByName(_merkmal);
            }
        }

        /// <summary>
        /// Has no ReadOnly or Category attribute, so unlike FieldDSN a property grid shows it as
        /// editable.
        /// </summary>
        public string MerkmalDSN
        {
            get { return _merkmalDSN; }
            set { _merkmalDSN = value; }
        }

    }

    public class ExcelCharacteristicFields
    {
        private string _source = string.Empty;

        [Category("Felder")]
        [DisplayName("Quelle")]
        [Description("Spalte aus Excel")]
        [TypeConverter(typeof(GetExcelCols))]
        public string Source
        {
            get { return _source; }
            set { _source = value; }
        }
    }

}
