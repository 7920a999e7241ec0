/*
 * Loads field, characteristic, input-aid and activity-type mappings from two XML map files and
 * answers name lookups from them. LoadImportMapping turns each pair into an Extern-to-Intern
 * lookup, and LoadExportMapping into Intern-to-Extern. Both read the standard file xmlFFImport.map
 * first and the named map second, so the named map's entries override. The four lookups are static
 * and serve the whole process until the next load. Each Map method returns its key unchanged while
 * no mapping is loaded.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Xml.Serialization;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model {
	/// <summary>
	/// Mapping-File von/nach BelteRel.
	/// </summary>
	public class FFMapping : GenericXmlFile<FFMapping> {
		#region Data
		/// <summary>
		/// The two instances read by the last load; only their lists are used, to fill the static
		/// lookups.
		/// </summary>
		private static FFMapping _stdMapping;
		private static FFMapping _userMapping;
		/// <summary>
		/// Lists filled from the map file by LoadXml; each Map pairs an Intern and an Extern name.
		/// </summary>
		public List<Map> FieldMapping = new List<Map>();
		public List<Map> CharacteristicMapping = new List<Map>();
		public List<Map> InputAidsMapping = new List<Map>();
		public List<Map> ActivityTypesMapping = new List<Map>();
		/// <summary>
		/// StringDictionary lookups ignore the key's case, and a missing key reads as null.
		/// </summary>
		private static StringDictionary _fieldDict;
		private static StringDictionary _characteristicDict;
		private static StringDictionary _inputAidsDict;
		private static StringDictionary _activityTypesDict;
		#endregion Data

		#region Methods
		/// <summary>
		/// Once a mapping is loaded, a null or empty key maps to an empty string, which also keeps
		/// a null key away from the StringDictionary indexer. A mapped value that is empty also
		/// falls back to the key, while the other Map methods fall back only on null.
		/// </summary>
		public static string MapField(string key) {
			if (_fieldDict == null) return key;
			if (string.IsNullOrEmpty(key)) return "";

			string value = _fieldDict[key];
			if (string.IsNullOrEmpty(value)) return key;
			return value;
		}
		public static string MapCharacteristic(string key) {
			if (_characteristicDict == null) return key;
			if (string.IsNullOrEmpty(key)) return "";

			string value = _characteristicDict[key];
			if (value == null) return key;
			return value;
		}
		public static string MapInputAids(string key) {
			if (_inputAidsDict == null) return key;
			if (string.IsNullOrEmpty(key)) return "";

			string value = _inputAidsDict[key];
			if (value == null) return key;
			return value;
		}
		public static string MapActivityType(string key) {
			if (_activityTypesDict == null) return key;
			if (string.IsNullOrEmpty(key)) return "";

			string value = _activityTypesDict[key];
			if (value == null) return key;
			return value;
		}

		/// <summary>
		/// Export direction: keys are Intern names and values Extern names. Pairs with either side
		/// empty are skipped, and a later pair with the same key replaces the earlier one. Example:
		/// a standard pair Ort→City and a user pair Ort→Town leave Ort mapped to Town.
		/// </summary>
		public static void LoadExportMapping(string path, string exportName) {
			_stdMapping = LoadXml(path + "\\xmlFFImport.map");
			_userMapping = LoadXml(path + "\\" + exportName + ".map");

			_characteristicDict = new StringDictionary();
			foreach (var map in _stdMapping.CharacteristicMapping) {
				if (!string.IsNullOrEmpty(map.Extern) && !string.IsNullOrEmpty(map.Intern)) {
					_characteristicDict[map.Intern] = map.Extern;
				}
			}
			foreach (var map in _userMapping.CharacteristicMapping) {
				if (!string.IsNullOrEmpty(map.Extern) && !string.IsNullOrEmpty(map.Intern)) {
					_characteristicDict[map.Intern] = map.Extern;
				}
			}

			_fieldDict = new StringDictionary();
			foreach (var map in _stdMapping.FieldMapping) {
				if (!string.IsNullOrEmpty(map.Extern) && !string.IsNullOrEmpty(map.Intern)) {
					_fieldDict[map.Intern] = map.Extern;
				}
			}
			foreach (var map in _userMapping.FieldMapping) {
				if (!string.IsNullOrEmpty(map.Extern) && !string.IsNullOrEmpty(map.Intern)) {
					_fieldDict[map.Intern] = map.Extern;
				}
			}

			_inputAidsDict = new StringDictionary();
			foreach (var map in _stdMapping.InputAidsMapping) {
				if (!string.IsNullOrEmpty(map.Extern) && !string.IsNullOrEmpty(map.Intern)) {
					_inputAidsDict[map.Intern] = map.Extern;
				}
			}
			foreach (var map in _userMapping.InputAidsMapping) {
				if (!string.IsNullOrEmpty(map.Extern) && !string.IsNullOrEmpty(map.Intern)) {
					_inputAidsDict[map.Intern] = map.Extern;
				}
			}

			_activityTypesDict = new StringDictionary();
			foreach (var map in _stdMapping.ActivityTypesMapping) {
				if (!string.IsNullOrEmpty(map.Extern) && !string.IsNullOrEmpty(map.Intern)) {
					_activityTypesDict[map.Intern] = map.Extern;
				}
			}
			foreach (var map in _userMapping.ActivityTypesMapping) {
				if (!string.IsNullOrEmpty(map.Extern) && !string.IsNullOrEmpty(map.Intern)) {
					_activityTypesDict[map.Intern] = map.Extern;
				}
			}
		}
		/// <summary>
		/// Same steps as LoadExportMapping with the direction reversed, so the keys are Extern
		/// names. Both loads replace all four lookups, so only the most recent one is in effect.
		/// </summary>
		public static void LoadImportMapping(string path, string importName) {
			_stdMapping = LoadXml(path + "\\xmlFFImport.map");
			_userMapping = LoadXml(path + "\\" + importName + ".map");

			_characteristicDict = new StringDictionary();
			foreach (var map in _stdMapping.CharacteristicMapping) {
				if (!string.IsNullOrEmpty(map.Extern) && !string.IsNullOrEmpty(map.Intern)) {
					_characteristicDict[map.Extern] = map.Intern;
				}
			}
			foreach (var map in _userMapping.CharacteristicMapping) {
				if (!string.IsNullOrEmpty(map.Extern) && !string.IsNullOrEmpty(map.Intern)) {
					_characteristicDict[map.Extern] = map.Intern;
				}
			}

			_fieldDict = new StringDictionary();
			foreach (var map in _stdMapping.FieldMapping) {
				if (!string.IsNullOrEmpty(map.Extern) && !string.IsNullOrEmpty(map.Intern)) {
					_fieldDict[map.Extern] = map.Intern;
				}
			}
			foreach (var map in _userMapping.FieldMapping) {
				if (!string.IsNullOrEmpty(map.Extern) && !string.IsNullOrEmpty(map.Intern)) {
					_fieldDict[map.Extern] = map.Intern;
				}
			}

			_inputAidsDict = new StringDictionary();
			foreach (var map in _stdMapping.InputAidsMapping) {
				if (!string.IsNullOrEmpty(map.Extern) && !string.IsNullOrEmpty(map.Intern)) {
					_inputAidsDict[map.Extern] = map.Intern;
				}
			}
			foreach (var map in _userMapping.InputAidsMapping) {
				if (!string.IsNullOrEmpty(map.Extern) && !string.IsNullOrEmpty(map.Intern)) {
					_inputAidsDict[map.Extern] = map.Intern;
				}
			}

			_activityTypesDict = new StringDictionary();
			foreach (var map in _stdMapping.ActivityTypesMapping) {
				if (!string.IsNullOrEmpty(map.Extern) && !string.IsNullOrEmpty(map.Intern)) {
					_activityTypesDict[map.Extern] = map.Intern;
				}
			}
			foreach (var map in _userMapping.ActivityTypesMapping) {
				if (!string.IsNullOrEmpty(map.Extern) && !string.IsNullOrEmpty(map.Intern)) {
					_activityTypesDict[map.Extern] = map.Intern;
				}
			}
		}
		#endregion Methods
	}
}
