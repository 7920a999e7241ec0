using System;
using static BelteRel.Solution.Classic.Library.Settings;
using System.ComponentModel;

namespace BelteRel.Solution.Classic.DataImport.Config
{
	/// <summary>
	/// Feld für den Mapping-Dialog.
	/// </summary>
	public class MappingField
	{
		/// <summary>
		/// All text fields start empty rather than null, so Destination's empty check and Name's
		/// concatenation work on a new instance.
		/// </summary>
		private string _source = string.Empty;
		private string _destination = string.Empty;
		private string _destinationDSN = string.Empty;
		private bool _isAddress = false;
		private bool _isOption = false;
		private bool _isDate = false;
		private bool _isCurrency = false;
		private bool _isNumber = false;
		private string _format = string.Empty;
		private string _name = string.Empty;
		private bool _addOption = false;
		private bool _setChangeDate = false;
		private bool _informationToUser = false;


		#region [ Eigenschaften ]

		/// <summary>
		/// A parameterless constructor lets the property grid and serializers create entries and
		/// fill them through the setters.
		/// </summary>
		public MappingField()
		{
		}

		/// <summary>
		/// Quelle (Excel)
		/// </summary>
		[Category("Felder")]
		[Description("Spalte aus Excel")]
		[DisplayName("Quelle")]
		[TypeConverter(typeof(GetExcelCols))]
		public string Source
		{
			get { return _source; }
			set { 
				_source = value;
				_name = _source + " -> " + this.Destination;
			}
		}

		/// <summary>
		/// Ziel (BelteRel)
		/// </summary>
		[Category("Felder")]
		[DisplayName("Feld")]
		[TypeConverter(typeof(BelteRel.Solution.Classic.Library.Settings.GetFFFldArtTypAll))]
		public string Destination
		{
			get { return _destination; }
			set {
				_destination = value;
				_name = _source + " -> " + _destination;
				if (_destination != string.Empty)
				{
					// A DSN is looked up only for a non-empty target, so clearing Destination
					// keeps the old DSN too.
					_destinationDSN = BelteRel.Solution.Classic.Common.Core.oDev.FldArt_FindDsnByName(value);
					if (_destinationDSN != string.Empty)
					{
						this.IsAddress = false;
						this.IsOption = false;
						this.IsCurrency = false;
						this.IsNumber = false;
						this.IsDate = false;
						// Flags are cleared only once a DSN is found; an empty target or an
						// unknown name leaves the previous type flags and format in place.
						ADODB.Recordset rst = BelteRel.Solution.Classic.Common.Core.oDev.FldArt_Find("dsn = '" + this.DestinationDSN.Replace("'", "''") + "'");
						// Type and format are taken only when exactly one field type matches the
						// DSN; zero or several rows leave all flags false and Format unchanged.
						if (rst.RecordCount == 1)
						{
							this.Format = rst.Fields["Formatierung"].Value.ToString();
							// TYP is compared as text against the enum's integer value, e.g. an
							// Option type stored as its number string; the appended empty string
							// adds nothing to a ToString result.
							if ((rst.Fields["TYP"].Value.ToString() + "") == ((int)Library.Constants.fieldType.Option).ToString())
								this.IsOption = true;
							if ((rst.Fields["TYP"].Value.ToString() + "") == ((int)Library.Constants.fieldType.Address).ToString())
								this.IsAddress = true;
							// Each type check is independent, so at most one flag is set for a
							// single TYP value.
							if ((rst.Fields["TYP"].Value.ToString() + "") == ((int)Library.Constants.fieldType.DateTime).ToString())
							{
								this.IsDate = true;
								// Upper-case D and Y become lower-case because .NET format strings
								// treat "dd" and "yyyy" as day and year, e.g. "DD.MM.YYYY" becomes
								// "dd.MM.yyyy"; M stays as is since "MM" means month.
								this.Format = this.Format.Replace("D", "d");
								this.Format = this.Format.Replace("Y", "y");
							}
							if ((rst.Fields["TYP"].Value.ToString() + "") == ((int)Library.Constants.fieldType.Currency).ToString())
								this.IsCurrency = true;
							if ((rst.Fields["TYP"].Value.ToString() + "") == ((int)Library.Constants.fieldType.NumberDecimal).ToString())
								this.IsNumber = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Name (wird aus dem Quellfeld im Ziel zusammengesetzt)
		/// </summary>
		[Category("Information")]
		[Description("Wird zu Laufzeit mit dem Namen des Quellfeldes gefüllt.")]
		[DisplayName("Name")]
		[ReadOnly(true)]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Die DSN der Feldart.
		/// </summary>
		[Category("Information")]
		[Description("Wird zu Laufzeit mit der DSN der Feldart gefüllt.")]
		[DisplayName("Feld DSN")]
		[ReadOnly(true)]
		public string DestinationDSN
		{
			set { _destinationDSN = value; }
			get { return _destinationDSN; }
		}

		/// <summary>
		/// Gibt an, ob es sich bei diesem Feld um ein Adressfeld handelt.
		/// </summary>
		[Category("Information")]
		[Description("Wird zu Laufzeit mit der DSN der Feldart gefüllt.")]
		[DisplayName("Adresse?")]
		[ReadOnly(true)]
		public bool IsAddress
		{
			get { return _isAddress; }
			set { _isAddress = value; }
		}

		/// <summary>
		/// Gibt an, ob es sich bei diesem Feld um ein Zahlenfeld handelt.
		/// </summary>
		[Category("Information")]
		[Description("Wird zu Laufzeit mit der DSN der Feldart gefüllt.")]
		[DisplayName("Nummer?")]
		[ReadOnly(true)]
		public bool IsNumber
		{
			get { return _isNumber; }
			set { _isNumber = value; }
		}

		/// <summary>
		/// Gibt an, ob es sich bei diesem Feld um ein Währungsfeld handelt.
		/// </summary>
		[Category("Information")]
		[Description("Wird zu Laufzeit mit der DSN der Feldart gefüllt.")]
		[DisplayName("Währung?")]
		[ReadOnly(true)]
		public bool IsCurrency
		{
			get { return _isCurrency; }
			set { _isCurrency = value; }
		}

		/// <summary>
		/// Gibt an, ob es sich bei diesem Feld um ein Optionswert-Feld handelt.
		/// </summary>
		[Category("Information")]
		[Description("Wird zu Laufzeit mit der DSN der Feldart gefüllt.")]
		[DisplayName("Optionswert?")]
		[ReadOnly(true)]
		public bool IsOption
		{
			get { return _isOption; }
			set { _isOption = value; }
		}

		/// <summary>
		/// Gibt an, ob es sich bei diesem Feld um ein Datumsfeld handelt.
		/// </summary>
		[Category("Information")]
		[Description("Wird zu Laufzeit mit der DSN der Feldart gefüllt.")]
		[DisplayName("Datumswert?")]
		[ReadOnly(true)]
		public bool IsDate
		{
			get { return _isDate; }
			set { _isDate = value; }
		}

		/// <summary>
		/// Das Ausgabeformat.
		/// </summary>
		[Category("Information")]
		[Description("Wird zu Laufzeit mit der DSN der Feldart gefüllt.")]
		[DisplayName("Format")]
		[ReadOnly(true)]
		public string Format
		{
			get { return _format; }
			set { _format = value; }
		}

		/// <summary>
		/// Soll ein Optionsfeld gegebenfalls um einen nicht vorhandenen Eintrag ergänzt werden?
		/// </summary>
		[Category("Sonstiges")]
		[Description("Soll ein Optionsfeld gegebenfalls um einen nicht vorhandenen Eintrag ergänzt werden?")]
		[DisplayName("Option ergänzen?")]
		public bool AddOption
		{
			get { return _addOption; }
			set { _addOption = value; }
		}

		/// <summary>
		/// Gebe das Officer-Feld entsprechend an.
		/// </summary>
		[Category("Sonstiges")]
		[Description("Bei Änderung dieses Feldes den 'Officer' informieren? Dabei wird das Feld 'Change Date' geändert.")]
		[DisplayName("'Change Date' setzen?")]
		public bool SetChangeDate
		{
			get { return _setChangeDate; }
			set { _setChangeDate = value; }
		}

		/// <summary>
		/// Setze bei Feldänderung eine Protokoll-Aktivität?
		/// </summary>
		[Category("Sonstiges")]
		[Description("Soll die Änderung in der Protokollaktivität angezeigt werden?")]
		[DisplayName("User informieren?")]
		public bool InformationToUser
		{
			get { return _informationToUser; }
			set { _informationToUser = value; }
		}		
		#endregion

	}
}
