/*
 * Holds the mapping entries and lists that link Ixbeno source field types, statuses and features
 * to BelteRel field types, field options and features, grouped by area (LageStruktur, Orte,
 * Infrastruktur, Extras, and Mkm status and BKZ features). Each entry stores names next to their
 * resolved ids or DSNs. Setting a name property resolves the matching id or DSN at once, through a
 * static source table or an oDev lookup, and setting a target option name can create that option
 * in BelteRel. The attributes decide how each entry shows in a property grid. Each list searches
 * linearly by source id or target name and falls back to its first entry when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Security.Cryptography;

using static BelteRel.Solution.Classic.Library.Settings;

namespace BelteRel.Solution.Classic.DataImport.Standards.Ixbeno
{
    #region " LageStruktur "

    #region " FieldTypeMappings "
    /// <summary>
    /// One LageStruktur field type mapping: a source field type name and id paired with a BelteRel
    /// field type, its option and their DSNs, where the setters fill the ids and DSNs from the
    /// names.
    /// </summary>
    public class LageStrukturFieldTypeMapping
    {
        /// <summary>
        /// Every field starts as an empty string, so the empty-string guards in the setters skip
        /// lookups until a real value is assigned.
        /// </summary>
        private string _ixbenoFieldName = string.Empty;
        private string _ixbenoFieldID = string.Empty;
        private string _belteRelFieldName = string.Empty;
        private string _belteRelFieldDSN = string.Empty;
        private string _belteRelFieldOptionName = string.Empty;
        private string _belteRelFieldOptionDSN = string.Empty;

        /// <summary>
        /// Read-only label built from three fields: source "A", target "B" and option "C" give "A
        /// -&gt; B|C", and with nothing set it is " -&gt; |"; Browsable(false) hides it from a
        /// property grid.
        /// </summary>
        [Category("Feldartenmapping")]
        [DisplayName("Name")]
        [Browsable(false)]
        [ReadOnly(true)]
        [Description("Wird zu Laufzeit mit dem Namen des Quellfeldes gefüllt.")]
        public string Name
        {
            get { return _ixbenoFieldName + " -> " + _belteRelFieldName + "|" + _belteRelFieldOptionName; }
        }

        /// <summary>
        /// The TypeConverter attribute lets a property grid use the named converter when editing
        /// this value.
        /// </summary>
        [Category("Feldartenmapping")]
        [DisplayName("Quell-Feldart")]
        [TypeConverter(typeof(GetSourceLageStrukturFieldTypes))]
        [Description("Feldart aus Ixbeno.")]
        public string IxbenoFieldName
        {
            get { return _ixbenoFieldName; }
            set
            {
                _ixbenoFieldName = value;
                // An empty name is stored without touching the id.
                if (value != String.Empty)
                {
                    // ID aus Hash holen
                    if (SourceLageStrukturFieldTypes.FieldTypeIds.ContainsKey(value))
                    {
                        // The stored id is turned into a string here; when the name is not a key
                        // in FieldTypeIds, the id keeps whatever value it had before.
                        _ixbenoFieldID = SourceLageStrukturFieldTypes.FieldTypeIds[value].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// ReadOnly only affects a property grid; code can still assign the id directly, which sets
        /// it without any lookup.
        /// </summary>
        [Category("Feldartenmapping")]
        [DisplayName("Quell-Feldart-Id")]
        [ReadOnly(true)]
        [Description("ID der Feldart.")]
        public string IxbenoFieldID
        {
            get { return _ixbenoFieldID; }
            set
            {
                _ixbenoFieldID = value;
            }
        }

        [Category("Feldartenmapping")]
        [DisplayName("Ziel-Feldart")]
        [TypeConverter(typeof(GetFFFldArtTypAll))]
        [Description("Feldart in BelteRel CRM.")]
        public string BelteRelFieldName
        {
            get { return _belteRelFieldName; }
            set
            {
                // An empty target name leaves the previous DSN in place instead of clearing it.
                _belteRelFieldName = value;
                if (_belteRelFieldName != String.Empty)
                {
                    // The DSN comes from the BelteRel field type lookup; BelteRelFieldOptionName
                    // needs this DSN, so the target field name has to be set before the option
                    // name.
                    _belteRelFieldDSN = BelteRel.Solution.Classic.Common.Core.oDev.FldArt_FindDsnByName(value);
                }
            }
        }

        [Category("Feldartenmapping")]
        [DisplayName("Ziel-Feldart-DSN")]
        [ReadOnly(true)]
        [Description("Datensatznummer der Feldart.")]
        public string BelteRelFieldDSN
        {
            get { return _belteRelFieldDSN; }
            set
            {
                _belteRelFieldDSN = value;
            }
        }

        /// <summary>
        /// Setting the option name has side effects: when the field type DSN is already known it
        /// finds the option's DSN, and when none is found it creates the option in BelteRel.
        /// </summary>
        [Category("Feldartenmapping")]
        [DisplayName("Ziel-Feldart-Option")]
        [TypeConverter(typeof(GetLageStrukturOptionValues))]
        [Description("Feldart in BelteRel CRM.")]
        public string BelteRelFieldOptionName
        {
            get { return _belteRelFieldOptionName; }
            set
            {
                _belteRelFieldOptionName = value;

                // Optionsname gesetzt und Feldart DSN vorhanden?
                if (_belteRelFieldOptionName != String.Empty && _belteRelFieldDSN != String.Empty)
                {
                    // Feldartwahlliste in BelteRel schon vorhanden?
                    _belteRelFieldOptionDSN = BelteRel.Solution.Classic.Common.Core.oDev.FldArtOp_FindDsnByName(_belteRelFieldDSN, value);
                    // An empty result from the lookup is taken to mean the option does not exist
                    // yet.
                    if (_belteRelFieldOptionDSN == string.Empty)
                    {
                        // The new option gets its value from GetNextOptionWert for this field type
                        // DSN, converted to a string, and the returned DSN is stored, so repeating
                        // the same name later finds it instead of creating it again.
                        _belteRelFieldOptionDSN = BelteRel.Solution.Classic.Common.Core.oDev.FldArtOp_Create(value, _belteRelFieldDSN, SupportFunctions.GetNextOptionWert(_belteRelFieldDSN).ToString(), "");
                    }
                }
            }
        }

        [Category("Feldartenmapping")]
        [DisplayName("Ziel-Feldartoption-DSN")]
        [ReadOnly(true)]
        [Description("Datensatznummer der Feldartoption.")]
        public string BelteRelFieldOptionDSN
        {
            get { return _belteRelFieldOptionDSN; }
            set
            {
                _belteRelFieldOptionDSN = value;
            }
        }
    }
    #endregion

    #region " FieldTypeMappings "
    /// <summary>
    /// List of field type mappings plus a table from source id to target option name used by
    /// GetFieldTypeByIxbenoIdByHash.
    /// </summary>
    public class OrteFieldTypeMappings : List<OrteFieldTypeMapping>
    {
        /// <summary>
        /// Maps a source id to a BelteRel option name; the default Hashtable comparer makes string
        /// keys case-sensitive.
        /// </summary>
        private Hashtable _IdNameHash;
        
        /// <summary>
        /// The table starts empty and is filled only through AddItemToHashTable.
        /// </summary>
        public OrteFieldTypeMappings()
        {
            _IdNameHash = new Hashtable();
        }
        /// <summary>
        /// The first value added for a key wins and later duplicates are ignored; a null key makes
        /// Hashtable throw ArgumentNullException.
        /// </summary>
        public void AddItemToHashTable(string key, string value)
        {
            if (!_IdNameHash.ContainsKey(key))
            {
                _IdNameHash.Add(key, value);
            }
        }
        /// <summary>
        /// Looks up the source id in the table, then searches the list by target option name; a
        /// blank id returns a new, empty mapping that is not part of the list.
        /// </summary>
        public OrteFieldTypeMapping GetFieldTypeByIxbenoIdByHash(string id)
        {
            if (String.IsNullOrEmpty(id))
            {
                return new OrteFieldTypeMapping();
            }
            // Catches ids made only of whitespace, which IsNullOrEmpty lets through.
            if (id.Trim() == String.Empty)
            {
                return new OrteFieldTypeMapping();
            }
            // The Hashtable indexer gives null for a missing key and Convert.ToString turns that
            // into an empty string, so an unknown id takes the first branch below.
            string item = Convert.ToString(_IdNameHash[id]);
            if (String.IsNullOrEmpty(item))
            {
                // Throws ArgumentOutOfRangeException when the list is empty, unlike
                // GetFieldTypeByIxbenoId, which throws its own message first.
                return this[0];
            }
            else
            {
                // The hashed value is matched against BelteRelFieldOptionName, not IxbenoFieldID, so
                // the table must map a source id to a target option name; a name with no match
                // returns the first entry.
                return this.GetFieldTypeByBelteRelOptionName(item);
            }
        }

        /// <summary>
        /// Compares the id with each entry's IxbenoFieldID using ordinal string equality and
        /// returns the first match in list order.
        /// </summary>
        public OrteFieldTypeMapping GetFieldTypeByIxbenoId(string id)
        {
            if (String.IsNullOrEmpty(id))
            {
                return new OrteFieldTypeMapping();
            }
            if (id.Trim() == String.Empty)
            {
                return new OrteFieldTypeMapping();
            }

            // The empty-list check comes after the blank-id checks, so a blank id on an empty list
            // still returns a new mapping without throwing.
            if (this.Count == 0)
            {
                throw new Exception("Kein Aktivitätenartmapping vorhanden.");
            }

            // A match on the first entry looks the same to the caller as the fallback below, so
            // the result alone does not show whether the id was found.
            foreach (OrteFieldTypeMapping fm in this)
            {
                if (fm.IxbenoFieldID == id)
                {
                    return fm;
                }
            }
            // Wenn nichts gefunden -> verweise auf 1. Wert
            return this[0];
        }

        /// <summary>
        /// Unlike the id lookups, this has no blank check: an empty or null name is compared like
        /// any other value and usually ends in the first-entry fallback.
        /// </summary>
        public OrteFieldTypeMapping GetFieldTypeByBelteRelName(string Name)
        {
            if (this.Count == 0)
            {
                throw new Exception("Kein Feldartenmapping vorhanden.");
            }

            foreach (OrteFieldTypeMapping fm in this)
            {
                if (fm.BelteRelFieldName == Name)
                {
                    return fm;
                }
            }
            // Wenn nichts gefunden -> verweise auf 1. Wert
            return this[0];
        }

        /// <summary>
        /// Used by GetFieldTypeByIxbenoIdByHash; when several entries share an option name, the
        /// earliest one in the list is returned.
        /// </summary>
        public OrteFieldTypeMapping GetFieldTypeByBelteRelOptionName(string Name)
        {
            if (this.Count == 0)
            {
                throw new Exception("Kein Feldartenmapping vorhanden.");
            }

            foreach (OrteFieldTypeMapping fm in this)
            {
                if (fm.BelteRelFieldOptionName == Name)
                {
                    return fm;
                }
            }
            // Wenn nichts gefunden -> verweise auf 1. Wert
            return this[0];
        }
    }

    /// <summary>
    /// One Orte field type mapping; it works like LageStrukturFieldTypeMapping, but resolves source
    /// names through SourceOrteFieldTypes and offers Orte option values in the grid.
    /// </summary>
    public class OrteFieldTypeMapping
    {
        private string _ixbenoFieldName = string.Empty;
        private string _ixbenoFieldID = string.Empty;
        private string _belteRelFieldName = string.Empty;
        private string _belteRelFieldDSN = string.Empty;
        private string _belteRelFieldOptionName = string.Empty;
        private string _belteRelFieldOptionDSN = string.Empty;

        [Category("Feldartenmapping")]
        [DisplayName("Name")]
        [Browsable(false)]
        [Description("Wird zu Laufzeit mit dem Namen des Quellfeldes gefüllt.")]
        [ReadOnly(true)]
        public string Name
        {
            // Example: source "A", target "B", option "C" give "A -> B|C".
            get { return _ixbenoFieldName + " -> " + _belteRelFieldName + "|" + _belteRelFieldOptionName; }
        }

        [Category("Feldartenmapping")]
        [DisplayName("Quell-Feldart")]
        [TypeConverter(typeof(GetSourceOrteFieldTypes))]
        [Description("Feldart aus Ixbeno.")]
        public string IxbenoFieldName
        {
            get { return _ixbenoFieldName; }
            set
            {
                _ixbenoFieldName = value;
                if (value != String.Empty)
                {
                    // ID aus Hash holen
                    if (SourceOrteFieldTypes.FieldTypeIds.ContainsKey(value))
                    {
                        // Only a name found in SourceOrteFieldTypes.FieldTypeIds changes the id;
                        // any other name leaves the earlier id.
                        _ixbenoFieldID = SourceOrteFieldTypes.FieldTypeIds[value].ToString();
                    }
                }
            }
        }
        [Category("Feldartenmapping")]
        [DisplayName("Quell-Feldart-Id")]
        [ReadOnly(true)]
        [Description("ID der Feldart.")]
        public string IxbenoFieldID
        {
            get { return _ixbenoFieldID; }
            set
            {
                _ixbenoFieldID = value;
            }
        }

        [Category("Feldartenmapping")]
        [DisplayName("Ziel-Feldart")]
        [TypeConverter(typeof(GetFFFldArtTypAll))]
        [Description("Feldart in BelteRel CRM.")]
        public string BelteRelFieldName
        {
            get { return _belteRelFieldName; }
            set
            {
                _belteRelFieldName = value;
                if (_belteRelFieldName != String.Empty)
                {
                    // A non-empty target name always replaces the DSN with the lookup result; an
                    // empty one keeps the old DSN.
                    _belteRelFieldDSN = BelteRel.Solution.Classic.Common.Core.oDev.FldArt_FindDsnByName(value);
                }
            }
        }

        [Category("Feldartenmapping")]
        [DisplayName("Ziel-Feldart-DSN")]
        [ReadOnly(true)]
        [Description("Datensatznummer der Feldart.")]
        public string BelteRelFieldDSN
        {
            get { return _belteRelFieldDSN; }
            set
            {
                _belteRelFieldDSN = value;
            }
        }

        [Category("Feldartenmapping")]
        [DisplayName("Ziel-Feldart-Option")]
        [TypeConverter(typeof(GetOrteOptionValues))]
        [Description("Feldart in BelteRel CRM.")]
        public string BelteRelFieldOptionName
        {
            get { return _belteRelFieldOptionName; }
            set
            {
                _belteRelFieldOptionName = value;

                // Optionsname gesetzt und Feldart DSN vorhanden?
                if (_belteRelFieldOptionName != String.Empty && _belteRelFieldDSN != String.Empty)
                {
                    // Feldartwahlliste in BelteRel schon vorhanden?
                    _belteRelFieldOptionDSN = BelteRel.Solution.Classic.Common.Core.oDev.FldArtOp_FindDsnByName(_belteRelFieldDSN, value);
                    // Reached only when both the option name and the field type DSN are non-empty,
                    // so the target field name must be assigned first.
                    if (_belteRelFieldOptionDSN == string.Empty)
                    {
                        // Creates the missing option with the next option value for this field
                        // type and keeps the DSN it returns.
                        _belteRelFieldOptionDSN = BelteRel.Solution.Classic.Common.Core.oDev.FldArtOp_Create(value, _belteRelFieldDSN, SupportFunctions.GetNextOptionWert(_belteRelFieldDSN).ToString(), "");
                    }
                }
            }
        }

        [Category("Feldartenmapping")]
        [DisplayName("Ziel-Feldartoption-DSN")]
        [ReadOnly(true)]
        [Description("Datensatznummer der Feldartoption.")]
        public string BelteRelFieldOptionDSN
        {
            get { return _belteRelFieldOptionDSN; }
            set
            {
                _belteRelFieldOptionDSN = value;
            }
        }
    }
    #endregion

    #region " MkmMappings "
    /// <summary>
    /// List of status mappings keyed by both a source field id and the source table it comes from.
    /// </summary>
    public class MkmStatusMappings : List<MkmStatusMapping>
    {
        /// <summary>
        /// Both id and table must match, compared as ordinal strings; the table argument is not
        /// checked for blanks, so a null table only matches entries whose source is null.
        /// </summary>
        public MkmStatusMapping GetMkmByIxbenoId(string id, string table)
        {
            if (String.IsNullOrEmpty(id))
            {
                return new MkmStatusMapping();
            }
            if (id.Trim() == String.Empty)
            {
                return new MkmStatusMapping();
            }

            if (this.Count == 0)
            {
                throw new Exception("Kein Merkmalsmapping vorhanden.");
            }

            foreach (MkmStatusMapping fm in this)
            {
                // Requiring the table as well lets the same field id from different source tables
                // map to different features.
                if (fm.IxbenoFieldID == id && fm.IxbenoFieldSource == table)
                {
                    return fm;
                }
            }
            // Wenn nichts gefunden -> verweise auf 1. Wert
            return this[0];
        }

        /// <summary>
        /// Finds the first entry whose target feature name equals Name, otherwise the first entry;
        /// an empty list throws before the search.
        /// </summary>
        public MkmStatusMapping GetMkmByBelteRelName(string Name)
        {
            if (this.Count == 0)
            {
                throw new Exception("Kein Merkmalsmapping vorhanden.");
            }

            foreach (MkmStatusMapping fm in this)
            {
                if (fm.BelteRelMkmName == Name)
                {
                    return fm;
                }
            }
            // Wenn nichts gefunden -> verweise auf 1. Wert
            return this[0];
        }
    }

    /// <summary>
    /// One status mapping from a source field, identified by id, table and name, to a BelteRel
    /// feature and its DSN.
    /// </summary>
    public class MkmStatusMapping
    {
        private string _ixbenoFieldID = string.Empty;
        private string _ixbenoFieldSource = string.Empty;
        private string _ixbenoFieldName = string.Empty;
        private string _belteRelMkmName = string.Empty;
        private string _belteRelMkmDSN = string.Empty;

        [Category("Merkmalsmapping")]
        [DisplayName("Name")]
        [Description("Wird zu Laufzeit mit dem Namen des Quellfeldes gefüllt.")]
        [ReadOnly(true)]
        [Browsable(false)]
        public string Name
        {
            get { return _ixbenoFieldName + " -> " + _belteRelMkmName; }
        }

        /// <summary>
        /// Id and table are plain stored values; neither is derived from the name here, so whoever
        /// builds the mapping has to set all three.
        /// </summary>
        [Category("Merkmalsmapping")]
        [DisplayName("Quell-Merkmal-ID")]
        [ReadOnly(true)]
        [Description("Feld-ID aus Ixbeno.")]
        public string IxbenoFieldID
        {
            get { return _ixbenoFieldID; }
            set
            {
                _ixbenoFieldID = value;
            }
        }
        [Category("Merkmalsmapping")]
        [DisplayName("Quell-Merkmal-Tabelle")]
        [ReadOnly(true)]
        [Description("Tabelle aus Ixbeno.")]
        public string IxbenoFieldSource
        {
            get { return _ixbenoFieldSource; }
            set
            {
                _ixbenoFieldSource = value;
            }
        }

        /// <summary>
        /// Unlike the field type mappings, setting this name does no id lookup.
        /// </summary>
        [Category("Merkmalsmapping")]
        [DisplayName("Quell-Merkmal")]
        [TypeConverter(typeof(GetSourceStatus))]
        [Description("Feld aus Ixbeno.")]
        public string IxbenoFieldName
        {
            get { return _ixbenoFieldName; }
            set
            {
                _ixbenoFieldName = value;
            }
        }

        [Category("Merkmalsmapping")]
        [DisplayName("Ziel-Merkmal")]
        [TypeConverter(typeof(GetFFMKM))]
        [Description("Merkmal in BelteRel CRM.")]
        public string BelteRelMkmName
        {
            get { return _belteRelMkmName; }
            set
            {
                _belteRelMkmName = value;
                // The feature DSN is looked up by name each time a non-empty name is set; an empty
                // name keeps the previous DSN.
                if (_belteRelMkmName != String.Empty)
                {
                    _belteRelMkmDSN = BelteRel.Solution.Classic.Common.Core.oDev.MKM_FindDsnByName(_belteRelMkmName);
                }
            }
        }

        [Category("Merkmalsmapping")]
        [DisplayName("Ziel-Merkmal-DSN")]
        [ReadOnly(true)]
        [Description("Datensatznummer des Merkmals.")]
        public string BelteRelMkmDSN
        {
            get { return _belteRelMkmDSN; }
            set
            {
                _belteRelMkmDSN = value;
            }
        }
    }

    /// <summary>
    /// List of BKZ feature mappings, searched by source field name or by target feature name.
    /// </summary>
    public class MkmBKZMappings : List<MkmBKZMapping>
    {
        /// <summary>
        /// The id parameter is compared with IxbenoFieldName; a blank value yields a fresh, empty
        /// mapping and no match yields the first entry.
        /// </summary>
        public MkmBKZMapping GetMkmByIxbenoId(string id)
        {
            if (String.IsNullOrEmpty(id))
            {
                return new MkmBKZMapping();
            }
            if (id.Trim() == String.Empty)
            {
                return new MkmBKZMapping();
            }

            // Blank ids are handled above, so this exception is raised only for a real id on an
            // empty list.
            if (this.Count == 0)
            {
                throw new Exception("Kein Merkmalsmapping vorhanden.");
            }

            foreach (MkmBKZMapping fm in this)
            {
                if (fm.IxbenoFieldName == id)
                {
                    return fm;
                }
            }
            // Wenn nichts gefunden -> verweise auf 1. Wert
            return this[0];
        }

        /// <summary>
        /// Same search as the status list: the first entry with an equal BelteRelMkmName, or the
        /// first entry when none matches.
        /// </summary>
        public MkmBKZMapping GetMkmByBelteRelName(string Name)
        {
            if (this.Count == 0)
            {
                throw new Exception("Kein Merkmalsmapping vorhanden.");
            }

            foreach (MkmBKZMapping fm in this)
            {
                if (fm.BelteRelMkmName == Name)
                {
                    return fm;
                }
            }
            // Wenn nichts gefunden -> verweise auf 1. Wert
            return this[0];
        }
    }

    /// <summary>
    /// One BKZ mapping from a source field name to a BelteRel feature; it has no source id, so
    /// lookups go by name.
    /// </summary>
    public class MkmBKZMapping
    {
        private string _ixbenoFieldName = string.Empty;
        private string _belteRelMkmName = string.Empty;
        private string _belteRelMkmDsn = string.Empty;

        [Browsable(false)]
        [ReadOnly(true)]
        [Description("Wird zu Laufzeit mit dem Namen des Quellfeldes gefüllt.")]
        [DisplayName("Name")]
        [Category("Merkmalsmapping")]
        public string Name
        {
            // Example: source "A" and feature "B" give "A -> B".
            get { return _ixbenoFieldName + " -> " + _belteRelMkmName; }
        }

        [Category("Merkmalsmapping")]
        [DisplayName("Quell-Merkmal")]
        [TypeConverter(typeof(GetSourceBKZ))]
        [Description("Feld aus Ixbeno.")]
        public string IxbenoFieldName
        {
            get { return _ixbenoFieldName; }
            set
            {
                _ixbenoFieldName = value;
            }
        }

        [Category("Merkmalsmapping")]
        [DisplayName("Ziel-Merkmal")]
        [TypeConverter(typeof(GetFFMKM))]
        [Description("Merkmal in BelteRel CRM.")]
        public string BelteRelMkmName
        {
            get { return _belteRelMkmName; }
            set
            {
                _belteRelMkmName = value;
                if (_belteRelMkmName != String.Empty)
                {
                    // Resolves the feature DSN from the name; a feature that is not found is not
                    // created here.
                    _belteRelMkmDsn = BelteRel.Solution.Classic.Common.Core.oDev.MKM_FindDsnByName(_belteRelMkmName);
                }
            }
        }

        [Category("Merkmalsmapping")]
        [DisplayName("Ziel-Merkmal-DSN")]
        [ReadOnly(true)]
        [Description("Datensatznummer des Merkmals.")]
        public string BelteRelMkmDSN
        {
            get { return _belteRelMkmDsn; }
            set
            {
                _belteRelMkmDsn = value;
            }
        }
    }
    #endregion

    #endregion

    #region " Infrastruktur "

    #region " FieldTypeMappings "
    /// <summary>
    /// List of Infrastruktur field type mappings plus a table from source id to target option name,
    /// with the same lookups as the Orte list.
    /// </summary>
    public class InfrastrukturFieldTypeMappings : List<InfrastrukturFieldTypeMapping>
    {
        /// <summary>
        /// Filled only through AddItemToHashTable; string keys are compared case-sensitively.
        /// </summary>
        private Hashtable _IdNameHash;

        public InfrastrukturFieldTypeMappings()
        {
            _IdNameHash = new Hashtable();
        }
        /// <summary>
        /// A repeated key keeps its first value.
        /// </summary>
        public void AddItemToHashTable(string key, string value)
        {
            if (!_IdNameHash.ContainsKey(key))
            {
                _IdNameHash.Add(key, value);
            }
        }
        /// <summary>
        /// Goes from source id to option name through the table and then to an entry through
        /// GetFieldTypeByBelteRelOptionName; blank ids give a new mapping outside the list.
        /// </summary>
        public InfrastrukturFieldTypeMapping GetFieldTypeByIxbenoIdByHash(string id)
        {
            if (String.IsNullOrEmpty(id))
            {
                return new InfrastrukturFieldTypeMapping();
            }
            if (id.Trim() == String.Empty)
            {
                return new InfrastrukturFieldTypeMapping();
            }
            // A missing key yields null, which Convert.ToString turns into an empty string.
            string item = Convert.ToString(_IdNameHash[id]);
            if (String.IsNullOrEmpty(item))
            {
                // This index has no empty-list check of its own, so on an empty list it throws
                // ArgumentOutOfRangeException.
                return this[0];
            }
            else
            {
                // An option name with no matching entry also ends at the first entry, through the
                // fallback in GetFieldTypeByBelteRelOptionName.
                return this.GetFieldTypeByBelteRelOptionName(item);
            }
        }

        /// <summary>
        /// Linear search on IxbenoFieldID; blank ids return a new mapping and an empty list throws
        /// only after the blank checks.
        /// </summary>
        public InfrastrukturFieldTypeMapping GetFieldTypeByIxbenoId(string id)
        {
            if (String.IsNullOrEmpty(id))
            {
                return new InfrastrukturFieldTypeMapping();
            }
            if (id.Trim() == String.Empty)
            {
                return new InfrastrukturFieldTypeMapping();
            }

            if (this.Count == 0)
            {
                throw new Exception("Kein Aktivitätenartmapping vorhanden.");
            }

            // The first entry whose id matches wins, so duplicate ids hide every later entry with
            // the same id.
            foreach (InfrastrukturFieldTypeMapping fm in this)
            {
                if (fm.IxbenoFieldID == id)
                {
                    return fm;
                }
            }
            // Wenn nichts gefunden -> verweise auf 1. Wert
            return this[0];
        }

        /// <summary>
        /// No blank check: any name, including empty, is compared directly.
        /// </summary>
        public InfrastrukturFieldTypeMapping GetFieldTypeByBelteRelName(string Name)
        {
            if (this.Count == 0)
            {
                throw new Exception("Kein Feldartenmapping vorhanden.");
            }

            foreach (InfrastrukturFieldTypeMapping fm in this)
            {
                if (fm.BelteRelFieldName == Name)
                {
                    return fm;
                }
            }
            // Wenn nichts gefunden -> verweise auf 1. Wert
            return this[0];
        }

        public InfrastrukturFieldTypeMapping GetFieldTypeByBelteRelOptionName(string Name)
        {
            if (this.Count == 0)
            {
                throw new Exception("Kein Feldartenmapping vorhanden.");
            }

            foreach (InfrastrukturFieldTypeMapping fm in this)
            {
                if (fm.BelteRelFieldOptionName == Name)
                {
                    return fm;
                }
            }
            // Wenn nichts gefunden -> verweise auf 1. Wert
            return this[0];
        }
    }

    /// <summary>
    /// One Infrastruktur field type mapping; its source names resolve through
    /// SourceInfrastrukturFieldTypes and its option list comes from the Infrastruktur converter.
    /// </summary>
    public class InfrastrukturFieldTypeMapping
    {
        private string _ixbenoFieldName = string.Empty;
        private string _ixbenoFieldID = string.Empty;
        private string _belteRelFieldName = string.Empty;
        private string _belteRelFieldDSN = string.Empty;
        private string _belteRelFieldOptionName = string.Empty;
        private string _belteRelFieldOptionDSN = string.Empty;

        [Category("Feldartenmapping")]
        [DisplayName("Name")]
        [Browsable(false)]
        [Description("Wird zu Laufzeit mit dem Namen des Quellfeldes gefüllt.")]
        [ReadOnly(true)]
        public string Name
        {
            get { return _ixbenoFieldName + " -> " + _belteRelFieldName + "|" + _belteRelFieldOptionName; }
        }

        [Category("Feldartenmapping")]
        [DisplayName("Quell-Feldart")]
        [TypeConverter(typeof(GetSourceInfrastrukturFieldTypes))]
        [Description("Feldart aus Ixbeno.")]
        public string IxbenoFieldName
        {
            get { return _ixbenoFieldName; }
            set
            {
                _ixbenoFieldName = value;
                if (value != String.Empty)
                {
                    // ID aus Hash holen
                    if (SourceInfrastrukturFieldTypes.FieldTypeIds.ContainsKey(value))
                    {
                        // The id changes only when the name is a key in FieldTypeIds.
                        _ixbenoFieldID = SourceInfrastrukturFieldTypes.FieldTypeIds[value].ToString();
                    }
                }
            }
        }
        [Category("Feldartenmapping")]
        [DisplayName("Quell-Feldart-Id")]
        [ReadOnly(true)]
        [Description("ID der Feldart.")]
        public string IxbenoFieldID
        {
            get { return _ixbenoFieldID; }
            set
            {
                _ixbenoFieldID = value;
            }
        }

        [Category("Feldartenmapping")]
        [DisplayName("Ziel-Feldart")]
        [TypeConverter(typeof(GetFFFldArtTypAll))]
        [Description("Feldart in BelteRel CRM.")]
        public string BelteRelFieldName
        {
            get { return _belteRelFieldName; }
            set
            {
                _belteRelFieldName = value;
                if (_belteRelFieldName != String.Empty)
                {
                    // The field type DSN set here is what the option name setter needs, so this
                    // property must be set first.
                    _belteRelFieldDSN = BelteRel.Solution.Classic.Common.Core.oDev.FldArt_FindDsnByName(value);
                }
            }
        }

        [Category("Feldartenmapping")]
        [DisplayName("Ziel-Feldart-DSN")]
        [ReadOnly(true)]
        [Description("Datensatznummer der Feldart.")]
        public string BelteRelFieldDSN
        {
            get { return _belteRelFieldDSN; }
            set
            {
                _belteRelFieldDSN = value;
            }
        }

        [Category("Feldartenmapping")]
        [DisplayName("Ziel-Feldart-Option")]
        [TypeConverter(typeof(GetInfrastrukturOptionValues))]
        [Description("Feldart in BelteRel CRM.")]
        public string BelteRelFieldOptionName
        {
            get { return _belteRelFieldOptionName; }
            set
            {
                _belteRelFieldOptionName = value;

                // Optionsname gesetzt und Feldart DSN vorhanden?
                if (_belteRelFieldOptionName != String.Empty && _belteRelFieldDSN != String.Empty)
                {
                    // Feldartwahlliste in BelteRel schon vorhanden?
                    _belteRelFieldOptionDSN = BelteRel.Solution.Classic.Common.Core.oDev.FldArtOp_FindDsnByName(_belteRelFieldDSN, value);
                    if (_belteRelFieldOptionDSN == string.Empty)
                    {
                        // Creates the option when the lookup finds none, using the next option
                        // value for this field type, and stores the new DSN.
                        _belteRelFieldOptionDSN = BelteRel.Solution.Classic.Common.Core.oDev.FldArtOp_Create(value, _belteRelFieldDSN, SupportFunctions.GetNextOptionWert(_belteRelFieldDSN).ToString(), "");
                    }
                }
            }
        }

        [Category("Feldartenmapping")]
        [DisplayName("Ziel-Feldartoption-DSN")]
        [ReadOnly(true)]
        [Description("Datensatznummer der Feldartoption.")]
        public string BelteRelFieldOptionDSN
        {
            get { return _belteRelFieldOptionDSN; }
            set
            {
                _belteRelFieldOptionDSN = value;
            }
        }
    }
    #endregion

    #endregion

    #region " Extras "

    #region " FieldTypeMappings "
    /// <summary>
    /// List of Extras field type mappings with an id-to-option-name table; its lookups follow the
    /// same rules as the Orte and Infrastruktur lists.
    /// </summary>
    public class ExtrasFieldTypeMappings : List<ExtrasFieldTypeMapping>
    {
        /// <summary>
        /// Source id to target option name; keys are matched case-sensitively.
        /// </summary>
        private Hashtable _IdNameHash;

        public ExtrasFieldTypeMappings()
        {
            _IdNameHash = new Hashtable();
        }
        /// <summary>
        /// Duplicate keys are ignored and the first value stays.
        /// </summary>
        public void AddItemToHashTable(string key, string value)
        {
            if (!_IdNameHash.ContainsKey(key))
            {
                _IdNameHash.Add(key, value);
            }
        }
        /// <summary>
        /// A blank id returns a new mapping not held in the list; otherwise the id goes through the
        /// table and then to the option name search.
        /// </summary>
        public ExtrasFieldTypeMapping GetFieldTypeByIxbenoIdByHash(string id)
        {
            if (String.IsNullOrEmpty(id))
            {
                return new ExtrasFieldTypeMapping();
            }
            if (id.Trim() == String.Empty)
            {
                return new ExtrasFieldTypeMapping();
            }
            // Unknown ids come back as an empty string, because Convert.ToString maps the null
            // from the indexer to empty.
            string item = Convert.ToString(_IdNameHash[id]);
            if (String.IsNullOrEmpty(item))
            {
                // On an empty list this indexer throws ArgumentOutOfRangeException instead of the
                // message the other lookups use.
                return this[0];
            }
            else
            {
                return this.GetFieldTypeByBelteRelOptionName(item);
            }
        }

        /// <summary>
        /// Finds the first entry with an equal IxbenoFieldID, or the first entry when none matches;
        /// a match on the first entry cannot be told apart from the fallback.
        /// </summary>
        public ExtrasFieldTypeMapping GetFieldTypeByIxbenoId(string id)
        {
            if (String.IsNullOrEmpty(id))
            {
                return new ExtrasFieldTypeMapping();
            }
            if (id.Trim() == String.Empty)
            {
                return new ExtrasFieldTypeMapping();
            }

            if (this.Count == 0)
            {
                throw new Exception("Kein Aktivitätenartmapping vorhanden.");
            }

            foreach (ExtrasFieldTypeMapping fm in this)
            {
                if (fm.IxbenoFieldID == id)
                {
                    return fm;
                }
            }
            // Wenn nichts gefunden -> verweise auf 1. Wert
            return this[0];
        }

        /// <summary>
        /// Matches on BelteRelFieldName with ordinal equality; any value, including empty, takes
        /// part in the comparison.
        /// </summary>
        public ExtrasFieldTypeMapping GetFieldTypeByBelteRelName(string Name)
        {
            if (this.Count == 0)
            {
                throw new Exception("Kein Feldartenmapping vorhanden.");
            }

            foreach (ExtrasFieldTypeMapping fm in this)
            {
                if (fm.BelteRelFieldName == Name)
                {
                    return fm;
                }
            }
            // Wenn nichts gefunden -> verweise auf 1. Wert
            return this[0];
        }

        /// <summary>
        /// Returns the earliest entry with this option name; this is the method the hash lookup
        /// ends in.
        /// </summary>
        public ExtrasFieldTypeMapping GetFieldTypeByBelteRelOptionName(string Name)
        {
            if (this.Count == 0)
            {
                throw new Exception("Kein Feldartenmapping vorhanden.");
            }

            foreach (ExtrasFieldTypeMapping fm in this)
            {
                if (fm.BelteRelFieldOptionName == Name)
                {
                    return fm;
                }
            }
            // Wenn nichts gefunden -> verweise auf 1. Wert
            return this[0];
        }
    }
    #endregion

    #endregion
}
