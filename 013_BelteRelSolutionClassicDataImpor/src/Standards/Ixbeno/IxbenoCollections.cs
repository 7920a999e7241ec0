/*
 * Holds the editable tables that pair import-side price, area and activity types with target CRM
 * types, plus the static lists that feed property-grid dropdowns. Each mapping list is a List of
 * entries with a private id-to-name Hashtable filled through AddItemToHashTable. The ByHash
 * lookups turn an id into a target name through that table and then search the list by that name.
 * The other lookups scan by source id or target name and fall back to the first entry. Setting an
 * entry's source name copies its id from a static table, and setting its target name fetches a
 * record number from the database layer.
 */
using System;
using System.Security.Cryptography;
using System.Collections;
using ADODB;
using ICSharpCode.SharpZipLib.Zip;
using System.ComponentModel;
using System.Windows.Forms;

using static BelteRel.Solution.Classic.Library.Settings;
using BelteRel.Solution.Classic.Common;

namespace BelteRel.Solution.Classic.DataImport.Standards.Ixbeno
{
	#region Preismapping
	
	//Preisfeld
	public class PriceFieldTypeMappings : System.Collections.Generic.List<PriceFieldTypeMapping>
	{
		/// <summary>
		/// Maps a source id to a target type name. It is kept apart from the list contents and is
		/// read only by GetFieldTypeByIxbenoIdByHash.
		/// </summary>
		System.Collections.Hashtable _IdNameHash;

		public PriceFieldTypeMappings()
		{
			this._IdNameHash = new System.Collections.Hashtable();
		}

		/// <summary>
		/// The first value wins: if the key is already present, the new value is dropped without
		/// notice. Re-adding an id therefore cannot change what it resolves to.
		/// </summary>
		public void AddItemToHashTable(string key, string value)
		{
			if(!this._IdNameHash.ContainsKey(key))
				this._IdNameHash.Add(key, value);
		}

		/// <summary>
		/// Resolves in two steps: id to target name through the hash, then target name to entry
		/// through GetFieldTypeByBelteRelName. For example, with hash entry "7" -&gt; "Preis", id
		/// "7" returns the entry whose BelteRelFieldName is "Preis", or entry 0 if none has it.
		/// </summary>
		public PriceFieldTypeMapping GetFieldTypeByIxbenoIdByHash(string id)
		{
			if(string.IsNullOrEmpty(id))
				return new PriceFieldTypeMapping();

			if(id.Trim() == string.Empty)
				return new PriceFieldTypeMapping();

			string  name = this._IdNameHash[id].ToString();
			// An empty stored name skips the name search and returns the first entry directly.
			if(string.IsNullOrEmpty(name))
				return this[0];
			else
				return this.GetFieldTypeByBelteRelName(name);
		}

		/// <summary>
		/// Scans the list for an exact, case-sensitive match on IxbenoFieldID. Blank ids return a
		/// new, empty mapping before the count check, so they never throw even when the list is
		/// empty.
		/// </summary>
		public PriceFieldTypeMapping GetFieldTypeByIxbenoId(string id)
		{
			if(string.IsNullOrEmpty(id))
				return new PriceFieldTypeMapping();

			if(id.Trim() == string.Empty)
				return new PriceFieldTypeMapping();
			if(this.Count == 0)
				throw new Exception("Kein Aktivitätenartmapping vorhanden.");

			foreach(PriceFieldTypeMapping item in this)
			{
				if(item.IxbenoFieldID == id)
					return item;
			}

			// When no id matches, the first entry comes back instead of null. A miss therefore
			// looks the same as a real match on entry 0.
			return this[0];
		}

		/// <summary>
		/// This lookup has no blank check. Any Name, empty included, needs a non-empty list and is
		/// compared by exact, case-sensitive equality; with no match, entry 0 is returned.
		/// </summary>
		public PriceFieldTypeMapping GetFieldTypeByBelteRelName(string Name)
		{
			if(this.Count == 0)
				throw new Exception("Kein Feldartenmapping vorhanden.");

			foreach(PriceFieldTypeMapping item in this)
			{
				if(item.BelteRelFieldName == Name)
					return item;
			}

			return this[0];
		}
	}

	//Preisfeldmapping
	public class PriceFieldTypeMapping
	{
		/// <summary>
		/// The source name and id pair up with the target name and DSN. All four start empty, and
		/// the id and DSN are normally derived by the name setters rather than set directly.
		/// </summary>
		string _ixbenoFieldName = string.Empty;
		string _ixbenoFieldID = string.Empty;

		string _belteRelFieldName = string.Empty;
		string _belteRelFieldDSN = string.Empty;

		[Description("Wird zu Laufzeit mit dem Namen des Quellfeldes gefüllt."), 
		DisplayName("Name"), ReadOnly(true), Category("Feldartenmapping"), Browsable(false)]
		public String Name
		{
			// Builds a display label of the form "source -> target"; with both names empty it is
			// just " -> ".
			get { return this._ixbenoFieldName + " -> " + this._belteRelFieldName; }
		}

		[Description("Feldart aus Ixbeno."), DisplayName("Quell-Feldart"), Category("Feldartenmapping"), TypeConverter(typeof(BelteRel.Solution.Classic.DataImport.Standards.Ixbeno.GetSourcePriceFieldTypes))]
		public string IxbenoFieldName
		{
			get { return this._ixbenoFieldName; }
			set 
			{ 
				// The name is stored before the lookup. An empty name skips the lookup too, so
				// clearing the name keeps the previous id.
				_ixbenoFieldName = value;
				if(value != string.Empty)
				{
					// Reads the shared static table, so that table must be filled before mappings
					// are loaded or edited. The id is stored as the table value's ToString().
					if(SourcePriceFieldTypes.FieldTypeIds.ContainsKey(value))
						this._ixbenoFieldID = SourcePriceFieldTypes.FieldTypeIds[value].ToString();
				}
			}
		}

		[Description("ID der Feldart."), Category("Feldartenmapping"), DisplayName("Quell-Feldart-Id"), ReadOnly(true)]
		public string IxbenoFieldID
		{
			get { return this._ixbenoFieldID; }
			set 
			{ 
				// Assigning the id directly bypasses the name table, so the id and the name can
				// end up disagreeing.
				_ixbenoFieldID = value; 
			}
		}

		[Description("Feldart in BelteRel CRM."), TypeConverter(typeof(BelteRel.Solution.Classic.Library.Settings.GetFFFldArtTypAll)), Category("Feldartenmapping"), DisplayName("Ziel-Feldart")]
		public string BelteRelFieldName
		{
			get { return this._belteRelFieldName; }
			set 
			{ 
				_belteRelFieldName = value;
				if(this._belteRelFieldName != string.Empty)
				{
					// Every non-empty assignment queries the database layer once for the record
					// number. An empty name leaves the previous DSN in place.
					this._belteRelFieldDSN = BelteRel.Solution.Classic.Common.Core.oDev.FldArt_FindDsnByName(value);
				}
			}
		}

		[Description("Datensatznummer der Feldart."), Category("Feldartenmapping"), DisplayName("Ziel-Feldart-DSN"), ReadOnly(true)]
		public string BelteRelFieldDSN
		{
			get { return this._belteRelFieldDSN; }
			set { _belteRelFieldDSN = value; }
		}
	}

	#endregion Preismapping

	#region Flächenmapping
	
	//Flächenfeld
	public class AreaFieldTypeMappings : System.Collections.Generic.List<AreaFieldTypeMapping>
	{
		/// <summary>
		/// Holds the same id-to-name table as the price list, here for area types.
		/// </summary>
		System.Collections.Hashtable _IdNameHash;

		public AreaFieldTypeMappings()
		{
			this._IdNameHash = new System.Collections.Hashtable();
		}

		public void AddItemToHashTable(string key, string value)
		{
			// Duplicate keys are ignored in the same way as in the price list, so the first name
			// stored for an id stays in place.
			if(!this._IdNameHash.ContainsKey(key))
				this._IdNameHash.Add(key, value);
		}

		/// <summary>
		/// Uses the same two-step resolution as the price lookup, ending in this list's
		/// GetFieldTypeByBelteRelName. Blank ids yield a fresh, empty area mapping.
		/// </summary>
		public AreaFieldTypeMapping GetFieldTypeByIxbenoIdByHash(string id)
		{
			if(string.IsNullOrEmpty(id))
				return new AreaFieldTypeMapping();

			if(id.Trim() == string.Empty)
				return new AreaFieldTypeMapping();

			string name = this._IdNameHash[id].ToString();
			// An empty stored name returns entry 0 without searching by name.
			if(string.IsNullOrEmpty(name))
				return this[0];
			else
				return this.GetFieldTypeByBelteRelName(name);
		}

		/// <summary>
		/// Linear match on IxbenoFieldID with the first entry as fallback; blank ids return a new
		/// instance before the empty-list check.
		/// </summary>
		public AreaFieldTypeMapping GetFieldTypeByIxbenoId(string id)
		{
			if(string.IsNullOrEmpty(id))
				return new AreaFieldTypeMapping();

			if(id.Trim() == string.Empty)
				return new AreaFieldTypeMapping();
			if(this.Count == 0)
				throw new Exception("Kein Fächenartenmapping vorhanden.");

			foreach(AreaFieldTypeMapping item in this)
			{
				if(item.IxbenoFieldID == id)
					return item;
			}

			return this[0];
		}

		/// <summary>
		/// Matches the target name exactly and falls back to entry 0. An empty list throws before
		/// any comparison.
		/// </summary>
		public AreaFieldTypeMapping GetFieldTypeByBelteRelName(string Name)
		{
			if(this.Count == 0)
				throw new Exception("Kein Feldartenmapping vorhanden.");

			foreach(AreaFieldTypeMapping item in this)
			{
				if(item.BelteRelFieldName == Name)
					return item;
			}

			return this[0];
		}
	}

	//Flächenfeldmapping
	public class AreaFieldTypeMapping
	{
		string _ixbenoFieldName = string.Empty;
		string _ixbenoFieldID = string.Empty;

		string _belteRelFieldName = string.Empty;
		string _belteRelFieldDSN = string.Empty;

		[Description("Wird zu Laufzeit mit dem Namen des Quellfeldes gefüllt."),
		DisplayName("Name"), ReadOnly(true), Category("Feldartenmapping"), Browsable(false)]
		public String Name
		{
			// Gives the same "source -> target" label as the price mapping and is hidden from the
			// grid.
			get { return this._ixbenoFieldName + " -> " + this._belteRelFieldName; }
		}

		[Description("Feldart aus Ixbeno."), DisplayName("Quell-Feldart"), Category("Feldartenmapping"), TypeConverter(typeof(BelteRel.Solution.Classic.DataImport.Standards.Ixbeno.GetSourceAreaFieldTypes))]
		public string IxbenoFieldName
		{
			get { return this._ixbenoFieldName; }
			set 
			{ 
				_ixbenoFieldName = value;
				if(value != string.Empty)
				{
					// Looks the id up in SourceAreaFieldTypes, the area counterpart of the price
					// table. An unknown or empty name keeps the old id.
					if(SourceAreaFieldTypes.FieldTypeIds.ContainsKey(value))
						this._ixbenoFieldID = SourceAreaFieldTypes.FieldTypeIds[value].ToString();
				}
			}
		}

		[Description("ID der Feldart."), Category("Feldartenmapping"), DisplayName("Quell-Feldart-Id"), ReadOnly(true)]
		public string IxbenoFieldID
		{
			get { return this._ixbenoFieldID; }
			set { _ixbenoFieldID = value; }
		}

		[Description("Feldart in BelteRel CRM."), TypeConverter(typeof(BelteRel.Solution.Classic.Library.Settings.GetFFFldArtTypAll)), Category("Feldartenmapping"), DisplayName("Ziel-Feldart")]
		public string BelteRelFieldName
		{
			get { return this._belteRelFieldName; }
			set 
			{ 
				_belteRelFieldName = value;
				if(this._belteRelFieldName != string.Empty)
				{
					// Uses the same field-type DSN lookup as the price mapping, once per non-empty
					// assignment.
					this._belteRelFieldDSN = BelteRel.Solution.Classic.Common.Core.oDev.FldArt_FindDsnByName(value);
				}
			}
		}

		[Description("Datensatznummer der Feldart."), Category("Feldartenmapping"), DisplayName("Ziel-Feldart-DSN"), ReadOnly(true)]
		public string BelteRelFieldDSN
		{
			get { return this._belteRelFieldDSN; }
			set { _belteRelFieldDSN = value; }
		}
	}

	#endregion Flächenmapping

	#region Aktivitätenartenmapping

	//Aktivitätenart
	public class ActivityTypeMappings : System.Collections.Generic.List<ActivityTypeMapping>
	{
		/// <summary>
		/// Holds the id-to-name table for activity types and is read only by
		/// GetActivityTypeByIxbenoIdByHash.
		/// </summary>
		System.Collections.Hashtable _IdNameHash;

		public ActivityTypeMappings()
		{
			this._IdNameHash = new System.Collections.Hashtable();
		}

		public void AddItemToHashTable(string key, string value)
		{
			if(!this._IdNameHash.ContainsKey(key))
				this._IdNameHash.Add(key, value);
		}

		/// <summary>
		/// Resolves an id to a target activity name, then finds the entry through
		/// GetActivityTypeByBelteRelName. Blank ids return a new, empty mapping.
		/// </summary>
		public ActivityTypeMapping GetActivityTypeByIxbenoIdByHash(string id)
		{
			if(string.IsNullOrEmpty(id))
				return new ActivityTypeMapping();

			if(id.Trim() == string.Empty)
				return new ActivityTypeMapping();

			string name = this._IdNameHash[id].ToString();
			if(string.IsNullOrEmpty(name))
				return this[0];
			else
				return this.GetActivityTypeByBelteRelName(name);
		}

		/// <summary>
		/// Linear match on IxbenoFieldID with the first entry as fallback; blank ids return before
		/// the empty-list check.
		/// </summary>
		public ActivityTypeMapping GetActivityTypeByIxbenoId(string id)
		{
			if(string.IsNullOrEmpty(id))
				return new ActivityTypeMapping();

			if(id.Trim() == string.Empty)
				return new ActivityTypeMapping();

			if(this.Count == 0)
				throw new Exception("Kein Aktivitätenartmapping vorhanden.");

			foreach(ActivityTypeMapping item in this)
			{
				if(item.IxbenoFieldID == id)
					return item;
			}

			return this[0];
		}

		/// <summary>
		/// Matches BelteRelFieldName exactly, returns entry 0 when nothing matches, and throws if
		/// the list is empty.
		/// </summary>
		public ActivityTypeMapping GetActivityTypeByBelteRelName(string Name)
		{
			if(this.Count == 0)
				throw new Exception("Kein Aktivitätenartmapping vorhanden.");

			foreach(ActivityTypeMapping item in this)
			{
				if(item.BelteRelFieldName == Name)
					return item;
			}

			return this[0];
		}
	}

	//Aktivitätenartmapping
	public class ActivityTypeMapping
	{
		string _ixbenoFieldName = string.Empty;
		string _ixbenoFieldID = string.Empty;

		string _belteRelFieldName = string.Empty;
		string _belteRelFieldDSN = string.Empty;

		[Description("Wird zu Laufzeit mit dem Namen des Quellfeldes gefüllt."), 
		DisplayName("Name"), ReadOnly(true), Category("Aktivitätenartenmapping"), Browsable(false)]
		public String Name
		{
			get { return this._ixbenoFieldName + " -> " + this._belteRelFieldName; }
		}

		[Description("Quellaktivitätenart aus Ixbeno."), DisplayName("Quell-Aktivitätenart"), Category("Aktivitätenartenmapping"), TypeConverter(typeof(BelteRel.Solution.Classic.DataImport.Standards.Ixbeno.GetSourceActivityTypes))]
		public string IxbenoFieldName
		{
			get { return this._ixbenoFieldName; }
			set 
			{ 
				_ixbenoFieldName = value;
				if(value != string.Empty)
				{
					// Reads ActivityTypeIds rather than a FieldTypeIds table. The id changes only
					// when the name is found there.
					if(SourceActivityTypes.ActivityTypeIds.ContainsKey(value))
						this._ixbenoFieldID = SourceActivityTypes.ActivityTypeIds[value].ToString();
				}
			}
		}

		[Description("ID der Aktivitätenart."), Category("Aktivitätenartenmapping"), DisplayName("Quell-Aktivitätenart-Id"), ReadOnly(true)]
		public string IxbenoFieldID
		{
			get { return this._ixbenoFieldID; }
			set { _ixbenoFieldID = value; }
		}

		[Description("Zielaktivitätenart in BelteRel CRM."), TypeConverter(typeof(BelteRel.Solution.Classic.Library.Settings.GetFFAktivitaetenarten)), Category("Aktivitätenartenmapping"), DisplayName("Ziel-Aktivitätenart")]
		public string BelteRelFieldName
		{
			get { return this._belteRelFieldName; }
			set 
			{ 
				_belteRelFieldName = value;
				if(this._belteRelFieldName != string.Empty)
				{
					// Gets the target DSN from the activity-type lookup AKTART_FindDsnByName
					// instead of the field-type lookup used by price and area mappings.
					this._belteRelFieldDSN = BelteRel.Solution.Classic.Common.Core.oDev.AKTART_FindDsnByName(value);
				}
			}
		}

		[Description("Datensatznummer der Aktivitätenart."), Category("Aktivitätenartenmapping"), DisplayName("Ziel-Aktivitätenart-DSN"), ReadOnly(true)]
		public string BelteRelFieldDSN
		{
			get { return this._belteRelFieldDSN; }
			set { _belteRelFieldDSN = value; }
		}
	}

	#endregion Aktivitätenartenmapping

	#region Sourcefiles

	///<summary>Artfeld in Impportdaten: Lagestruktur</summary>
#region Lagestruktur
	
	public class GetSourceLageStrukturFieldTypes : BelteRel.Solution.Classic.Library.Settings.PropertiesDefaultValues
	{
		/// <summary>
		/// This dropdown provider copies the array reference held at construction time. The array
		/// must therefore be assigned before the converter is created, and a later reassignment of
		/// FieldTypes is not seen by existing instances.
		/// </summary>
		public GetSourceLageStrukturFieldTypes()
		{
			this.Defaults = SourceLageStrukturFieldTypes.FieldTypes;
		}
	}

	public static class SourceLageStrukturFieldTypes
	{
		/// <summary>
		/// Starts null and empty, and is filled by code outside this class. The same pattern
		/// repeats for each source list below.
		/// </summary>
		public static string[] FieldTypes = null;
		public static Hashtable FieldTypeIds = new Hashtable();
	}

#endregion Lagestruktur

	///<summary>Artfeld in Impportdaten: Geolage</summary>
#region Orte

	public class GetSourceOrteFieldTypes : BelteRel.Solution.Classic.Library.Settings.PropertiesDefaultValues
	{
		public GetSourceOrteFieldTypes()
		{
			// Uses the same pattern as the Lagestruktur provider, taking its values from
			// SourceOrteFieldTypes.
			this.Defaults = SourceOrteFieldTypes.FieldTypes;
		}
	}


	public static class SourceOrteFieldTypes
	{
		public static string[] FieldTypes = null;
		public static Hashtable FieldTypeIds = new Hashtable();
	}

#endregion Orte

	///<summary>Artfeld in Impportdaten: Status</summary>
#region Status

	public class GetSourceStatus : BelteRel.Solution.Classic.Library.Settings.PropertiesDefaultValues
	{
		public GetSourceStatus()
		{
			// Takes its values from SourceStatus.FieldTypes, which stays null until assigned.
			this.Defaults = SourceStatus.FieldTypes;
		}
	}

	public static class SourceStatus
	{
		public static string[] FieldTypes = null;
		public static Hashtable FieldTypeIds = new Hashtable();
	}

#endregion Status

	///<summary>Artfeld in Impportdaten: BKZ</summary>
#region BKZ

	public class GetSourceBKZ : BelteRel.Solution.Classic.Library.Settings.PropertiesDefaultValues
	{
		public GetSourceBKZ()
		{
			// Takes its values from SourceBKZ.FieldTypes, which stays null until assigned.
			this.Defaults = SourceBKZ.FieldTypes;
		}
	}

	public static class SourceBKZ
	{
		public static string[] FieldTypes = null;
		public static Hashtable FieldTypeIds = new Hashtable();
	}
#endregion BKZ

	///<summary>Artfeld in Impportdaten: Infrastruktur</summary>
#region Infrastruktur

	public class GetSourceInfrastrukturFieldTypes : BelteRel.Solution.Classic.Library.Settings.PropertiesDefaultValues
	{
		public GetSourceInfrastrukturFieldTypes()
		{
			// Takes its values from SourceInfrastrukturFieldTypes.FieldTypes.
			this.Defaults = SourceInfrastrukturFieldTypes.FieldTypes;
		}
	}

	public static class SourceInfrastrukturFieldTypes
	{
		public static string[] FieldTypes = null;
		public static Hashtable FieldTypeIds = new Hashtable();
	}

#endregion Infrastruktur

	///<summary>Artfeld in Impportdaten: Extras</summary>
#region Extras

	public class GetSourceExtrasFieldTypes : BelteRel.Solution.Classic.Library.Settings.PropertiesDefaultValues
	{
		public GetSourceExtrasFieldTypes()
		{
			// Takes its values from SourceExtrasFieldTypes.FieldTypes.
			this.Defaults = SourceExtrasFieldTypes.FieldTypes;		}
	}

	public static class SourceExtrasFieldTypes
	{
		public static string[] FieldTypes = null;
		public static Hashtable FieldTypeIds = new Hashtable();
	}

#endregion Extras

#region Objektart

	public class GetSourceObjektartFieldTypes : BelteRel.Solution.Classic.Library.Settings.PropertiesDefaultValues
	{
		public GetSourceObjektartFieldTypes()
		{
			// Takes its values from SourceObjektartFieldTypes.FieldTypes.
			this.Defaults = SourceObjektartFieldTypes.FieldTypes;
		}
	}

	public static class SourceObjektartFieldTypes
	{
		public static string[] FieldTypes = null;
		public static Hashtable FieldTypeIds = new Hashtable();
	}

#endregion Objektart

	///<summary>Artfeld in Impportdaten: GeoLage</summary>
#region GeoLage

	public class GetSourceGeolageFieldTypes : BelteRel.Solution.Classic.Library.Settings.PropertiesDefaultValues
	{
		public GetSourceGeolageFieldTypes()
		{
			// Takes its values from SourceGeolageFieldTypes.FieldTypes.
			this.Defaults = SourceGeolageFieldTypes.FieldTypes;
		}
	}

	public static class SourceGeolageFieldTypes
	{
		public static string[] FieldTypes = null;
		public static Hashtable FieldTypeIds = new Hashtable();
	}

#endregion GeoLage

	///<summary>Artfeld in Impportdaten: Anlass</summary>
#region Reason

	public class GetSourceReasonFieldTypes : BelteRel.Solution.Classic.Library.Settings.PropertiesDefaultValues
	{
		public GetSourceReasonFieldTypes()
		{
			// Takes its values from SourceReasonFieldTypes.FieldTypes.
			this.Defaults = SourceReasonFieldTypes.FieldTypes;
		}
	}

	public static class SourceReasonFieldTypes
	{
		public static string[] FieldTypes = null;
		public static Hashtable FieldTypeIds = new Hashtable();
	}

#endregion Reason

	///<summary>Artfeld in Impportdaten: Preis</summary>
#region Price

	//Liste
	public class GetSourcePriceFieldTypes : BelteRel.Solution.Classic.Library.Settings.PropertiesDefaultValues
	{
		public GetSourcePriceFieldTypes()
		{
			// This is the converter named on PriceFieldTypeMapping.IxbenoFieldName. Its choices
			// should match the keys of SourcePriceFieldTypes.FieldTypeIds, or a picked name will
			// not set an id.
			this.Defaults = SourcePriceFieldTypes.FieldTypes;
		}
	}

	//Felder
	public static class SourcePriceFieldTypes
	{
		public static string[] FieldTypes = null;
		/// <summary>
		/// Source name to id table read by PriceFieldTypeMapping.IxbenoFieldName; a name missing
		/// from it leaves that mapping's id unchanged.
		/// </summary>
		public static Hashtable FieldTypeIds = new Hashtable();
	}

#endregion Price

	///<summary>Artfeld in Impportdaten: Fläche</summary>
#region Area

	//Liste
	public class GetSourceAreaFieldTypes : BelteRel.Solution.Classic.Library.Settings.PropertiesDefaultValues
	{
		public GetSourceAreaFieldTypes()
		{
			// This is the converter named on AreaFieldTypeMapping.IxbenoFieldName. Its choices
			// should match the keys of SourceAreaFieldTypes.FieldTypeIds.
			this.Defaults = SourceAreaFieldTypes.FieldTypes;
		}
	}

	//Felder
	public static class SourceAreaFieldTypes
	{
		public static string[] FieldTypes = null;
		public static Hashtable FieldTypeIds = new Hashtable();
	}

#endregion Area

	///<summary>Artfeld in Impportdaten: Aktivitätenart</summary>
#region Activity

	//Liste
	public class GetSourceActivityTypes : BelteRel.Solution.Classic.Library.Settings.PropertiesDefaultValues
	{
		public GetSourceActivityTypes()
		{
			// Reads ActivityTypes, the activity counterpart of FieldTypes, for
			// ActivityTypeMapping.IxbenoFieldName.
			this.Defaults = SourceActivityTypes.ActivityTypes;
		}
	}

	//Felder
	public static class SourceActivityTypes
	{
		/// <summary>
		/// Starts null. The dropdown array and the name-to-id table are separate, so they must be
		/// filled together to stay consistent.
		/// </summary>
		public static string[] ActivityTypes = null;
		/// <summary>
		/// Source name to id table read by ActivityTypeMapping.IxbenoFieldName.
		/// </summary>
		public static Hashtable ActivityTypeIds = new Hashtable();
	}
#endregion Activity

#region Reason

	public class GetReasonOptionValues : BelteRel.Solution.Classic.Library.Settings.PropertiesDefaultValues
	{
		public GetReasonOptionValues()
		{
			// Unlike the array-backed providers, this one sets Sql to list the option labels of
			// the field type with abbreviation 'Zweck' and TYP 0, sorted by label.
			base.Sql = "Select FLDARTOP.Bezeichnung from FLDART inner join Fldartop on FLDART.DSN = FLDARTOP.FLDART_DSN where FLDART.Kürzel = 'Zweck' and FLDART.TYP = 0 order by bezeichnung";
		}
	}

#endregion Reason

#region Geolage

	public class GetGeolageOptionValues : BelteRel.Solution.Classic.Library.Settings.PropertiesDefaultValues
	{
		public GetGeolageOptionValues()
		{
			// Selects the options of the field type with abbreviation 'Geolage_Bereich', sorted by
			// label.
			base.Sql = "Select FLDARTOP.Bezeichnung from FLDART inner join Fldartop on FLDART.DSN = FLDARTOP.FLDART_DSN where FLDART.Kürzel = 'Geolage_Bereich' and FLDART.TYP = 0 order by bezeichnung";
		}
	}
	
#endregion Geolage

#region Objektart

	public class GetObjektartOptionValues : BelteRel.Solution.Classic.Library.Settings.PropertiesDefaultValues
	{
		public GetObjektartOptionValues()
		{
			// Unlike the other option queries, this one sorts by WERT, so the dropdown follows the
			// stored option values rather than the labels.
			base.Sql = "Select FLDARTOP.Bezeichnung from FLDART inner join Fldartop on FLDART.DSN = FLDARTOP.FLDART_DSN where FLDART.Kürzel = 'Objektart' and FLDART.TYP = 0 order by WERT";
		}
	}
	
#endregion Objektart

#region Extras

	public class GetExtrasOptionValues : BelteRel.Solution.Classic.Library.Settings.PropertiesDefaultValues
	{
		public GetExtrasOptionValues()
		{
			// Lists the option labels of the 'Extras' field type, sorted by label.
			base.Sql = "Select FLDARTOP.Bezeichnung from FLDART inner join Fldartop on FLDART.DSN = FLDARTOP.FLDART_DSN where FLDART.Kürzel = 'Extras' and FLDART.TYP = 0 order by bezeichnung";
		}
	}

#endregion Extras

#region Infrastruktur

	public class GetInfrastrukturOptionValues : BelteRel.Solution.Classic.Library.Settings.PropertiesDefaultValues
	{
		public GetInfrastrukturOptionValues()
		{
			// Lists the option labels of the 'Infrastruktur' field type, sorted by label.
			base.Sql = "Select FLDARTOP.Bezeichnung from FLDART inner join Fldartop on FLDART.DSN = FLDARTOP.FLDART_DSN where FLDART.Kürzel = 'Infrastruktur' and FLDART.TYP = 0 order by bezeichnung";
		}
	}

#endregion Infrastruktur

#region Orte

	public class GetOrteOptionValues : BelteRel.Solution.Classic.Library.Settings.PropertiesDefaultValues
	{
		public GetOrteOptionValues()
		{
			// Filters on the abbreviation 'Geolage', while GetGeolageOptionValues filters on
			// 'Geolage_Bereich'.
			base.Sql = "Select FLDARTOP.Bezeichnung from FLDART inner join Fldartop on FLDART.DSN = FLDARTOP.FLDART_DSN where FLDART.Kürzel = 'Geolage' and FLDART.TYP = 0 order by bezeichnung";
		}
	}

#endregion Orte

#region Lageortstruktur

	public class GetLageStrukturOptionValues : BelteRel.Solution.Classic.Library.Settings.PropertiesDefaultValues
	{
		public GetLageStrukturOptionValues()
		{
			// Lists the option labels of the 'Lagestruktur' field type, sorted by label.
			base.Sql = "Select FLDARTOP.Bezeichnung from FLDART inner join Fldartop on FLDART.DSN = FLDARTOP.FLDART_DSN where FLDART.Kürzel = 'Lagestruktur' and FLDART.TYP = 0 order by bezeichnung";
		}
	}

	#endregion Lageortstruktur

#endregion Sourcefiles
}
