/*
 * Serves as the root of a node tree that owns configuration, database connection strings, the
 * current estate, inquiry and address selection, and the logging and change events for the whole
 * tree. The constructor fixes the install path, reads the SQL ini file under it to build ADO.NET
 * and OLE DB connection strings, adds the child lists, and registers stepped range lists in the
 * shared registry. Setting a Current*Dsn property loads the matching record from the data set, and
 * an inquiry that carries an address also sets CurrentAddressDsn. AutoCalculateSelectionKind
 * derives the selection kind from which DSNs are set and marks a selection run as pending, which
 * ExecuteSelection with forceUpdate false then consumes. Log calls from any node end up in the
 * LogMessage event.
 */
namespace BelteRel.ISR.MainModule {
    using System;
    using System.Linq.Expressions;
    using System.Threading;
    using System.Data.SqlClient;
    using System.IO;
    using System.Windows.Forms;
    using System.Text;
 
    using BelteRel.Common;
    using BelteRel.Common.Nodes;
    using BelteRel.Common.Nodes.Enums;
    using BelteRel.Common.Nodes.Interfaces;
    using BelteRel.Common.Messaging;
    using BelteRel.Common.Classic;
    using BelteRel.Common.ComponentModel;
    using BelteRel.Common.RangeManagement.Interfaces;
    using BelteRel.DAL.MSSQL;
    
    using BelteRel.ISR.Common.Enums;
    using BelteRel.ISR.Common;
    using BelteRel.ISR.Engine;
    using BelteRel.ISR.MainModule.Settings;
    using BelteRel.ISR.MainModule.Selection;
    using BelteRel.ISR.MainModule.DataSet;      
    using BelteRel.ISR.MainModule.Event.Args;
    
    using BelteRel.ISR.MainModule.DataSet.Addresses;
    using BelteRel.ISR.MainModule.DataSet.Estates;
    using BelteRel.ISR.MainModule.DataSet.Inquiries;
 
    public class ISRRootNode : ISRBaseNode {
        /// <summary>
        /// Static, so it is shared across instances and holds the ID of whichever root was
        /// constructed or initialized last.
        /// </summary>
        public static System.Guid RootNodeId { get; private set; }

        // override base methods    
        protected override void OnInitialized() {
            base.OnInitialized();
            
            // Re-syncs the static ID with the node's final NodeID after base initialization, in
            // case it differs from the GUID set in the constructor.
            RootNodeId = NodeID;
        }

        /// <summary>
        /// Erstellt den Root- Kontext für das ISR.OCX
        /// </summary>
        /// <param name="ffApp">
        /// BelteRel Applikation Objekt. Falls Null, wird die Applikation selbst erzeugt.
        /// </param>
        /// <param name="uiSyncContext">Synchronization Context für den UI Thread</param>
        public ISRRootNode(FFApplicationAdapter ffApp, SynchronizationContext uiSyncContext, string belteRelPath = "") : base() {
            // The root makes its own GUID instead of taking one from a parent, and publishes it
            // statically before any argument is checked.
            var rootId = System.Guid.NewGuid();
            ((INode)this).SetNodeID(rootId);
            RootNodeId = rootId;
            
            // Checked before the path and connection strings are built, so a missing UI context
            // fails fast without reading the ini file.
            if (uiSyncContext == null) {
                throw new ArgumentNullException("uiSyncContext");
            }
            this.UISyncContext = uiSyncContext;
            
            // BelteRel Application Adapter binding
            if( ffApp != null) {
                // buildPath guarantees a trailing separator, for example "C:\BelteRel" becomes
                // "C:\BelteRel\". A null path throws in buildPath before anything else is read.
                this.BelteRelPath = buildPath(ffApp.BelteRelPath);
                // Only this branch stores an adapter; in the other branch FFApplication stays
                // empty until its getter creates one lazily.
                this.FFApplication = ffApp; 
               
            } else {
                // Without an adapter, the install path comes from the optional parameter and goes
                // through the same trailing-separator rule.
                this.BelteRelPath = buildPath(belteRelPath);
            } 
            
            // make database connection strings
            this.makeConnetionStrings();
            
            // The child nodes must exist before the Settings, DataSet and similar getters are
            // read, since those getters search the children each time.
            AddChild(new ISRSettings());
            AddChild(new ISRSelectionList());
            AddChild(new ISRDataSet());
            AddChild(new ISRDocumentList());
            AddChild(new ISRWeightList());
            AddChild(new ISRTradeTypeList());
            // Runs on every construction, so each new root adds another full set of range lists to
            // the shared range management.
            this.registerRangeSettings();
            this.OfferingEnabled = true;
        }

        /// <summary>
        /// Builds eleven sub-range lists, from 0–10 up to 0–100,000,000,000, and adds them to the
        /// range management taken from FFRegistry in ascending order of size. Each CreateSetting
        /// call passes a lower bound, an upper bound and a step, and the bands in each list meet
        /// without gaps.
        /// </summary>
        private void registerRangeSettings() {
            ISubRangeList subRange;
            var rmFactory = FFRegistry.Get<IRMFactory>();
            var rm = FFRegistry.Get<IRangeManagement>();
            
            // 0 - 10 in Einerschritten
            subRange = rmFactory.CreateSubRangeList();
            // The smallest list is the only one with five bands, all with step 1; every larger
            // list has three bands.
            subRange.AddSetting(rmFactory.CreateSetting(0, 2, 1));
            subRange.AddSetting(rmFactory.CreateSetting(3, 4, 1));
            subRange.AddSetting(rmFactory.CreateSetting(5, 7, 1));
            subRange.AddSetting(rmFactory.CreateSetting(8, 9, 1));
            subRange.AddSetting(rmFactory.CreateSetting(10, 10, 1));
            rm.AddSubRangeList(subRange);
            
            // 0 - 100 in Einerschritten
            subRange = rmFactory.CreateSubRangeList();
            // The actual steps here are 1 up to 20, 2 from 21 to 50 and 5 from 51 to 100. The same
            // 1–2–5 step pattern, scaled by ten, repeats in every later list.
            subRange.AddSetting(rmFactory.CreateSetting(0, 20, 1));
            subRange.AddSetting(rmFactory.CreateSetting(21, 50, 2));
            subRange.AddSetting(rmFactory.CreateSetting(51, 100, 5));
            rm.AddSubRangeList(subRange);
            
            // 0 - 1000 in Zehnerschritten
            subRange = rmFactory.CreateSubRangeList();
            subRange.AddSetting(rmFactory.CreateSetting(0, 200, 10));
            subRange.AddSetting(rmFactory.CreateSetting(201, 500, 20));
            subRange.AddSetting(rmFactory.CreateSetting(501, 1000, 50));
            rm.AddSubRangeList(subRange);

            // 0 - 10.000 in Hunderterschritten
            subRange = rmFactory.CreateSubRangeList();
            subRange.AddSetting(rmFactory.CreateSetting(0, 2000, 100));
            subRange.AddSetting(rmFactory.CreateSetting(2001, 5000, 200));
            subRange.AddSetting(rmFactory.CreateSetting(5001, 10000, 500));
            rm.AddSubRangeList(subRange);
            
            // 0 - 100.000 in Tausenderschritten
            subRange = rmFactory.CreateSubRangeList();
            subRange.AddSetting(rmFactory.CreateSetting(0, 20000, 1000));
            subRange.AddSetting(rmFactory.CreateSetting(20001, 50000, 2000));
            subRange.AddSetting(rmFactory.CreateSetting(50001, 100000, 5000));
            rm.AddSubRangeList(subRange);
            
            // 0 - 1.000.000 in Zehntausenderschritten
            subRange = rmFactory.CreateSubRangeList();
            subRange.AddSetting(rmFactory.CreateSetting(0, 200000, 10000));
            subRange.AddSetting(rmFactory.CreateSetting(200001, 500000, 20000));
            subRange.AddSetting(rmFactory.CreateSetting(500001, 1000000, 50000));
            rm.AddSubRangeList(subRange);

            // 0 - 10.000.000 in Hunderttausenderschritten
            subRange = rmFactory.CreateSubRangeList();
            subRange.AddSetting(rmFactory.CreateSetting(0, 2000000, 100000));
            subRange.AddSetting(rmFactory.CreateSetting(2000001, 5000000, 200000));
            subRange.AddSetting(rmFactory.CreateSetting(5000001, 10000000, 500000));
            rm.AddSubRangeList(subRange);
            
            // 0 - 100.000.000 in Millionenschritten
            subRange = rmFactory.CreateSubRangeList();
            subRange.AddSetting(rmFactory.CreateSetting(0, 20000000, 1000000));
            subRange.AddSetting(rmFactory.CreateSetting(20000001, 50000000, 2000000));
            subRange.AddSetting(rmFactory.CreateSetting(50000001, 100000000, 5000000));
            rm.AddSubRangeList(subRange);
            
            // 0 - 1.000.000.000 in Zehnmillionenschritten
            subRange = rmFactory.CreateSubRangeList();
            subRange.AddSetting(rmFactory.CreateSetting(0, 200000000, 10000000));
            subRange.AddSetting(rmFactory.CreateSetting(200000001, 500000000, 20000000));
            subRange.AddSetting(rmFactory.CreateSetting(500000001, 1000000000, 50000000));
            rm.AddSubRangeList(subRange);
            
            // 0 - 10.000.000.000 in Hundertmillionenschritten
            subRange = rmFactory.CreateSubRangeList();
            // 2,000,000,000 still fits in an int (maximum 2,147,483,647), so this band can use
            // plain literals.
            subRange.AddSetting(rmFactory.CreateSetting(0, 2000000000, 100000000));
            // 5,000,000,000 exceeds the int range, so from here on the bounds and steps are
            // written as long literals.
            subRange.AddSetting(rmFactory.CreateSetting(2000000001L, 5000000000L, 200000000L));
            subRange.AddSetting(rmFactory.CreateSetting(5000000001L, 10000000000L, 500000000L));
            rm.AddSubRangeList(subRange);
            
            // 0 - 100.000.000.000 in Milliardenschritten
            subRange = rmFactory.CreateSubRangeList();
            subRange.AddSetting(rmFactory.CreateSetting(0L, 20000000000L, 1000000000L));
            subRange.AddSetting(rmFactory.CreateSetting(20000000001L, 50000000000L, 2000000000L));
            subRange.AddSetting(rmFactory.CreateSetting(50000000001L, 100000000000L, 5000000000L));
            rm.AddSubRangeList(subRange);
            
        }
        
        /// <summary>
        /// Erstellt die Verbindungsstrings für die jeweiligen Datenbankverbindungen
        /// </summary>
        private void makeConnetionStrings() {

            // set default values
            string sqlServer = this.BelteRelPath;
            // Each default is kept unless the ini file has a matching key.
            string loginName = "sa";
            string serverName = "";
            string dBaseName = "BelteRel";
            string password = "";
            
            // parse SQL-Ini File
            var iniStream = new StreamReader(sqlServer + @"\SQL\SQL.INI", Encoding.Default);
               
            // Reads key=value lines; keys are compared in upper case, so "ServerName" and
            // "SERVERNAME" both match. If a key repeats, the last occurrence wins.
            try {
            
                while(!iniStream.EndOfStream) {
                    var lineValue = iniStream.ReadLine();
                    
                    if(!String.IsNullOrEmpty(lineValue)) {
                        // Keys and values are not trimmed, so "SERVERNAME = x" does not match.
                        // Only the text between the first and second '=' is kept, so
                        // "PASSWORD=ab=c" yields "ab".
                        var lineValueList = lineValue.Split('=');
                        
                        if (lineValueList[0].ToUpper() == "LOGINNAME") loginName = lineValueList[1];
                        if (lineValueList[0].ToUpper() == "SERVERNAME") serverName = lineValueList[1];
                        if (lineValueList[0].ToUpper() == "DATABASENAME") dBaseName = lineValueList[1];
                        if (lineValueList[0].ToUpper() == "PASSWORD") password = lineValueList[1];
                    }
                }
            
            }
            finally {
                // Runs in finally so the file handle is released even if reading or splitting a
                // line throws.
                iniStream.Close();
                iniStream.Dispose();
            }
            
            // decrypt password
            if(!String.IsNullOrEmpty(password)) {
                // Only a non-empty password is decrypted, using the DAL crypt converter with a
                // fixed key. An empty or missing password is passed on as it is.
                var key = 5689324;
                password = BelteRel.DAL.MSSQL.ObvaLix.FFCryptConverter.DeCryptString(password, key);
            }
            
            
            // build AdoNet DBase Connection string
            var sbAdo = new StringBuilder();
            // The parts are appended as plain text with no escaping, so a value containing ';'
            // would split into extra connection-string keys.
            sbAdo.Append("Integrated Security=False");
            sbAdo.Append("; USER ID=" + loginName);
            sbAdo.Append("; Pwd=" + password);
            sbAdo.Append("; Database=" + dBaseName);
            sbAdo.Append("; Server=" + serverName);
            
            // The OLE DB string built next uses the same four values in its own key syntax.
            this.AdoNetConnectionString = sbAdo.ToString();
            
            // build OleDb connection string
            this.OleConnectionString = string.Format("provider=sqloledb;data source={0};Initial Catalog={1};user id={2};password={3}", serverName, dBaseName, loginName, password);
        }

        /// <summary>
        /// Derives the kind from which of the three DSNs are set. Estate only gives Estate, and
        /// inquiry only gives Inquiry; an address alone, with no estate or inquiry, gives Address,
        /// and nothing set gives NoSelection. When estate and inquiry are both set, none of the
        /// checks match and the result stays No. The address is ignored whenever an estate or an
        /// inquiry is set.
        /// </summary>
        private ISRSelectionKind calculateCurrentSelectionKind() {
            var currentSelKind = ISRSelectionKind.No;
            
            if (CurrentEstateDsn != Guid.Empty && CurrentInquiryDsn == Guid.Empty) { currentSelKind = ISRSelectionKind.Estate; }
            if (CurrentInquiryDsn != Guid.Empty && CurrentEstateDsn == Guid.Empty) { currentSelKind = ISRSelectionKind.Inquiry; }
            
            // Adresse verwenden
            if (CurrentInquiryDsn == Guid.Empty && CurrentEstateDsn == Guid.Empty && CurrentAddressDsn != Guid.Empty) { currentSelKind = ISRSelectionKind.Address; }
            
            // Keine Daten -> keine Auswahl
            if (CurrentInquiryDsn == Guid.Empty && CurrentEstateDsn == Guid.Empty && CurrentAddressDsn == Guid.Empty) { currentSelKind = ISRSelectionKind.NoSelection; }
            
            return currentSelKind;
        }
        
        // Notofy Methoden
        private void notifyLogMessage(FFLogMessage message) {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate. With no subscriber the message is dropped.
            EventHandler<FFLogMsgEventArgs> temp = this.LogMessage;
            if (temp != null) { 
                var e = new FFLogMsgEventArgs(message);
                temp(this, e);
            }
        }
        
        private void notifyViewKindChanged(ISRViewKind oldValue, ISRViewKind newValue) {
            EventHandler<ISRViewKindChangedEventArgs> temp = this.ViewKindChanged;
            if (temp != null) { 
                var args = new ISRViewKindChangedEventArgs(oldValue, newValue);
                temp(this, args);
            }
        }
        
        private void notifySelectionChanged(ISRSelectionKind oldValue, ISRSelectionKind newValue, Guid oldEntityDSN, Guid newEntityDSN) {
            // Subscribers get the old and new kind plus the old and new entity DSNs.
            EventHandler<ISRSelectionChangedEventArgs> temp = this.SelectionChanged;
            if (temp != null) { 
                var args = new ISRSelectionChangedEventArgs(oldValue, newValue, oldEntityDSN, newEntityDSN);
                temp(this, args);
            } 
        }
        
        private void notifyAfterExecuteSelection() {
            // Raised only after a selection run actually executes, whether forced or triggered by
            // the pending flag.
            var temp = this.AfterExecuteSelection;
            if (temp != null) { 
                temp(this, System.EventArgs.Empty);
            } 
        }
        
        /// <summary>
        /// Public and raised on demand; the selection setters shown here do not call it.
        /// </summary>
        public void notifyAfterSelectionChanged() {
            var temp = this.AfterSelectionChanged;
            if (temp != null) { 
                temp(this, System.EventArgs.Empty);
            } 
        }
        
        
        #region database access functions

        /// <summary>
        /// The caller owns the returned open connection and should hand it back to
        /// ReleaseConnection. Open throws if the server cannot be reached with the built
        /// credentials.
        /// </summary>
        public SqlConnection AllocateConnection() {
            SqlConnection dbCon = new SqlConnection(this.AdoNetConnectionString);
            dbCon.Open();
            
            return dbCon;
        }
        
        /// <summary>
        /// Closes and disposes the connection; it must not be used again afterwards.
        /// </summary>
        internal void ReleaseConnection(SqlConnection dbCon) {
            dbCon.Close();
            dbCon.Dispose();
        }
        #endregion
        
        
        /// <summary>
        /// Set once, from the constructor path through makeConnetionStrings; the private setter
        /// keeps it read-only from outside.
        /// </summary>
        internal string OleConnectionString { 
            get { return GetValue<string>(() => OleConnectionString); } 
            private set { SetValue(() => OleConnectionString, value, true); }            
        }
        
        
        /// <summary>
        /// Getter/Property AdoNetConnectionString
        /// </summary>
        public string AdoNetConnectionString { 
            get { return GetValue<string>(() => AdoNetConnectionString); } 
            private set { SetValue(() => AdoNetConnectionString, value, true); }            
        }

        /// <summary>
        /// Getter/Property UISyncContext
        /// </summary>
        internal SynchronizationContext UISyncContext { 
            // Required and set in the constructor; it is never replaced afterwards.
            get { return GetValue<SynchronizationContext>(() => UISyncContext); } 
            private set { SetValue(() => UISyncContext, value, true); }            
        }
        
        #region base Node overrides
        /// <summary>
        /// The root always reports Root, regardless of the state of its children.
        /// </summary>
        protected override NodeStateType GetNodeState() {
            return NodeStateType.Root;
        }    
        #endregion
        
        #region internal Logging functions
        // internal Logging function for all nodes.
        protected internal override void Log(FFLogMsgType logType, string logMessage) {
            // Every log overload ends in notifyLogMessage, so the LogMessage event is the only
            // place log output leaves the tree.
            notifyLogMessage(new FFLogMessage(logType, logMessage));
        }
        
        protected internal override void Log(FFLogMsgType logType, string format, params object[] args) {
            // Formats before raising, so a format string whose placeholders don't match args
            // throws FormatException here.
            notifyLogMessage(new FFLogMessage(logType, string.Format(format, args)));
        }
        
        protected internal override void Log(FFLogMessage logMessage) {
            notifyLogMessage(logMessage);
        }
        
        #endregion
        
        /// <summary>
        /// Lädt die ausgewählten Datenobjekte anhand der aktuellen DSNs neu
        /// </summary>
        public void PrepareSelection() {
            // Unlike the DSN setters, this reloads all three objects even if no DSN changed, and
            // clears any object whose DSN is empty.
            if (CurrentInquiryDsn != Guid.Empty) {
                SelectionInquiry = DataSet.Inquiries.GetDataNode(CurrentInquiryDsn);
            } else {
                SelectionInquiry = null;
            }
            
            if (CurrentAddressDsn != Guid.Empty) {
                SelectionAddress = DataSet.Addresses.GetDataNode(CurrentAddressDsn);
            } else {
                SelectionAddress = null;
            }
            
            if (CurrentEstateDsn != Guid.Empty) {
                SelectionEstate = DataSet.Estates.GetDataNode(CurrentEstateDsn);
            } else {
                SelectionEstate = null;
            }
            
            // Passes the same kind as old and new, with empty DSNs, so subscribers treat it as a
            // refresh signal rather than a change of kind.
            notifySelectionChanged(Root().SelectionKind, Root().SelectionKind, Guid.Empty, Guid.Empty);
        }
        
        
        /// <summary>
        /// Getter/Property ISRSettings 
        /// </summary>
        public ISRSettings Settings { 
            // Searches the children on each read instead of caching, so the result follows the
            // tree as it currently stands.
            get { return FindFirst<ISRSettings>(matchOption: MatchOptionsType.IsEqual); }
        }
        
        /// <summary>
        /// Getter/Property ISRSelectionList 
        /// </summary>
        public ISRSelectionList SelectionList { 
            // SelectionList and Selection run the same search and return the same ISRSelectionList
            // child.
            get { return FindFirst<ISRSelectionList>(matchOption: MatchOptionsType.IsEqual ); }
        }
        
        /// <summary>
        /// Getter/Property SelectionList 
        /// </summary>
        public ISRSelectionList Selection { 
            get { return FindFirst<ISRSelectionList>(matchOption: MatchOptionsType.IsEqual ); }
        }
        
        
        /// <summary>
        /// Getter ISRDataSet 
        /// </summary>
        public ISRDataSet DataSet { 
            // The DSN setters and PrepareSelection load records through this child's Estates,
            // Inquiries and Addresses collections.
            get { return FindFirst<ISRDataSet>(matchOption: MatchOptionsType.IsEqual); }
        }
        
        /// <summary>
        /// Getter DocumentList 
        /// </summary>
        public ISRDocumentList DocumentList { 
            get { return FindFirst<ISRDocumentList>(matchOption: MatchOptionsType.IsEqual); }
        }

        
        /// <summary>
        /// Getter WeightList 
        /// </summary>
        public ISRWeightList WeightList { 
            get { return FindFirst<ISRWeightList>(matchOption: MatchOptionsType.IsEqual); }
        }
        
        
        /// <summary>
        /// Gibt das aktuell ausgewählte DSEstate Objekt oder null zurück.
        /// </summary>
        public DSEstate SelectionEstate {
            get { return GetValue<DSEstate>(() => SelectionEstate); }
            private set { SetValue(() => SelectionEstate, value, true); }
        }
        

        /// <summary>
        /// Gibt das aktuell ausgewählte DSAddress Objekt oder null zurück.
        /// </summary>
        public DSAddress SelectionAddress {
            get { return GetValue<DSAddress>(() => SelectionAddress); }
            // Internal, unlike the estate and inquiry setters, so other classes in this assembly
            // can also set the address object directly.
            internal set { SetValue(() => SelectionAddress, value, true); }
        }

        
        /// <summary>
        /// Gibt das aktuell ausgewählte DSInquiry Objekt oder null zurück.
        /// </summary>
        public DSInquiry SelectionInquiry {
            get { return GetValue<DSInquiry>(() => SelectionInquiry); }
            private set { SetValue(() => SelectionInquiry, value, true); }
        }
        
        
        /// <summary>
        /// Installationspfad mit abschließendem Verzeichnistrennzeichen
        /// </summary>
        public string BelteRelPath {
            get { return GetValue<string>(() => BelteRelPath); }
            private set { SetValue(() => BelteRelPath, value, true); }
            
        }
        
        /// <summary>
        /// The path is worked out on first read and cached from then on, for example "C:\BelteRel\"
        /// gives "C:\BelteRel\Pic.Obj". An empty stored value is recomputed on the next read.
        /// </summary>
        public string BelteRelPicObjPath {
            get{ 
                var picObjPath = GetValue<string>(() => BelteRelPicObjPath);
                
                if(string.IsNullOrEmpty(picObjPath)) {
                    picObjPath = Path.Combine(this.BelteRelPath, "Pic.Obj");
                    SetValue(() => BelteRelPicObjPath, picObjPath, true);
                }   
                
                return picObjPath;
            }
        }
        
        /// <summary>
        /// The skins path is cached in the same way, relative to BelteRelPath.
        /// </summary>
        public string BelteRelSkinsPath {
            get {
                var belteRelSkinsPath = GetValue<string>(() => BelteRelSkinsPath);

                if (String.IsNullOrEmpty(belteRelSkinsPath))
                {
                    // For example "C:\App\" gives "C:\App\System\Styles\" followed by the style
                    // file name; the result is stored on first read.
                    belteRelSkinsPath = Path.Combine(BelteRelPath, @"System\Styles\BelteRel.cjstyles");
                    SetValue(() => BelteRelSkinsPath, belteRelSkinsPath, true);
                }
               
                return belteRelSkinsPath;
            }
        }

        /// <summary>
        /// Getter and setter both run through the base value store. The language pack is updated
        /// only when SetValue returns true, so setting the same LCID again does not touch the
        /// application.
        /// </summary>
        public int CurrentContentLCID {
            get{ return GetValue<int>(() => CurrentContentLCID); }
            set{ 
                if (SetValue(() => CurrentContentLCID, value, true)) {
                    // Reading FFApplication here may create an adapter, and it reapplies the
                    // language settings before the content LCID is assigned.
                    FFApplication.LanguagePack.ContentLCID = value;
                }
            }
        }
        

        /// <summary>
        /// Getter/Property TradeTypes 
        /// </summary>
        public ISRTradeTypeList TradeTypes { 
            get { return FindFirst<ISRTradeTypeList>(matchOption: MatchOptionsType.IsEqual); }
        }

        
        /// <summary>
        /// Getter/Property CurrentEstateDsn 
        /// </summary>
        public Guid CurrentEstateDsn { 
            get { return GetValue<Guid>(() => CurrentEstateDsn); } 
            internal set {
                // Logging and reloading happen only when SetValue returns true, so assigning the
                // same DSN again does not reload the estate.
                if (SetValue(() => CurrentEstateDsn, value, true)) {
                    Log(FFLogMsgType.Debug, "ISRRootNode.CurrentEstateDsn=>{0}", value);
                    
                    // The estate is looked up with the freshly stored value, so SelectionEstate
                    // follows every change, including a change to an empty DSN.
                    this.SelectionEstate = this.DataSet.Estates.GetDataNode(this.CurrentEstateDsn);
                }
            }
        }
        
        /// <summary>
        /// Getter/Property CurrentInquiryDsn 
        /// </summary>
        public Guid CurrentInquiryDsn { 
            get { return GetValue<Guid>(() => CurrentInquiryDsn); }
            internal set {
                // Passes false as the third SetValue argument, while the estate and address
                // setters pass true.
                if (SetValue(() => CurrentInquiryDsn, value, false)) {
                    Log(FFLogMsgType.Debug, "ISRRootNode.CurrentInquiryDsn=>{0}", value);

                    SelectionInquiry = DataSet.Inquiries.GetDataNode(CurrentInquiryDsn);
                    
                    // Cascades into CurrentAddressDsn, which in turn loads SelectionAddress, so
                    // selecting an inquiry that has an address also selects that address. An
                    // inquiry with no address leaves the previous address selected.
                    if (SelectionInquiry != null && SelectionInquiry.AddressDSN != System.Guid.Empty) {
                        CurrentAddressDsn = SelectionInquiry.AddressDSN;
                    }
                    
                }
            }
        }
        
        /// <summary>
        /// Getter/Property CurrentAddressDsn 
        /// </summary>
        public Guid CurrentAddressDsn { 
            get { return GetValue<System.Guid>(() => CurrentAddressDsn); }
            internal set {
                if (SetValue(() => CurrentAddressDsn, value, true)) {
                    Log(FFLogMsgType.Debug, "ISRRootNode.CurrentAddressDsn=>{0}", value);
                    
                    SelectionAddress = DataSet.Addresses.GetDataNode(CurrentAddressDsn);
                }
            }
        }

        /// <summary>
        /// Getter SelectionKind 
        /// </summary>
        public ISRSelectionKind SelectionKind { 
            get { return GetValue<ISRSelectionKind>(() => SelectionKind); }
            private set { 
                // The setter ignores the kind it was given when deciding: it recomputes the kind
                // from the DSNs and compares that with the stored one. Its only caller,
                // AutoCalculateSelectionKind, passes the same computed kind.
                var oldValue = SelectionKind;
                var newValue = calculateCurrentSelectionKind();
                
                if (oldValue != newValue) {
                    SetValue(() => SelectionKind, value, false);
                    // The handler is captured before the data set refresh, so a handler added
                    // during the refresh is not called for this change.
                    var temp = SelectionKindChanged;
                
                    // Estate, Inquiry and NoSelection refresh the data set; Address and No change
                    // the kind without a refresh.
                    switch(newValue) {
                        case ISRSelectionKind.Estate:
                            DataSet.Refresh();
                            break;
                        
                        case ISRSelectionKind.Inquiry:
                            DataSet.Refresh();
                            break;
                        
                        case ISRSelectionKind.NoSelection:
                            DataSet.Refresh();
                            break;
                    }
                    
                    
                    // Raised after the stored kind and the data set are updated, so handlers see
                    // the new state.
                    if (temp != null) { 
                        temp(this, new ISRSelectionKindChangedEventArgs(oldValue, newValue));
                    }
                    
                }
            }
        }
        
        /// <summary>
        /// Getter ViewKind
        /// </summary>
        public ISRViewKind ViewKind { 
            get { return GetValue<ISRViewKind>(() => ViewKind); }
            set { 
                // ViewKindChanged fires only on a real change and carries both the old and the new
                // view.
                var currentValue = ViewKind;
                if (currentValue != value) {
                    SetValue(() => ViewKind, value, true);
                    notifyViewKindChanged(currentValue, value);
                }
            }
        }
        
        
        #region Selection Beschriftung
        /// <summary>
        /// HeaderNode für den Ergebnisfilialisten
        /// </summary>
        public string SelectionCaption { 
            get {
                // All three labels are collected first and default to empty, so each case can
                // format whichever one it needs without null checks.
                var realEstId = string.Empty;
                var nameCompanyCaption = string.Empty;
                var dsinIdentifier = string.Empty;
                var txt = string.Empty;
                
                // Ermitteln Immobilien-ID wenn gesetzt
                if(SelectionEstate != null) {
                    realEstId = SelectionEstate.IdWithoutBlank;
                }
                
                // Ermitteln Addresse wenn gesetzt
                if(SelectionAddress != null) {
                    nameCompanyCaption = SelectionAddress.NameCompanyCaption;
                }
                
                // Ermitteln Anfrage wenn gesetzt
                if(SelectionInquiry != null) {
                    dsinIdentifier = SelectionInquiry.Identifier;
                }
         
                // The template is translated before formatting, so translations must keep the {0}
                // placeholder.
                switch (SelectionKind) {
                    case ISRSelectionKind.Estate:
                        txt = string.Format( Root().TranslateString("Passende Interessenten für Immobilie {0} finden"), realEstId);
                        break;

                    case ISRSelectionKind.Address: 
                    case ISRSelectionKind.Inquiry:
                        // Address and Inquiry share one caption built from the address name, so
                        // for an inquiry the address set through the inquiry cascade is shown.
                        txt = string.Format(Root().TranslateString("Passende Immobilien für Interessent {0} finden"), nameCompanyCaption);
                        break;

                    case ISRSelectionKind.NoSelection:
                        // With no DSN selected, a still-loaded inquiry object adds its identifier
                        // to the caption; otherwise the generic caption is used.
                        if (string.IsNullOrEmpty(dsinIdentifier))
                            txt = Root().TranslateString("Passende Immobilien finden");
                        else
                            txt = string.Format(Root().TranslateString("Passende Immobilien für Anfrage {0} finden"), dsinIdentifier);
                        
                        break;

                    case ISRSelectionKind.MultiEstate:
                        txt = Root().TranslateString("Selektion - Generalabgleich");
                        break;

                    default:
                        txt = Root().TranslateString("Selektion");
                        break;
                }
                
            return txt;
            }
        }
        #endregion
        
          

        /// <summary>
        /// Getter FFApplication 
        /// </summary>
        public FFApplicationAdapter FFApplication { 
            get {
                // If no adapter is stored, every read first creates and stores a new one. Every
                // read also reapplies the language settings from the Settings child, so reading
                // this property has side effects and needs Settings to be present in the tree.
                var ffApp = GetValue<FFApplicationAdapter>(() => FFApplication);
                
                // dynamischer getter - neu laden eines neuen Objekts wenn Null
                if (ffApp == null) {
                    ffApp = new FFApplicationAdapter();
                    FFApplication = ffApp;
                }
                
                //check for app language change
                ffApp.setLangpackSettings(Settings.TranslateUI, Settings.TranslateContent);
                
                return ffApp; 
            }
            private set { SetValue(() => FFApplication, value, true); }
        }


        #region Ausführung der Selection
        /// <summary>
        /// Führt die Selektion aus
        /// </summary>
        public void ExecuteSelection(ISRSelektionOptions options, bool forceUpdate = true) { 
            // With forceUpdate false, the run happens only while ExecuteSelectionFlag is set, and
            // the flag is cleared afterwards. For example, AutoCalculateSelectionKind followed by
            // two unforced calls runs once, and the second call only logs.
            if (forceUpdate == false) {
                if (ExecuteSelectionFlag) { 
                    Root().Log(FFLogMsgType.Debug, "-> ISRRootNode.ExecuteSelection");
                    this.Selection.Execute(options);
                    // clear SelectionFlag
                    ExecuteSelectionFlag = false;
                    this.notifyAfterExecuteSelection();
                    return;
                } else {
                    Root().Log(FFLogMsgType.Debug, "ISRRootNode.ExecuteSelection nicht Ausgeführt (flag nicht gesetzt)");
                }
            } else {
                // A forced run, which is the default, always executes and leaves
                // ExecuteSelectionFlag unchanged, so a later unforced call can still run once.
                Root().Log(FFLogMsgType.Debug, "-> ISRRootNode.ExecuteSelection");
                this.Selection.Execute(options);
                this.notifyAfterExecuteSelection();
            }
        }
        #endregion
        
        /// <summary>
        /// ExecuteSelectionFlag 
        /// </summary>
        public bool ExecuteSelectionFlag {
            // Set only by AutoCalculateSelectionKind and cleared only by an unforced
            // ExecuteSelection.
            get; private set;
        }
        
        /// <summary>
        /// Updates the kind (which may refresh the data set and raise SelectionKindChanged) and
        /// then marks a selection run as pending, even when the kind did not change.
        /// </summary>
        public void AutoCalculateSelectionKind() {
            SelectionKind = calculateCurrentSelectionKind();
            ExecuteSelectionFlag = true;
        }
    
        public void showMessageBox(string strTitle, string strContent, params string[] strReplacingValues) {
            // Progress display is suspended while the modal box is open, and resumed in finally so
            // it continues even if showing the box throws.
            ISRProgressInfoManager.Suspend();
            
            try {
                // The content is translated before the replacement values are filled in, and the
                // box is owned by the main control instance.
                MessageBox.Show(ISRMainControl.Instance,
                    string.Format(this.TranslateString(strContent), strReplacingValues),
                    this.TranslateString(strTitle), 
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1
                );
            } finally {
                ISRProgressInfoManager.Resume();
            }
        }
        
        
        private string buildPath(string path) {
            // Adds the platform separator only when it is missing, so applying it to an
            // already-built path changes nothing.
            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString() )) {
                return path + Path.DirectorySeparatorChar.ToString();
            } else {
                return path;
            }
        }
        
        /// <summary>
        /// OfferingEnabled 
        /// </summary>
        public bool OfferingEnabled { get; set; }
        

         #region Eventing
        /// <summary>
        /// Wird ausgelöst, wenn sich die Selektionsart ändert
        /// </summary>
        public event EventHandler<ISRSelectionKindChangedEventArgs> SelectionKindChanged;
        
        /// <summary>
        /// Raised by the ViewKind setter only when the view actually changes.
        /// </summary>
        public event EventHandler<ISRViewKindChangedEventArgs> ViewKindChanged;
        
        /// <summary>
        /// Receives every message passed to any Log overload.
        /// </summary>
        public event EventHandler<FFLogMsgEventArgs> LogMessage;

        /// <summary>
        /// Raised by PrepareSelection after the selected objects are reloaded.
        /// </summary>
        public event EventHandler<ISRSelectionChangedEventArgs> SelectionChanged;
                
        /// <summary>
        /// Raised after each selection run that actually executes.
        /// </summary>
        public event EventHandler<System.EventArgs> AfterExecuteSelection;

        /// <summary>
        /// Raised only through the public notifyAfterSelectionChanged method.
        /// </summary>
        public event EventHandler<System.EventArgs> AfterSelectionChanged;
        
        #endregion
        
    }
}
