/*
 * Mapping records that pair a Makler2000 source value with a target record in BelteRel CRM, edited
 * through System.ComponentModel attributes, plus the collections that look them up and static
 * tables of source values. Each Source* static class holds a value array and a name-to-id
 * Hashtable shared by every instance. The matching Get* type copies that array into Defaults when
 * it is constructed, so the array must be assigned before the type is created. Setting a mapping's
 * source name copies the id from the Hashtable, and setting a target name fetches its DSN through
 * oDev. Every lookup on a collection falls back to the first entry when nothing matches.
 */
namespace BelteRel.Solution.Classic.DataImport.Standards.Makler2000 {
	using System;
	using System.Collections;
	using System.ComponentModel;
	using static BelteRel.Solution.Classic.Library.Settings;

	#region kundenstatus mapping
	/// <summary>
	/// Maps a Makler2000 status value, drawn from SourceStatus, to a CRM Merkmal. It keeps the
	/// source id and the target DSN alongside the two names, and the setters keep them in step.
	/// </summary>
	public class MkmStatusMapping {
		private string _Makler2000FieldID = String.Empty;
		private string _makler2000FieldName = String.Empty;
		private string _belteRelMkmName = String.Empty;
		private string _belteRelMkmDSN = String.Empty;

		[Category("Merkmalsmapping")]
		[DisplayName("Name")]
		[Browsable(false)]
		[ReadOnly(true)]
		[Description("Wird zu Laufzeit mit dem Namen des Quellfeldes gefüllt.")]
		public string Name {
			get {
				// Joins source and target names for display, e.g. source "Aktiv" and target
				// "Kunde" give "Aktiv -> Kunde"; with both empty the result is " -> ".
				return _makler2000FieldName + " -> " + _belteRelMkmName;
			}
		}

		[DisplayName("Quell-Merkmal-Id")]
		[Category("Merkmalsmapping")]
		[ReadOnly(true)]
		[Description("ID des Merkmals.")]
		public string Makler2000FieldID {
			get {
				return _Makler2000FieldID;
			}
			set {
				_Makler2000FieldID = value;
			}
		}

		[Category("Merkmalsmapping")]
		[DisplayName("Quell-Merkmal")]
		[TypeConverter(typeof(GetSourceStatus))]
		[Description("Feld aus Makler2000.")]
		public string Makler2000FieldName {
			get {
				return _makler2000FieldName;
			}
			set {
				_makler2000FieldName = value;

				// The id is overwritten only for a non-empty name that is a key in
				// SourceStatus.FieldTypeIds; for an empty or unknown name the id keeps its
				// previous value.
				if (!string.IsNullOrEmpty(value) && SourceStatus.FieldTypeIds.ContainsKey(value)) {
					// Hashtable values are objects, so whatever is stored is converted to its
					// string form, e.g. a stored 7 becomes "7".
					_Makler2000FieldID = SourceStatus.FieldTypeIds[value].ToString();
				}
			}
		}

		[Category("Merkmalsmapping")]
		[DisplayName("Ziel-Merkmal")]
		[Description("Merkmal in BelteRel CRM.")]
		[TypeConverter(typeof(GetFFMKM))]
		public string BelteRelMkmName {
			get {
				return _belteRelMkmName;
			}
			set {
				_belteRelMkmName = value;
				// Only the empty string skips the lookup and leaves the DSN unchanged; a null name
				// still goes to MKM_FindDsnByName.
				if (_belteRelMkmName != String.Empty) {
					_belteRelMkmDSN = BelteRel.Solution.Classic.Common.Core.oDev.MKM_FindDsnByName(_belteRelMkmName);
				}
			}
		}

		[DisplayName("Ziel-Merkmal-DSN")]
		[Description("Datensatznummer des Merkmals.")]
		[Category("Merkmalsmapping")]
		[ReadOnly(true)]
		public string BelteRelMkmDSN {
			get {
				return _belteRelMkmDSN;
			}
			set {
				_belteRelMkmDSN = value;
			}
		}
	}

	/// <summary>
	/// Holds the MkmBenMapping entries and looks them up by source id or by target Merkmal name.
	/// </summary>
	public class MkmBenMappings : System.Collections.Generic.List<MkmBenMapping> {

		public MkmBenMappings() : base() { }

		/// <summary>
		/// A null, empty or whitespace id returns a new blank mapping that is not added to the
		/// list. An empty list throws. Otherwise the first entry in list order with an equal id
		/// wins, and if none matches the first entry comes back. For example, with [A id "3", B id
		/// "5"], "5" gives B and "9" gives A.
		/// </summary>
		public MkmBenMapping GetMkmByMakler2000Id (string id) {
			if (String.IsNullOrEmpty(id)) {
				return new MkmBenMapping();
			}
			// Catches whitespace-only ids such as "  ", which IsNullOrEmpty lets through.
			if (id.Trim() == String.Empty) {
				return new MkmBenMapping();
			}

			if (this.Count == 0) {
				throw (new Exception("Kein Merkmalsmapping vorhanden."));
			}
			foreach (MkmBenMapping mapping in this) {
				if (mapping.Makler2000FieldID == id) {
					return mapping;
				}
			}
			// A caller cannot tell a real match from this fallback except by comparing the
			// returned id.
			return this[0];
		}

		/// <summary>
		/// There is no blank-input guard here, so an empty Name matches the first entry whose
		/// target name is still empty. With no match, the first entry is returned.
		/// </summary>
		public MkmBenMapping GetMkmByBelteRelName (string Name) {
			if (this.Count == 0) {
				throw (new Exception("Kein Merkmalsmapping vorhanden."));
			}
			foreach (MkmBenMapping mapping in this) {
				if (mapping.BelteRelMkmName == Name) {
					return mapping;
				}
			}
			return this[0];
		}

	}

	/// <summary>
	/// Same structure as MkmStatusMapping, but the source names and ids come from SourceBenName.
	/// </summary>
	public class MkmBenMapping {

		private string _Makler2000FieldID = String.Empty;
		private string _makler2000FieldName = String.Empty;
		private string _belteRelMkmName = String.Empty;
		private string _belteRelMkmDSN = String.Empty;

		[DisplayName("Name")]
		[Browsable(false)]
		[ReadOnly(true)]
		[Description("Wird zu Laufzeit mit dem Namen des Quellfeldes gefüllt.")]
		[Category("Merkmalsmapping")]
		public string Name {
			get {
				return _makler2000FieldName + " -> " + _belteRelMkmName;
			}
		}

		[DisplayName("Quell-Merkmal-Id")]
		[ReadOnly(true)]
		[Category("Merkmalsmapping")]
		[Description("ID des Merkmals.")]
		public string Makler2000FieldID {
			get {
				return _Makler2000FieldID;
			}
			set {
				_Makler2000FieldID = value;
			}
		}

		[DisplayName("Quell-Merkmal")]
		[TypeConverter(typeof(GetSourceBenName))]
		[Description("Feld aus Makler2000.")]
		[Category("Merkmalsmapping")]
		public string Makler2000FieldName {
			get {
				return _makler2000FieldName;
			}
			set {
				_makler2000FieldName = value;

				// Source id is taken from SourceBenName.FieldTypeIds only when the name is
				// non-empty and present there.
				if (!string.IsNullOrEmpty(value) && SourceBenName.FieldTypeIds.ContainsKey(value)) {
					_Makler2000FieldID = SourceBenName.FieldTypeIds[value].ToString();
				}
			}
		}

		[TypeConverter(typeof(GetFFMKM))]
		[Description("Merkmal in BelteRel CRM.")]
		[DisplayName("Ziel-Merkmal")]
		[Category("Merkmalsmapping")]
		public string BelteRelMkmName {
			get {
				return _belteRelMkmName;
			}
			set {
				_belteRelMkmName = value;
				if (_belteRelMkmName != String.Empty) {
					// The DSN is refreshed on every non-empty assignment; assigning "" keeps the
					// DSN of the previous target.
					_belteRelMkmDSN = BelteRel.Solution.Classic.Common.Core.oDev.MKM_FindDsnByName(_belteRelMkmName);
				}
			}
		}

		[DisplayName("Ziel-Merkmal-DSN")]
		[Category("Merkmalsmapping")]
		[ReadOnly(true)]
		[Description("Datensatznummer des Merkmals.")]
		public string BelteRelMkmDSN {
			get {
				return _belteRelMkmDSN;
			}
			set {
				_belteRelMkmDSN = value;
			}
		}
	}
	#endregion

	#region Eingabehilfen
	/// <summary>
	/// Holds EmskTypeMapping entries and has a private id-to-name Hashtable that only
	/// AddItemToHashTable writes.
	/// </summary>
	public class EmskTypeMappings : System.Collections.Generic.List<EmskTypeMapping> {
		private Hashtable _IdNameHash;

		public EmskTypeMappings() : base() {
			_IdNameHash = new Hashtable();
		}

		/// <summary>
		/// The first value stored for a key wins, and later calls with the same key are ignored. A
		/// null key makes Hashtable.ContainsKey throw ArgumentNullException.
		/// </summary>
		public void AddItemToHashTable(string key, string value) {
			if (!_IdNameHash.ContainsKey(key)) {
				_IdNameHash.Add(key, value);
			}
		}

		/// <summary>
		/// Works like the other id lookups: blank id gives a new blank mapping, an empty list
		/// throws, and an unmatched id falls back to base[0], which is the same element as this[0].
		/// </summary>
		public EmskTypeMapping GetEstateTypeByMakler2000Id(string id) {
			if (string.IsNullOrEmpty(id)) {
				return new EmskTypeMapping();
			}
			if (id.Trim() == string.Empty) {
				return new EmskTypeMapping();
			}

			if (this.Count == 0) {
				throw (new Exception("Kein Objektartenmapping vorhanden."));
			}
			foreach (EmskTypeMapping mapping in this) {
				if (mapping.Makler2000FieldID == id) {
					return mapping;
				}
			}
			return base[0];
		}

	}
	/// <summary>
	/// Maps a Makler2000 input-help value to three CRM input helps: one for enquiries and one each
	/// for purchase and rental objects. Each has its own DSN, which its name setter fills.
	/// </summary>
	public class EmskTypeMapping {

		/// <summary>
		/// These six fields have no initializer, so they stay null until their setters run.
		/// </summary>
		private string _enqEmskName;
		private string _enqEmskDsn;
		private string _estEmskNameKauf;
		private string _estEmskKaufDsn;
		private string _estEmskNameMiete;
		private string _estEmskMieteDsn;

		private string _estateTypeFldartDsn = String.Empty;
		private string _makler2000FieldName = String.Empty;
		private string _makler2000FieldID = String.Empty;

		public EmskTypeMapping() {
			// Runs for every instance, including the blank ones the collection returns for an
			// empty id, so each construction costs one oDev lookup.
			_estateTypeFldartDsn = BelteRel.Solution.Classic.Common.Core.oDev.FldArt_FindDsnByName("Objektart");
		}

		[Browsable(false)]
		[ReadOnly(true)]
		[Description("Wird zu Laufzeit mit dem Namen des Quellfeldes gefüllt.")]
		[DisplayName("Name")]
		[Category("Objektartennmapping")]
		public string Name {
			get {
				// Uses only the purchase target. While that is still null, string concatenation
				// treats it as empty, e.g. "Wohnung -> ".
				return _makler2000FieldName + " -> " + _estEmskNameKauf;
			}
		}

		[DisplayName("Quell-Eingabehilfe")]
		[TypeConverter(typeof(GetSourceEmskTypes))]
		[Description("Quell-Eingabehilfe aus Makler2000.")]
		[Category("Objektartennmapping")]
		public string Makler2000FieldName {
			get {
				return _makler2000FieldName;
			}
			set {
				_makler2000FieldName = value;
				// Only the empty string is excluded here. A null value passes this test and
				// reaches Hashtable.ContainsKey, which throws ArgumentNullException for a null
				// key.
				if ((value != String.Empty) && SourceEsmkTypes.EsmkTypesIds.ContainsKey(value)) {
					_makler2000FieldID = SourceEsmkTypes.EsmkTypesIds[value].ToString();
				}
			}
		}

		[ReadOnly(true)]
		[Description("ID der Objektart.")]
		[DisplayName("Quell-Objektart-Id")]
		[Category("Objektartennmapping")]
		public string Makler2000FieldID {
			get {
				return _makler2000FieldID;
			}
			set {
				_makler2000FieldID = value;
			}
		}

		[Description("Ziel-Anfrageneingabehilfe in BelteRel CRM.")]
		[TypeConverter(typeof(GetFFEMSKAnf))]
		[Category("Eingabehilfenmapping")]
		[DisplayName("Ziel-Anfrageneingabehilfe")]
		public string EnqEmskName {
			get {
				return _enqEmskName;
			}
			set {
				_enqEmskName = value;
				// No empty check precedes the lookup, so every assignment, "" included, replaces
				// the DSN with whatever EMSK_FindDsnByName returns.
				_enqEmskDsn = BelteRel.Solution.Classic.Common.Core.oDev.EMSK_FindDsnByName(value);
			}
		}

		[Description("Datensatznummer der Anfrageneingabehilfe.")]
		[Category("Eingabehilfenmapping")]
		[DisplayName("Ziel-Anfrageneingabehilfen-DSN")]
		[ReadOnly(true)]
		public string EnqEmskDsn {
			get {
				return _enqEmskDsn;
			}
			set {
				_enqEmskDsn = value;
			}
		}

		[Category("Eingabehilfenmapping")]
		[DisplayName("Ziel-Objekteingabehilfe-Kauf")]
		[TypeConverter(typeof(GetFFEMSKObj))]
		[Description("Ziel-Objekteingabehilfe in BelteRel CRM.")]
		public string EstEmskNameKauf {
			get {
				return _estEmskNameKauf;
			}
			set {
				_estEmskNameKauf = value;
				// The purchase and rental setters each look up their own DSN independently, so
				// setting one never touches the other.
				_estEmskKaufDsn = BelteRel.Solution.Classic.Common.Core.oDev.EMSK_FindDsnByName(value);
			}
		}

		[Category("Eingabehilfenmapping")]
		[DisplayName("Ziel-Objekteingabehilfen-DSN-Kauf")]
		[ReadOnly(true)]
		[Description("Datensatznummer der Objekteingabehilfe.")]
		public string EstEmskKaufDsn {
			get {
				return _estEmskKaufDsn;
			}
			set {
				_estEmskKaufDsn = value;
			}
		}
		[DisplayName("Ziel-Objekteingabehilfe-Miete")]
		[Category("Eingabehilfenmapping")]
		[TypeConverter(typeof(GetFFEMSKObj))]
		[Description("Ziel-Objekteingabehilfe in BelteRel CRM.")]
		public string EstEmskNameMiete {
			get {
				return _estEmskNameMiete;
			}
			set {
				_estEmskNameMiete = value;
				_estEmskMieteDsn = BelteRel.Solution.Classic.Common.Core.oDev.EMSK_FindDsnByName(value);
			}
		}

		[Category("Eingabehilfenmapping")]
		[DisplayName("Ziel-Objekteingabehilfen-DSN-Miete")]
		[ReadOnly(true)]
		[Description("Datensatznummer der Objekteingabehilfe.")]
		public string EstEmskMieteDsn {
			get {
				return _estEmskMieteDsn;
			}
			set {
				_estEmskMieteDsn = value;
			}
		}
	}
	#endregion

	#region objektarten mapping
	/// <summary>
	/// Holds EstateTypeMapping entries and looks them up by Makler2000 id or by CRM estate type.
	/// The private Hashtable keeps the first value added per key.
	/// </summary>
	public class EstateTypeMappings: System.Collections.Generic.List<EstateTypeMapping> {

		private Hashtable _IdNameHash;

		public EstateTypeMappings() : base() {
			_IdNameHash = new Hashtable();
		}

		public void AddItemToHashTable(string key, string value) {
			if (!_IdNameHash.ContainsKey(key)) {
				_IdNameHash.Add(key, value);
			}
		}

		/// <summary>
		/// Same rules as the other id lookups: blank or whitespace id gives a new blank mapping, an
		/// empty list throws, and no match returns this[0].
		/// </summary>
		public EstateTypeMapping GetEstateTypeByMakler2000Id (string id) {
			if (string.IsNullOrEmpty(id)) {
				return new EstateTypeMapping();
			}
			if (id.Trim() == String.Empty) {
				return new EstateTypeMapping();
			}

			if (this.Count == 0) {
				throw(new Exception("Kein Objektartenmapping vorhanden."));
			}
			foreach(EstateTypeMapping mapping in this) {
				if (mapping.Makler2000FieldID == id) {
					return mapping;
				}
			}
			return this[0];
		}

		/// <summary>
		/// Compares against the CRM-side EstateType, not the source name. An empty list throws, and
		/// no match returns the first entry.
		/// </summary>
		public EstateTypeMapping GetEstateTypeByBelteRelName (string Name) {
			if (this.Count == 0) {
				throw (new Exception("Kein Aktivitätenartmapping vorhanden."));
			}
			foreach (EstateTypeMapping mapping in this) {
				if (mapping.EstateType == Name) {
					return mapping;
				}
			}
			return this[0];
		}
	}


	/// <summary>
	/// Maps a Makler2000 estate type to an option of the CRM field kind "Objektart". The
	/// constructor fetches that field kind's DSN, and the EstateType setter needs it to resolve the
	/// option's DSN.
	/// </summary>
	public class EstateTypeMapping {

		private string _estateTypeFldartDsn = String.Empty;
		private string _makler2000FieldName = String.Empty;
		private string _makler2000FieldID = String.Empty;
		private string _estateType = String.Empty;
		private string _estateTypeDSN = String.Empty;

		public EstateTypeMapping() {
			// This must run before EstateType is set, since FldArtOp_FindDsnByName searches
			// options within this field kind's DSN.
			_estateTypeFldartDsn = BelteRel.Solution.Classic.Common.Core.oDev.FldArt_FindDsnByName("Objektart");
		}

		[Browsable(false)]
		[Description("Wird zu Laufzeit mit dem Namen des Quellfeldes gefüllt.")]
		[DisplayName("Name")]
		[Category("Objektartennmapping")]
		[ReadOnly(true)]
		public string Name {
			get {
				return _makler2000FieldName + " -> " + _estateType;
			}
		}

		[TypeConverter(typeof(GetSourceEstateTypes))]
		[Category("Objektartennmapping")]
		[Description("Quell-Objektart aus Makler2000.")]
		[DisplayName("Quell-Objektart")]
		public string Makler2000FieldName {
			get {
				return _makler2000FieldName;
			}
			set {
				_makler2000FieldName = value;
				// Only the empty string is excluded; the id is copied from
				// SourceEstateTypes.EstateTypesIds only when the name is a key there.
				if ((value != String.Empty) && SourceEstateTypes.EstateTypesIds.ContainsKey( value)) {
					_makler2000FieldID = SourceEstateTypes.EstateTypesIds[value].ToString();
				}
			}
		}

		[DisplayName("Quell-Objektart-Id")]
		[ReadOnly(true)]
		[Description("ID der Objektart.")]
		[Category("Objektartennmapping")]
		public string Makler2000FieldID {
			get {
				return _makler2000FieldID;
			}
			set {
				_makler2000FieldID = value;
			}
		}

		[Category("Objektartennmapping")]
		[TypeConverter(typeof(GetObjektartOptions))]
		[Description("ZielObjektart in BelteRel CRM.")]
		[DisplayName("Ziel-Objektart")]
		public string EstateType {
			get {
				return _estateType;
			}
			set {
				_estateType = value;
				if (_estateType != String.Empty) {
					// The option is looked up by name within the Objektart field kind, not across
					// all field kinds.
					_estateTypeDSN = BelteRel.Solution.Classic.Common.Core.oDev.FldArtOp_FindDsnByName(_estateTypeFldartDsn, _estateType);
				}
			}
		}

		[DisplayName("Ziel-Objektart-DSN")]
		[ReadOnly(true)]
		[Description("Datensatznummer der Objektart.")]
		[Category("Objektartennmapping")]
		public string EstateTypeDSN {
			get {
				return _estateTypeDSN;
			}
			set {
				_estateTypeDSN = value;
			}
		}
	}
	#endregion

	#region Detailfeldermapping

	/// <summary>
	/// Holds DetailFieldMapping entries, which map Makler2000 criteria to CRM field kinds.
	/// </summary>
	public class DetailFieldMappings : System.Collections.Generic.List<DetailFieldMapping> {

		public DetailFieldMappings() : base() { }

		/// <summary>
		/// Blank or whitespace id gives a new blank mapping, an empty list throws, and no match
		/// returns the first entry.
		/// </summary>
		public DetailFieldMapping GetDetailFieldByMakler2000Id (string id) {
			if (String.IsNullOrEmpty(id)) {
				return new DetailFieldMapping();
			}
			if (id.Trim() == String.Empty) {
				return new DetailFieldMapping();
			}

			if (this.Count == 0) {
				throw (new Exception("Kein Merkmalsmapping vorhanden."));
			}
			foreach (DetailFieldMapping mapping in this) {
				if (mapping.Makler2000FieldID == id) {
					return mapping;
				}
			}
			return this[0];
		}

		/// <summary>
		/// Matches on the CRM field name; with no match, the first entry is returned.
		/// </summary>
		public DetailFieldMapping GetDetailFieldByBelteRelName (string Name) {
			if (this.Count == 0) {
				throw (new Exception("Kein Detailfieldsmapping vorhanden."));
			}
			foreach (DetailFieldMapping mapping in this) {
				if (mapping.BelteRelFieldName == Name) {
					return mapping;
				}
			}
			return this[0];
		}
	}


	/// <summary>
	/// Maps a Makler2000 criterion from SourceKrits to a CRM field kind, keeping the source id and
	/// the target DSN.
	/// </summary>
	public class DetailFieldMapping {

		private string _Makler2000FieldID = String.Empty;
		private string _makler2000FieldName = String.Empty;
		private string _belteRelFieldName = String.Empty;
		private string _belteRelFieldDSN = String.Empty;

		[Description("Wird zu Laufzeit mit dem Namen des Quellfeldes gefüllt.")]
		[Browsable(false)]
		[Category("Detailfeldermapping")]
		[ReadOnly(true)]
		[DisplayName("Name")]
		public string Name {
			get {
				return _makler2000FieldName + " -> " + _belteRelFieldName;
			}
		}

		[Description("ID des Kriteriums.")]
		[ReadOnly(true)]
		[Category("Detailfeldermapping")]
		[DisplayName("Quell-Kriterium-Id")]
		public string Makler2000FieldID {
			get {
				return _Makler2000FieldID;
			}
			set {
				_Makler2000FieldID = value;
			}
		}

		[TypeConverter(typeof(GetSourceKrits))]
		[Description("Feld aus Makler2000.")]
		[DisplayName("Quell-Kriterium")]
		[Category("Detailfeldermapping")]
		public string Makler2000FieldName {
			get {
				return _makler2000FieldName;
			}
			set {
				_makler2000FieldName = value;

				// The id follows the name only for non-empty names present in
				// SourceKrits.FieldTypeIds.
				if (!string.IsNullOrEmpty(value) && SourceKrits.FieldTypeIds.ContainsKey(value)) {
					_Makler2000FieldID = SourceKrits.FieldTypeIds[value].ToString();
				}
			}
		}

		[DisplayName("Ziel-Feldart")]
		[Category("Detailfeldermapping")]
		[TypeConverter(typeof(GetFFFldArtTypObj))]
		[Description("Feldart in BelteRel CRM.")]
		public string BelteRelFieldName {
			get {
				return _belteRelFieldName;
			}
			set {
				_belteRelFieldName = value;
				if (_belteRelFieldName != String.Empty) {
					// The field kind is looked up by name alone, with no parent DSN, unlike the
					// option lookup in EstateTypeMapping.
					_belteRelFieldDSN = BelteRel.Solution.Classic.Common.Core.oDev.FldArt_FindDsnByName(value);
				}
			}
		}

		[ReadOnly(true)]
		[Description("Datensatznummer der Feldart.")]
		[DisplayName("Ziel-Feldart-DSN")]
		[Category("Detailfeldermapping")]
		public string BelteRelFieldDSN {
			get {
				return _belteRelFieldDSN;
			}
			set {
				_belteRelFieldDSN = value;
			}
		}
	}
	#endregion

	#region Hauptflächenmapping

	/// <summary>
	/// Holds MainAreaMapping entries, one per Makler2000 estate type, naming the CRM area field for
	/// that type.
	/// </summary>
	public class MainAreaMappings : System.Collections.Generic.List<MainAreaMapping> {

		public MainAreaMappings() {
		}

		/// <summary>
		/// There is no blank-input guard. An empty list throws, the first entry with an equal
		/// EstateType wins, and otherwise the first entry is returned.
		/// </summary>
		public MainAreaMapping GetMainAreaFieldNameByEstateType(string esateType) {
			if (this.Count == 0){
				throw(new Exception("Kein MainAreafieldsmapping vorhanden."));
			}

			foreach (MainAreaMapping mapping in this){
				if (mapping.EstateType == esateType){
					return mapping;
				}
			}
			return this[0];
		}
	}

	/// <summary>
	/// Keys on the Makler2000 estate-type name itself, with no id, and stores the CRM field kind
	/// plus its DSN.
	/// </summary>
	public class MainAreaMapping {
		private string _estateType = String.Empty;
		private string _belteRelFieldName = String.Empty;
		private string _belteRelFieldDSN = String.Empty;

		[Description("Wird zu Laufzeit mit dem Namen des Quellfeldes gefüllt.")]
		[Browsable(false)]
		[Category("Hauptflächenmapping")]
		[ReadOnly(true)]
		[DisplayName("Name")]
		public string Name {
			get {
				return _estateType + " -> " + _belteRelFieldName;
			}
		}

		[Description("Objektart in Makler2000.")]
		[TypeConverter(typeof(GetSourceEstateTypes))]
		[Category("Hauptflächenmapping")]
		[DisplayName("Objektart")]
		public string EstateType {
			get {
				return _estateType;
			}
			set {
				// A plain store: unlike the source-name setters elsewhere, no id is looked up.
				_estateType = value;
			}
		}

		[TypeConverter(typeof(GetFFFldArtOnlyAreas))]
		[Description("Feldart in BelteRel CRM.")]
		[DisplayName("Ziel-Feldart")]
		[Category("Hauptflächenmapping")]
		public string BelteRelFieldName {
			get {
				return _belteRelFieldName;
			}
			set {
				_belteRelFieldName = value;
				if (_belteRelFieldName != String.Empty) {
					// An empty name keeps the previous DSN; any other value refreshes it from
					// FldArt_FindDsnByName.
					_belteRelFieldDSN = BelteRel.Solution.Classic.Common.Core.oDev.FldArt_FindDsnByName(value);
				}
			}
		}

		[Description("Datensatznummer der Feldart.")]
		[ReadOnly(true)]
		[Category("Hauptflächenmapping")]
		[DisplayName("Ziel-Feldart-DSN")]
		public string BelteRelFieldDSN{ 
			get {
				return _belteRelFieldDSN;
			}
			set {
				_belteRelFieldDSN = value;
			}
		}

	}
	#endregion

	#region auswahllisten für mapping
	/// <summary>
	/// Each Get* type here copies a static array into Defaults at construction. An instance created
	/// while the array is still null receives null, and later changes to the static field do not
	/// reach an existing instance.
	/// </summary>
	public  class GetSourceActivityTypes : PropertiesDefaultValues {

		public GetSourceActivityTypes() : base() {
			this.Defaults = SourceActivityTypes.ActivityTypes;
		}
	}

	/// <summary>
	/// Static, so a single array and Hashtable are shared by all mappings and converter instances
	/// in the process.
	/// </summary>
	public static class SourceActivityTypes {
		public static String[]	ActivityTypes = null;
		public static System.Collections.Hashtable ActivityTypeIds = new Hashtable();
	}


	public class GetSourceEmskTypes : PropertiesDefaultValues {

		public GetSourceEmskTypes() : base() {
			this.Defaults = SourceEsmkTypes.EsmkTypes;
		}
	}

	/// <summary>
	/// Read by EmskTypeMapping.Makler2000FieldName to resolve ids and by GetSourceEmskTypes for the
	/// value list.
	/// </summary>
	public static class SourceEsmkTypes {
		public static String[] EsmkTypes = null;
		public static System.Collections.Hashtable EsmkTypesIds = new Hashtable();
	}

	public class GetSourceEstateTypes : PropertiesDefaultValues {

		public GetSourceEstateTypes() : base() {
			this.Defaults = SourceEstateTypes.EstateTypes;
		}
	}

	/// <summary>
	/// Used by EstateTypeMapping for id resolution. Its value list also serves
	/// MainAreaMapping.EstateType through GetSourceEstateTypes.
	/// </summary>
	public static class SourceEstateTypes {
		public static String[] EstateTypes = null;
		public static System.Collections.Hashtable EstateTypesIds = new Hashtable();
	}

	public class GetObjektartOptions: GetFFFldArtTypOptionValues {

		public GetObjektartOptions() : base() {
			// Selects the option labels of the active field kind with kürzel 'Objektart' and TYP
			// 0, sorted by label; this is the list EstateTypeMapping.EstateType offers.
			Sql = "Select FLDARTOP.Bezeichnung from FLDART inner join Fldartop on FLDART.DSN = FLDARTOP.FLDART_DSN where FLDART.Aktiv = 1 and FLDART.TYP = 0";
			Sql += " and fldart.kürzel='Objektart' order by bezeichnung";
		}
	}

	public class GetFFFldArtTypObjAnf: GetFFFldArtTypAll {

		public GetFFFldArtTypObjAnf() : base() {
			// Restricts to active field kinds flagged for both enquiries (anf) and objects (obj).
			Sql = "Select kürzel from Fldart where aktiv = 1 and anf = 1 and obj = 1";
			Sql += " order by kürzel";
		}
	}


	public class GetFFFldArtTypObj : GetFFFldArtTypAll {

		public GetFFFldArtTypObj() : base() {
			Sql = "Select kürzel from Fldart where aktiv = 1 and obj = 1";
			Sql += " order by kürzel";
		}
	}


	public class GetFFFldArtOnlyAreas : GetFFFldArtTypAll {

		public GetFFFldArtOnlyAreas() : base() {
			// LIKE '%fl%' matches any kürzel containing "fl" anywhere. Unlike the queries above,
			// this one has no aktiv filter.
			Sql = "Select kürzel from Fldart where obj = 1";
			Sql += " and kürzel like '%fl%' order by kürzel";
		}
	}

	public class GetSourceKrits : PropertiesDefaultValues {

		public GetSourceKrits() : base() {
			this.Defaults = SourceKrits.FieldTypes;
		}
	}

	/// <summary>
	/// Read by DetailFieldMapping to turn a criterion name into its id.
	/// </summary>
	public static class SourceKrits {
		public static String[] FieldTypes = null;
		public static System.Collections.Hashtable FieldTypeIds = new Hashtable();
	}
	
	public class GetSourceAdrTyp : PropertiesDefaultValues {

		public GetSourceAdrTyp() : base() {
			this.Defaults = SourceAdrTyp.FieldTypes;
		}
	}

	/// <summary>
	/// Follows the same array-plus-Hashtable pattern as the other Source* classes and starts with a
	/// null array.
	/// </summary>
	public static class SourceAdrTyp {
		public static String[] FieldTypes = null;
		public static System.Collections.Hashtable FieldTypeIds = new Hashtable();
	}
	
	public class GetSourceBranche : PropertiesDefaultValues {

		public GetSourceBranche() : base() {
			this.Defaults = SourceBranche.FieldTypes;
		}
	}

	public static class SourceBranche {
		public static String[] FieldTypes = null;
		public static System.Collections.Hashtable FieldTypeIds = new Hashtable();
	}
	
	public class GetSourceFunktion : PropertiesDefaultValues {

		public GetSourceFunktion() : base() {
			this.Defaults = SourceFunktion.FieldTypes;
		}
	}

	public static class SourceFunktion {
		public static String[] FieldTypes = null;
		public static System.Collections.Hashtable FieldTypeIds = new Hashtable();
	}
	
	public class GetSourceGruppe : PropertiesDefaultValues {

		public GetSourceGruppe() : base() {
			this.Defaults = SourceGruppe.FieldTypes;
		}
	}

	public static class SourceGruppe {
		public static String[] FieldTypes = null;
		public static System.Collections.Hashtable FieldTypeIds = new Hashtable();
	}
	
	public class GetSourceKndKz : PropertiesDefaultValues {

		public GetSourceKndKz() : base() {
			this.Defaults = SourceKndKz.FieldTypes;
		}
	}

	public static class SourceKndKz {
		public static String[] FieldTypes = null;
		public static System.Collections.Hashtable FieldTypeIds = new Hashtable();
	}

	public class GetSourceStatus : PropertiesDefaultValues {

		public GetSourceStatus() : base() {
			this.Defaults = SourceStatus.FieldTypes;
		}
	}

	/// <summary>
	/// Read by MkmStatusMapping for its source values and ids.
	/// </summary>
	public static class SourceStatus {
		public static String[] FieldTypes = null;
		public static System.Collections.Hashtable FieldTypeIds = new Hashtable();
	}

	public class GetSourceQuelle : PropertiesDefaultValues {

		public GetSourceQuelle() : base() {
			this.Defaults = SourceQuelle.FieldTypes;
		}
	}

	public static class SourceQuelle {
		public static String[] FieldTypes = null;
		public static System.Collections.Hashtable FieldTypeIds = new Hashtable();
	}

	public class GetSourceBenName : PropertiesDefaultValues {

		public GetSourceBenName() : base() {
			this.Defaults = SourceBenName.FieldTypes;
		}
	}

	/// <summary>
	/// Read by MkmBenMapping for its source values and ids.
	/// </summary>
	public static class SourceBenName {
		public static String[] FieldTypes = null;
		public static System.Collections.Hashtable FieldTypeIds = new Hashtable();
	}

	#endregion
}
