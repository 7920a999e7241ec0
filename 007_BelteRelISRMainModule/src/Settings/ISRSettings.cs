/*
 * Gathers the ISR module's runtime settings into one node of the settings tree. The values come
 * from three sources: INI files read through the host application's utility object, the std table
 * and PREFERENCE rows of the SQL database, and the CustomMapping table. OnAdd and RefreshSettings
 * run the same three steps in a fixed order: file settings, then database settings, then mappings.
 * Because of that order, a SELEKTIONSTANDARDOBJEKTARTDSN preference can still be replaced by an
 * "EstateType" field-type mapping. Field-type DSNs start from constructor defaults and change only
 * where a preference or mapping supplies a value. Division properties fall back to the current
 * user's division number until a caller assigns them.
 */
namespace BelteRel.ISR.MainModule.Settings
{
    using BelteRel.Common.Classic;
    using BelteRel.Common.Data;
    using BelteRel.Common.Nodes.Enums;
    using BelteRel.ISR.MainModule.DataSet.Divisions;
    using BelteRel.ISR.MainModule.Enums;
    using BelteRel.ISR.MainModule.Properties;
    using BelteRel.ISR.MainModule.Settings.AdditionalColumns;
    using BelteRel.ISR.MainModule.Settings.Internal;
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.IO;
    using System.Linq;
    using System.Linq.Expressions;

    /// <summary>
    /// Settings node under the ISR root. INI-backed values are stored through the base node's
    /// GetValue/SetValue, while database-backed values live in plain fields and auto-properties.
    /// </summary>
    public class ISRSettings : ISRBaseNode
    {
        /// <summary>
        /// Section name used for the ISR entries read in refreshFileSettings.
        /// </summary>
        public const string INIGRP_ISR = "ISR";
        public const string INIKEY_DIVNOESTATE = "DIVISIONNO_ESTATE";
        public const string INIKEY_DIVNOINQUIRY = "DIVISIONNO_INQUIRY";
        /// <summary>
        /// Guid.Empty marks "not loaded yet", and CurrentUserDsn fills it on first access.
        /// </summary>
        private Guid _currentUserDsn;
        /// <summary>
        /// When the matching assigned flag is set, null here means a caller explicitly chose no
        /// division, which differs from never assigning one.
        /// </summary>
        private int? _divNoEstate;
        private int? _divNoInquiry;
        /// <summary>
        /// Filled from the current user's ABTEILUNGS_NR. It stays 0 when RunWithoutBelteRel skips
        /// refreshFileSettings.
        /// </summary>
        private int _divisionNo;
        /// <summary>
        /// These flags tell the division getters whether to use the assigned number or fall back to
        /// _divisionNo. Nothing in this class resets them.
        /// </summary>
        private bool _divEstateAssigned;
        private bool _divInquiryAssigned;
        /// <summary>
        /// Stays null until refreshMappingCache runs with RunWithoutBelteRel false. refreshMappings
        /// uses null to skip all field-type overrides.
        /// </summary>
        private List<CustomMapping> _customMappingCache;
        /// <summary>
        /// Null until the first refresh. refreshMostWantedEMSK assigns a new list on every run.
        /// </summary>
        private List<Guid> _mostWantedPropertyAssists;
        /// <summary>
        /// Fallback pair, added when no preference value matches an EMSK row or when the lookup
        /// throws.
        /// </summary>
        private Guid _DefaultPropAssistMostWantedANF1;
        private Guid _DefaultPropAssistMostWantedANF2;
        /// <summary>
        /// Can be overwritten twice per refresh: first by a preference, then by an "EstateType"
        /// mapping.
        /// </summary>
        private Guid _DefaultEstateTypeDSN;
        private Guid _DefaultCountryPlacePostCodeDSN;
        private Guid _DefaultGeoFieldTypeDsn;
        private Guid _DefaultStreetFieldTypeDsn;
        private Guid _DefaultPurchasePriceFieldTypeDsn;
        private Guid _DefaultPurchasePricePerSquareMeterFieldTypeDsn;
        /// <summary>
        /// Guid.Empty means there is no custom purchase field type unless a "PurchasePriceCustom"
        /// mapping supplies one.
        /// </summary>
        private Guid _DefaultPurchaseCustomFieldTypeDsn;
        private Guid _DefaultRentPriceFieldTypeDsn;
        private Guid _DefaultRentPricePerSquareMeterFieldTypeDsn;
        private Guid _DefaultAnnualLeaseFieldTypeDsn;
        private Guid _DefaultRentCustomFieldTypeDsn;
        private string _country;
        private string _currency;
        /// <summary>
        /// Copied as strings from std. They are null before the first database refresh.
        /// </summary>
        private string _kennung_AD;
        private string _kennung_ANF;
        private string _kennung_AKT;
        private string _kennung_OBJ;

        public ISRSettings()
        {
            this._currentUserDsn = Guid.Empty;
            this._divNoEstate = new int?();
            this._divNoInquiry = new int?();
            // Fixed defaults that stay in effect unless a preference or mapping replaces them.
            this._DefaultPropAssistMostWantedANF1 = new Guid("10009953-4064-8892-0025-00001B3B30F6");
            this._DefaultPropAssistMostWantedANF2 = new Guid("10009900-7778-3472-0025-00001B3B30F6");
            this._DefaultEstateTypeDSN = new Guid("A829CAD6-44FF-43C5-9C08-4118E49F4D73");
            this._DefaultCountryPlacePostCodeDSN = new Guid("10009967-3606-9922-0028-00001B3B30F6");
            this._DefaultGeoFieldTypeDsn = new Guid("D50BD7A2-716B-481B-A3C1-A5D51D30E9A1");
            this._DefaultStreetFieldTypeDsn = new Guid("10009902-3704-1722-0028-00001B3B30F6");
            this._DefaultPurchasePriceFieldTypeDsn = new Guid("10009943-3133-9002-0028-00001B3B30F6");
            this._DefaultPurchasePricePerSquareMeterFieldTypeDsn = new Guid("10009924-5011-3902-0028-00001B3B30F6");
            this._DefaultPurchaseCustomFieldTypeDsn = Guid.Empty;
            this._DefaultRentPriceFieldTypeDsn = new Guid("10009988-9457-2252-0028-00001B3B30F6");
            this._DefaultRentPricePerSquareMeterFieldTypeDsn = new Guid("52FB3FF2-DBF8-4E9D-9772-3DF4770503C1");
            this._DefaultAnnualLeaseFieldTypeDsn = new Guid("E435F69F-63F5-4E02-9052-BAB322678E29");
            this._DefaultRentCustomFieldTypeDsn = Guid.Empty;
            // Country starts as an empty string, while currency and the Kennung fields start as
            // null.
            this._country = string.Empty;
        }

        /// <summary>
        /// Reads one PREFERENCE value by NAME. ExecuteScalar returns the first column of the first
        /// row, or null when no row exists; a NULL column comes back as DBNull. Both of those cases
        /// yield defaultValue, so callers always get a string.
        /// </summary>
        private string getPreferenceSetting(SqlConnection dbCon, string key, string defaultValue = "")
        {
            SqlCommand command = new SqlCommand("select Value from PREFERENCE where NAME = @p1");
            command.Connection = dbCon;
            command.Parameters.AddWithValue("p1", key);
            object text1 = command.ExecuteScalar();
            if (text1 != DBNull.Value && text1 != null)
            {
                return text1.ToString();
            }
            return defaultValue;
        }

        /// <summary>
        /// Loads the std row and then several PREFERENCE values over a single connection, which the
        /// using block disposes.
        /// </summary>
        private void refreshDatabaseSettings()
        {
            using (SqlConnection connection1 = base.Root().AllocateConnection())
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection1;
                command.CommandText = "select LISTE_AB,KURZ_AB,LANG_AB,WÄHRUNG,KURZEXPOSESBUCHEN,KENNUNG_AD,KENNUNG_ANF,KENNUNG_OBJ,KENNUNG_AKT,LAND from std";
                SqlDataReader reader1 = command.ExecuteReader();
                try
                {
                    // Only the first row of std is used.
                    reader1.Read();
                    // Convert.ToInt32 throws on DBNull, so LISTE_AB, KURZ_AB, LANG_AB and
                    // KURZEXPOSESBUCHEN must be non-NULL.
                    this.InListFrom = Convert.ToInt32(reader1["LISTE_AB"]);
                    this.ShortOfferFrom = Convert.ToInt32(reader1["KURZ_AB"]);
                    this.LongOfferFrom = Convert.ToInt32(reader1["LANG_AB"]);
                    // Only the exact value 1 gives true; for example, 2 gives false.
                    this.BookActivityOnShortOffer = Convert.ToInt32(reader1["KURZEXPOSESBUCHEN"]) == 1;
                    // DBNull.ToString returns an empty string, so a NULL column becomes "" here
                    // rather than null.
                    this._kennung_AD = reader1["KENNUNG_AD"].ToString();
                    this._kennung_AKT = reader1["KENNUNG_AKT"].ToString();
                    this._kennung_ANF = reader1["KENNUNG_ANF"].ToString();
                    this._kennung_OBJ = reader1["KENNUNG_OBJ"].ToString();
                    this._country = reader1["LAND"].ToString();
                    // Unlike the other string columns, a NULL currency is kept as null.
                    if (reader1["WÄHRUNG"] != DBNull.Value)
                    {
                        this._currency = reader1["WÄHRUNG"].ToString();
                    }
                    else
                    {
                        this._currency = null;
                    }
                }
                finally
                {
                    // The reader must be closed before getPreferenceSetting runs, because a
                    // SqlConnection without multiple active result sets refuses a second command
                    // while a reader is open.
                    reader1.Close();
                }
                // A missing row gives "0". Non-numeric text makes Convert.ToInt32 throw
                // FormatException.
                this.EstateMinPriority = Convert.ToInt32(this.getPreferenceSetting(connection1, "SELEKTIONOBJPRIOVON", "0"));
                this.EstateMaxPriority = Convert.ToInt32(this.getPreferenceSetting(connection1, "SELEKTIONOBJPRIOBIS", "0"));
                this.InquiryMinPriority = Convert.ToInt32(this.getPreferenceSetting(connection1, "SELEKTIONANFPRIOVON", "0"));
                this.InquiryMaxPriority = Convert.ToInt32(this.getPreferenceSetting(connection1, "SELEKTIONANFPRIOBIS", "0"));
                // Each flag is true only for the exact text "1". Zweifel, ActiveEstates and
                // ActiveInquiries default to "1", so a missing row makes them true; Insertion and
                // Allgemein default to false.
                this.Insertion = this.getPreferenceSetting(connection1, "SELEKTIONINSERTION", "0") == "1";
                this.Allgemein = this.getPreferenceSetting(connection1, "SELEKTIONALLGEMEIN", "0") == "1";
                this.Zweifel = this.getPreferenceSetting(connection1, "SELEKTIONIMZWEIFEL", "1") == "1";
                this.ActiveEstates = this.getPreferenceSetting(connection1, "SELEKTIONAKTOBJ", "1") == "1";
                this.ActiveInquiries = this.getPreferenceSetting(connection1, "SELEKTIONAKTANF", "1") == "1";
                // The fallback is the field's current value, so a missing preference keeps
                // whatever the constructor or an earlier mapping set. Text that is not a GUID
                // throws FormatException.
                this._DefaultEstateTypeDSN = new Guid(this.getPreferenceSetting(connection1, "SELEKTIONSTANDARDOBJEKTARTDSN", this._DefaultEstateTypeDSN.ToString()));
            }
        }

        /// <summary>
        /// Skipped entirely when running without BelteRel. In that case the INI-backed flags and the
        /// division number keep their defaults and no additional-column child is created.
        /// </summary>
        private void refreshFileSettings()
        {
            if (!RunWithoutBelteRel)
            {
                this.Root().FFApplication.OleApplication.CurrentUserRS();
                // oUtil is dynamic, so IniGet is resolved at run time and its results are cast or
                // assigned to string.
                dynamic oUtil = this.Root().FFApplication.OleDeveloperApplication.oUtil;
                string text1 = (string) oUtil.IniGet(INIGRP_ISR, "NonePermissionEntriesShow", "0", this.FFIniFullFileName);
                // True only when the entry is exactly "1".
                this.NonePermissionEntriesShow = !string.IsNullOrEmpty(text1) && (text1 == "1");
                string text2 = oUtil.IniGet(INIGRP_ISR, "NonePermissionEntriesText", string.Empty, this.FFIniFullFileName);
                // A null result becomes an empty string, so the text is never null after this
                // step.
                this.NonePermissionEntriesText = (text2 == null) ? string.Empty : text2;
                // Defaults to "L" when the entry is absent.
                this.PreselectionOfDocument = (string) oUtil.IniGet(INIGRP_ISR, "PreselectionOfDocument", "L", this.FFIniFullFileName);
                string text3 = (string) oUtil.IniGet("LANGUAGEPACK", "ENABLED", "0", this.FFIniFullFileName);
                this.TranslateUI = !string.IsNullOrEmpty(text3) && (text3 == "1");
                // Read from the SQL INI file at FFSQLIniFullFileName, not from the main INI file.
                string text4 = oUtil.IniGet("OPTIONS", "CONTENTLANGUAGES", "", this.FFSQLIniFullFileName);
                // True only when a comma appears after the first character. For example, "DE,EN"
                // gives IndexOf 2 and true, "DE" gives -1 and false, and ",EN" gives 0 and false.
                this.TranslateContent = !string.IsNullOrEmpty(text4) && (text4.IndexOf(",") > 0);
                FFRecordSetAdapter rs = this.Root().FFApplication.GetCurrentUserRS();
                rs.MoveFirst();
                // Takes the division number from the first row of the current user record.
                this._divisionNo = Convert.ToInt32(rs.Fields("ABTEILUNGS_NR").Value);
                // The additional-column child is added only when none exists, so repeated
                // refreshes do not create duplicates.
                if (base.FindFirst<STAdditionalColumnList>(false, MatchOptionsType.IsEqual) == null)
                {
                    base.AddChild(new STAdditionalColumnList());
                }
            }
        }

        /// <summary>
        /// The order is fixed. The cache must be loaded before the field-type overrides are
        /// applied. When the mapping cache was never built because RunWithoutBelteRel is set, every
        /// field-type DSN keeps its constructor or preference default.
        /// </summary>
        private void refreshMappings()
        {
            this.refreshMappingCache();
            // This step runs even when RunWithoutBelteRel is set; any failure inside it falls back
            // to the default pair.
            this.refreshMostWantedEMSK();
            if (this._customMappingCache != null)
            {
                // Each call replaces a field only when a FIELDTYPE mapping with exactly that name
                // exists. The == comparison is case-sensitive, so "street" would not match
                // "Street".
                this.setCustomMappingFieldType(ref this._DefaultEstateTypeDSN, "EstateType");
                this.setCustomMappingFieldType(ref this._DefaultStreetFieldTypeDsn, "Street");
                this.setCustomMappingFieldType(ref this._DefaultGeoFieldTypeDsn, "GeoProperty");
                this.setCustomMappingFieldType(ref this._DefaultCountryPlacePostCodeDSN, "country_zip_city");
                this.setCustomMappingFieldType(ref this._DefaultPurchasePriceFieldTypeDsn, "PurchasePrice");
                this.setCustomMappingFieldType(ref this._DefaultPurchasePricePerSquareMeterFieldTypeDsn, "PurchasePriceM2");
                this.setCustomMappingFieldType(ref this._DefaultPurchaseCustomFieldTypeDsn, "PurchasePriceCustom");
                this.setCustomMappingFieldType(ref this._DefaultRentPriceFieldTypeDsn, "MonthlyRent");
                this.setCustomMappingFieldType(ref this._DefaultRentPricePerSquareMeterFieldTypeDsn, "rentsqf");
                this.setCustomMappingFieldType(ref this._DefaultAnnualLeaseFieldTypeDsn, "annuallease");
                this.setCustomMappingFieldType(ref this._DefaultRentCustomFieldTypeDsn, "RentCustom");
            }
        }

        /// <summary>
        /// The ref parameter lets one helper write into any of the private DSN fields.
        /// FirstOrDefault means the earliest cached mapping wins when names repeat. Mappings of
        /// other types are ignored.
        /// </summary>
        private void setCustomMappingFieldType(ref Guid fieldTypeDSN, string strCustomMappingName)
        {
            CustomMapping mapping1 = null;
            mapping1 = this._customMappingCache.FirstOrDefault((a) => ((a.CustomMappingName == strCustomMappingName) && (a.CustomMappingType == CustomMappingType.FIELDTYPE)));
            if (mapping1 != null)
            {
                fieldTypeDSN = mapping1.CustomMappingLink;
            }
        }

        /// <summary>
        /// Rebuilds the most-wanted list from preferences, keeping only values that match an EMSK
        /// dsn. The two defaults are added when nothing matches or anything throws.
        /// </summary>
        private void refreshMostWantedEMSK()
        {
            string str;
            bool flag1 = false;
            SqlConnection connection1 = null;
            try
            {
                this._mostWantedPropertyAssists = new List<Guid>();
                connection1 = this.Root().AllocateConnection();
                // % is the LIKE wildcard, so every preference whose name starts with this prefix
                // is read.
                str = "MostWantedPropertyAssistAnf%";
                SqlCommand command1 = new SqlCommand("select Value AS [PreferenceValue] from PREFERENCE where NAME LIKE @p1");
                command1.Connection = connection1;
                command1.Parameters.AddWithValue("p1", str);
                FFDataReaderAdapter f1 = new FFDataReaderAdapter(command1.ExecuteReader());
                while (f1.Read())
                {
                    var guid1 = f1.Get("PreferenceValue", default(string));
                    SqlCommand command = new SqlCommand("select count(*) from EMSK where dsn = @p1");
                    // Each count query gets its own connection, because the outer reader keeps
                    // connection1 busy until f1.Close.
                    command.Connection = this.Root().AllocateConnection();
                    command.Parameters.AddWithValue("p1", guid1);
                    int num1;
                    try
                    {
                        // count(*) returns int, so the direct cast matches the scalar type.
                        num1 = (int) command.ExecuteScalar();
                    }
                    finally
                    {
                        command.Connection.Dispose();
                    }
                    if (num1 > 0)
                    {
                        flag1 = true;
                        // new Guid throws FormatException for text that is not a GUID, which jumps
                        // to the catch. For example, if one valid value is added and the next is
                        // malformed, the list ends with that value followed by both defaults.
                        this._mostWantedPropertyAssists.Add(new Guid(guid1));
                    }
                }
                f1.Close();
                // Defaults are added only when no preference value matched.
                if (!flag1)
                {
                    this._mostWantedPropertyAssists.Add(this._DefaultPropAssistMostWantedANF1);
                    this._mostWantedPropertyAssists.Add(this._DefaultPropAssistMostWantedANF2);
                }
            }
            catch (Exception)
            {
                // The list was created before any database access, so it exists here. It may
                // already hold matches found before the failure.
                this._mostWantedPropertyAssists.Add(this._DefaultPropAssistMostWantedANF1);
                this._mostWantedPropertyAssists.Add(this._DefaultPropAssistMostWantedANF2);
            }
            finally
            {
                if (connection1 != null)
                {
                    connection1.Dispose();
                }
            }
        }

        /// <summary>
        /// Replaces the mapping cache with every CustomMapping row. When RunWithoutBelteRel is set,
        /// the cache is left as it was, which is null if it was never built.
        /// </summary>
        private void refreshMappingCache()
        {
            string str = string.Empty;
            if (!RunWithoutBelteRel)
            {
                SqlConnection connection = this.Root().AllocateConnection();
                SqlCommand command = new SqlCommand("select Name,Entity_Name,Link_DSN from CustomMapping");
                command.Connection = connection;
                FFDataReaderAdapter reader = new FFDataReaderAdapter(command.ExecuteReader());
                // A fresh list on each call means that rows deleted since the last refresh drop
                // out of the cache.
                this._customMappingCache = new List<CustomMapping>();
                try
                {
                    while (reader.Read())
                    {
                        CustomMapping item = new CustomMapping();
                        item.CustomMappingName = reader.Get("Name", default(string));
                        item.CustomMappingLink = reader.Get("Link_DSN", new Guid());
                        str = reader.Get("Entity_Name", default(string));
                        // Entity_Name is compared exactly. Any other value, including null,
                        // becomes None, which setCustomMappingFieldType never matches.
                        if (str == "FIELDTYPE")
                        {
                            item.CustomMappingType = CustomMappingType.FIELDTYPE;
                        }
                        else if (str == "ACTIVITYTYPE")
                        {
                            item.CustomMappingType = CustomMappingType.ACTIVITYTYPE;
                        }
                        else if (str == "CHARACTERISTIC")
                        {
                            item.CustomMappingType = CustomMappingType.CHARACTERISTIC;
                        }
                        else
                        {
                            item.CustomMappingType = CustomMappingType.None;
                        }
                        this._customMappingCache.Add(item);
                    }
                }
                finally
                {
                    // The reader is closed before its connection is disposed, even when reading
                    // throws.
                    reader.Close();
                    connection.Dispose();
                }
            }
        }

        /// <summary>
        /// Runs the same three refresh steps as RefreshSettings once the node is added, after
        /// base.OnAdd.
        /// </summary>
        protected override void OnAdd()
        {
            base.OnAdd();
            this.refreshFileSettings();
            this.refreshDatabaseSettings();
            this.refreshMappings();
        }

        /// <summary>
        /// Field-type DSNs are not reset to their constructor defaults here. A mapping removed
        /// since the last refresh therefore leaves its previously applied value in place, while the
        /// most-wanted list and the std values are read fresh.
        /// </summary>
        internal void RefreshSettings()
        {
            this.refreshFileSettings();
            this.refreshDatabaseSettings();
            this.refreshMappings();
        }

        /// <summary>
        /// These methods hide the base members with typed results. The as casts return null when
        /// the node is not of the expected type.
        /// </summary>
        public new ISRRootNode Parent()
        {
            return (base.Parent() as ISRRootNode);
        }

        public new STNode FirstChild()
        {
            return (base.FirstChild() as STNode);
        }

        public new STNode LastChild()
        {
            return (base.LastChild() as STNode);
        }

        /// <summary>
        /// The array cast yields null unless the base array's runtime type is STNode[] or a derived
        /// array, even when every element is an STNode.
        /// </summary>
        public new STNode[] Childs()
        {
            return (base.Childs() as STNode[]);
        }

        /// <summary>
        /// Built from the root's BelteRelPath on each access.
        /// </summary>
        public string FFIniFullFileName =>
            Path.Combine(base.Root().BelteRelPath, "BelteRel.ini");

        /// <summary>
        /// Path.Combine keeps the forward slash inside the relative part as written.
        /// </summary>
        public string FFSQLIniFullFileName =>
            Path.Combine(base.Root().BelteRelPath, @"sql/sql.ini");

        /// <summary>
        /// Null until refreshFileSettings adds the child, and it stays null when RunWithoutBelteRel
        /// is set.
        /// </summary>
        public STAdditionalColumnList AdditionalColumns =>
            base.FindFirst<STAdditionalColumnList>(false, MatchOptionsType.IsEqual);

        /// <summary>
        /// The private setter means only refreshFileSettings changes this value. It keeps its
        /// default when RunWithoutBelteRel is set.
        /// </summary>
        public bool NonePermissionEntriesShow
        {
            get => 
                base.GetValue<bool>((Expression<Func<bool>>) (() => this.NonePermissionEntriesShow));
            private set => 
                base.SetValue<bool>((Expression<Func<bool>>) (() => this.NonePermissionEntriesShow), value, true);
        }

        public string NonePermissionEntriesText
        {
            get => 
                base.GetValue<string>((Expression<Func<string>>) (() => this.NonePermissionEntriesText));
            private set => 
                base.SetValue<string>((Expression<Func<string>>) (() => this.NonePermissionEntriesText), value, true);
        }

        public string PreselectionOfDocument
        {
            get => 
                base.GetValue<string>((Expression<Func<string>>) (() => this.PreselectionOfDocument));
            private set => 
                base.SetValue<string>((Expression<Func<string>>) (() => this.PreselectionOfDocument), value, true);
        }

        /// <summary>
        /// Read from the application settings on every access, not cached here.
        /// </summary>
        public bool RunWithoutBelteRel =>
            Settings.Default.RunWithoutBelteRel;

        public bool UseSkinFramework =>
            Settings.Default.UseSkinFramework;

        public bool ShowControlTags =>
            Settings.Default.ShowControlTags;

        public bool TranslateUI
        {
            get => 
                base.GetValue<bool>((Expression<Func<bool>>) (() => this.TranslateUI));
            private set => 
                base.SetValue<bool>((Expression<Func<bool>>) (() => this.TranslateUI), value, true);
        }

        public bool TranslateContent
        {
            get => 
                base.GetValue<bool>((Expression<Func<bool>>) (() => this.TranslateContent));
            private set => 
                base.SetValue<bool>((Expression<Func<bool>>) (() => this.TranslateContent), value, true);
        }

        /// <summary>
        /// Three cases. Never assigned returns the user's division via _divisionNo. Assigned null
        /// returns null with no fallback. Assigned division 5 looks up FindByDivisionNo(5).
        /// Refreshes do not clear an explicit assignment.
        /// </summary>
        public DSDivision DivisionEstate
        {
            get
            {
                if (this._divEstateAssigned)
                {
                    if (this._divNoEstate != null)
                    {
                        return this.Root().DataSet.Divisions.FindByDivisionNo(this._divNoEstate.Value);
                    }
                    return null;
                }
                return this.Root().DataSet.Divisions.FindByDivisionNo(this._divisionNo);
            }
            set
            {
                if (value != null)
                {
                    this._divNoEstate = new int?(value.DivisionNo);
                }
                else
                {
                    this._divNoEstate = null;
                }
                this._divEstateAssigned = true;
            }
        }

        /// <summary>
        /// Same pattern as DivisionEstate, but with its own number and flag, so the two can differ.
        /// </summary>
        public DSDivision DivisionInquiry
        {
            get
            {
                if (this._divInquiryAssigned)
                {
                    if (this._divNoInquiry != null)
                    {
                        return this.Root().DataSet.Divisions.FindByDivisionNo(this._divNoInquiry.Value);
                    }
                    return null;
                }
                return this.Root().DataSet.Divisions.FindByDivisionNo(this._divisionNo);
            }
            set
            {
                if (value != null)
                {
                    this._divNoInquiry = new int?(value.DivisionNo);
                }
                else
                {
                    this._divNoInquiry = null;
                }
                this._divInquiryAssigned = true;
            }
        }

        /// <summary>
        /// InListFrom, ShortOfferFrom and LongOfferFrom come from std. Callers can set them, but
        /// the next refresh overwrites those values.
        /// </summary>
        public int InListFrom { get; set; }

        public int ShortOfferFrom { get; set; }

        public int LongOfferFrom { get; set; }

        /// <summary>
        /// The four priority bounds come from PREFERENCE and default to 0 when their rows are
        /// missing.
        /// </summary>
        public int EstateMinPriority { get; set; }

        public int EstateMaxPriority { get; set; }

        public int InquiryMinPriority { get; set; }

        public int InquiryMaxPriority { get; set; }

        /// <summary>
        /// These flags are overwritten from PREFERENCE on every refresh.
        /// </summary>
        public bool Insertion { get; set; }

        public bool Allgemein { get; set; }

        public bool Zweifel { get; set; }

        public bool ActiveEstates { get; set; }

        public bool ActiveInquiries { get; set; }

        public Guid DefaultEstateTypeDSN =>
            this._DefaultEstateTypeDSN;

        public Guid CountryPlacePostCodeDSN =>
            this._DefaultCountryPlacePostCodeDSN;

        /// <summary>
        /// Null when WÄHRUNG is NULL or before the first refresh.
        /// </summary>
        public string Currency =>
            this._currency;

        /// <summary>
        /// Loaded lazily from the current user record, with Guid.Empty as the "not loaded" marker.
        /// new Guid throws when the DSN field holds non-GUID text.
        /// </summary>
        public Guid CurrentUserDsn
        {
            get
            {
                if (this._currentUserDsn == Guid.Empty)
                {
                    FFRecordSetAdapter currentUserRS = this.Root().FFApplication.GetCurrentUserRS();
                    currentUserRS.MoveFirst();
                    this._currentUserDsn = new Guid(currentUserRS.Fields("DSN").Value.ToString());
                }
                return this._currentUserDsn;
            }
        }

        /// <summary>
        /// Each of these is an empty string when its std column is NULL, and null before the first
        /// refresh.
        /// </summary>
        public string Kennung_AD =>
            this._kennung_AD;

        public string Kennung_ANF =>
            this._kennung_ANF;

        public string Kennung_OBJ =>
            this._kennung_OBJ;

        public string Kennung_AKT =>
            this._kennung_AKT;

        /// <summary>
        /// Returns the list itself rather than a copy. Each refresh assigns a new list, so a
        /// reference taken earlier keeps the old entries.
        /// </summary>
        public List<Guid> MostWantedPropertyAssists =>
            this._mostWantedPropertyAssists;

        public Guid GeoFieldTypeDSN =>
            this._DefaultGeoFieldTypeDsn;

        public Guid StreetFieldTypeDSN =>
            this._DefaultStreetFieldTypeDsn;

        /// <summary>
        /// Holds the constructor default unless a "PurchasePrice" mapping replaced it.
        /// </summary>
        public Guid PurchasePriceFieldTypeDSN
        {
            get => 
                this._DefaultPurchasePriceFieldTypeDsn;
            private set => 
                this._DefaultPurchasePriceFieldTypeDsn = value;
        }

        public Guid PurchasePriceSquareMeterFieldTypeDSN
        {
            get => 
                this._DefaultPurchasePricePerSquareMeterFieldTypeDsn;
            private set => 
                this._DefaultPurchasePricePerSquareMeterFieldTypeDsn = value;
        }

        /// <summary>
        /// Guid.Empty unless a "PurchasePriceCustom" mapping supplied a link.
        /// </summary>
        public Guid PurchaseCustomFieldTypeDSN
        {
            get => 
                this._DefaultPurchaseCustomFieldTypeDsn;
            private set => 
                this._DefaultPurchaseCustomFieldTypeDsn = value;
        }

        public Guid RentPriceFieldTypeDSN
        {
            get => 
                this._DefaultRentPriceFieldTypeDsn;
            private set => 
                this._DefaultRentPriceFieldTypeDsn = value;
        }

        public Guid RentPricePerSquareMeterFieldTypeDSN
        {
            get => 
                this._DefaultRentPricePerSquareMeterFieldTypeDsn;
            private set => 
                this._DefaultRentPricePerSquareMeterFieldTypeDsn = value;
        }

        public Guid AnnualLeaseFieldTypeDSN
        {
            get => 
                this._DefaultAnnualLeaseFieldTypeDsn;
            private set => 
                this._DefaultAnnualLeaseFieldTypeDsn = value;
        }

        /// <summary>
        /// Guid.Empty unless a "RentCustom" mapping supplied a link.
        /// </summary>
        public Guid RentCustomFieldTypeDSN
        {
            get => 
                this._DefaultRentCustomFieldTypeDsn;
            private set => 
                this._DefaultRentCustomFieldTypeDsn = value;
        }

        /// <summary>
        /// True only when KURZEXPOSESBUCHEN equals 1. Callers can set it until the next refresh.
        /// </summary>
        public bool BookActivityOnShortOffer { get; set; }

        /// <summary>
        /// An empty string before the first refresh, and also when LAND is NULL.
        /// </summary>
        public string Country =>
            this._country;
    }
}
