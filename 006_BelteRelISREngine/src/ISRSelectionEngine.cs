/*
 * Matches inquiries against estates in a SQL Server database and rates each pair. Execute picks a
 * selection kind from the options. For inquiry-only and all-kinds runs it first copies the chosen
 * inquiry into generated temporary tables and fills its details from the options. It then runs one
 * joined query, and executeSelectionCommand turns its rows into linked inquiry, estate and detail
 * records inside a SelectionEngineData. processAndReviewingWorkingData rates every inquiry against
 * every estate, starting at 100 and moving through groups of inquiry details with
 * checkAndGenerateRatingDetails, gewichtung and getBestResultFromGroupDetailResults. The selection
 * kind and the two table-name fields are set early in each Execute call and read by the later
 * steps, so those steps rely on Execute's order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Data;
using BelteRel.ISR.Common;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.Engine.Internal;
using BelteRel.Common.Classic;
using BelteRel.Common.Messaging;
using BelteRel.Common.Data;
using BelteRel.Common.RangeManagement;
using BelteRel.DataObjects.Enum;
using Microsoft.VisualBasic;

namespace BelteRel.ISR.Engine
{
    /// <summary>
    /// Keeps its per-run state in fields: table names, selection kind, progress counters and the
    /// cached working data. Execute overwrites these as it goes, and every private step reads them,
    /// so each call depends on Execute setting them in its order.
    /// </summary>
    public sealed class ISRSelectionEngine
    {
        /// <summary>
        /// Table names used by the selection query when no temporary tables are built; Execute
        /// restores them at the start of every call.
        /// </summary>
        public const string DefaultInquiryTableName = "ANF";
        public const string DefaultInquiryDetTableName = "ANFDET";
        public bool EngineIsInWork { get { return _engineIsInWork;} }

        ///////////////////////////////////
        //  privater attribute
        ///////////////////////////////////
        private FFApplicationAdapter _ffApplication = null;
        private object _engineLock = new Object();
        private bool _engineIsInWork = false;
        /// <summary>
        /// Supplied by the caller; Execute calls the allocator once per run and hands that same
        /// connection to the release delegate in a finally block, so the caller decides how
        /// connections are pooled or closed.
        /// </summary>
        private Func<SqlConnection> _allocateConnectionAction = null;
        private Action<SqlConnection> _releaseConnectionAction = null;
        /// <summary>
        /// Set by calculateSelektionKind at the start of Execute; decides whether temporary tables
        /// are built and whether the query joins AD.
        /// </summary>
        private ISRSelectionKind _selectionKind = ISRSelectionKind.Unknown;
        /// <summary>
        /// Record graph kept between Execute calls; it is reused instead of rebuilt when it exists
        /// and options.FullRefresh is false.
        /// </summary>
        private SelectionEngineData _workingData = null;

        /// <summary>
        /// Fixed progress range 0 to 100 in steps of 1, sent with every ProgressChanged event;
        /// _prgCurrentValue is clamped to _prgMaximum.
        /// </summary>
        private readonly int _prgMinimum = 0;
        private readonly int _prgMaximum = 100;
        private readonly int _prgStepSize = 1;
        private int _prgCurrentValue = 0;
        private string _prgStateCaption = "";
        /// <summary>
        /// Point either at the permanent ANF/ANFDET tables or at generated ## temporary tables;
        /// buildSelektionsCommand, insertUpdateInquiryByOptions, the sqlInsert/sqlUpdate methods
        /// and dropTempTables all read them, so they must be set before those run.
        /// </summary>
        private string _inquiryTableName = DefaultInquiryTableName;
        private string _inquiryDetTableName = DefaultInquiryDetTableName;
        /// <summary>
        /// Department 0 means no filter: buildSelektionsCommand only adds a department condition
        /// when a given number differs from this value.
        /// </summary>
        private int _intDefaultAbteilung = 0;

        /// <summary>
        /// Passed untyped to every ParseEingabe that is constructed while rows are read.
        /// </summary>
        private dynamic _rootNode = null;

        /// <summary>
        /// Only stores the delegates and root node; no connection is requested until Execute runs.
        /// </summary>
        public ISRSelectionEngine(Func<SqlConnection> allocateConnectionAction, Action<SqlConnection> releaseConnectionAction, object rootNode)
        {
            _allocateConnectionAction = allocateConnectionAction;
            _releaseConnectionAction = releaseConnectionAction;
            _rootNode = rootNode;
            _ffApplication = new FFApplicationAdapter();
        }

        ///////////////////////////////////
        //  private funktionen
        ///////////////////////////////////
        private void calculateSelektionKind(ISRSelektionOptions options)
        {
            // An estate DSN wins when both are set: with estate and inquiry DSN both non-empty the
            // kind is EstateOnly, and the inquiry DSN then only narrows the WHERE clause in
            // buildSelektionsCommand.
            if ((options.SelectionEstateDsn == Guid.Empty) && (options.SelectionInquiryDsn == Guid.Empty))
                _selectionKind = ISRSelectionKind.AllEstatesAndInquiries;
            else if (options.SelectionEstateDsn != Guid.Empty)
                _selectionKind = ISRSelectionKind.EstateOnly;
            else
                _selectionKind = ISRSelectionKind.InquiryOnly;
        }

        private void purgeSelectionResults(List<ISREngineResult> results)
        {
            if (_selectionKind == ISRSelectionKind.EstateOnly)
            {
                Dictionary<Guid, ISREngineResult> selectedResultPerInquiry = new Dictionary<Guid,ISREngineResult>();
                for (int i = 0; i < results.Count; i++)
                {
                    ISREngineResult result = results[i];
                }
            }
        }

        private SqlConnection allocateConnection()
        {
            // Both connection delegates are called without a null check, so the constructor must
            // receive non-null delegates.
            return _allocateConnectionAction();
        }

        private void releaseConnection(SqlConnection connection)
        {
            _releaseConnectionAction(connection);
        }


        /// <summary>
        /// informiert alle angebundenen an fortschrittsnachricht
        /// </summary>
        private void notifyProgressChanged()
        {
            // Copies the delegate to a local first, so a handler removed on another thread between
            // the null check and the call cannot cause a NullReferenceException.
            var eh = this.ProgressChanged;
            if (eh != null)
            {
                eh(this, new ISRProgressChangeEventArgs(_prgStateCaption, _prgStepSize, _prgCurrentValue, _prgMinimum, _prgMaximum));
            }
        }

        /// <summary>
        /// erhöht den progress um einen schritt
        /// </summary>
        private void NextProgressStep()
        {
            // Caps the value at _prgMaximum, so calls beyond 100 steps keep reporting 100 instead
            // of leaving the range.
            if (_prgCurrentValue < _prgMaximum)
                _prgCurrentValue++;
            notifyProgressChanged();
        }

        private void resetProgressData()
        {
            // Called at the start of Execute so each run reports from 0 with an empty caption.
            _prgStateCaption = String.Empty;
            _prgCurrentValue = 0;
            notifyProgressChanged();
        }

        /// <summary>
        /// erhöht den Inhalt der Porgressbar
        /// </summary>
        /// <param name="stateCaption">Neue Statusmeldung die Sie anzeigen lassen möchten.</param>
        private void NextProgressStep(string stateCaption)
        {            
            // Unlike the parameterless overload, this updates value and caption without raising
            // ProgressChanged; the next notifying call carries both.
            if (_prgCurrentValue < _prgMaximum)
                _prgCurrentValue++;
            _prgStateCaption = stateCaption;
        }

        private void notifyLogMessage(FFLogMessage message)
        {
            var eh = this.LogMessage;
            if (eh != null)
            {
                eh(this, new FFLogMsgEventArgs(message));
            }
        }

        private void Log(FFLogMsgType logType, string message)
        {
            notifyLogMessage(new FFLogMessage(logType, message));
        }

        /// <summary>
        /// The text follows String.Format rules, so literal braces in a format passed here must be
        /// doubled or the call throws FormatException.
        /// </summary>
        private void Log(FFLogMsgType logType, string format, params object[] args)
        {
            notifyLogMessage(new FFLogMessage(logType, String.Format(format, args)));
        }


        /// <summary>
        /// Builds one query that yields one row per inquiry detail and candidate estate. The
        /// inquiry table joins its details and field type, and OBJ is joined by a filter condition
        /// rather than a key, so each inquiry row is paired with every estate that passes the
        /// estate filters. OBJDET is left-joined on the same field type, so an estate that lacks a
        /// value shows up as null detail columns.
        /// </summary>
        private SqlCommand buildSelektionsCommand(ISRSelektionOptions options)
        {
            var selCommand = new SqlCommand();
            StringBuilder commandText = new StringBuilder();

            // These aliases are the names executeSelectionCommand reads with reader.Get, so
            // renaming one here requires changing the matching read.
            commandText.AppendLine("SELECT OBJ.DSN\t\t     as OBJDSN, ");
            commandText.AppendLine("       OBJ.Priorität       as OBJPRIORITÄT, ");
            commandText.AppendLine("       OBJ.KENNUNG         as OBJKENNUNG, ");
            commandText.AppendLine("       OBJ.INTERN          as OBJINTERN, ");
            commandText.AppendLine("       OBJ.DATEI\t\t     as OBJDATEI, ");
            commandText.AppendLine("       OBJ.ABTEILUNG\t     as OBJABTEILUNG, ");
            commandText.AppendLine("       OBJ.TOUCH\t\t     as OBJTOUCH, ");
            commandText.AppendLine("       OBJ.EART\t\t  \t as OBJEART, ");
            commandText.AppendLine("       OBJDET.DSN\t\t     as OBJDETDSN, ");
            commandText.AppendLine("       OBJDET.MUß\t\t     as OBJDETMUSS, ");
            commandText.AppendLine("       OBJDET.GEWICHTUNG   as OBJDETGEWICHTUNG, ");
            commandText.AppendLine("       OBJDet.FLDART_DSN   as OBJDETFLDART_DSN, ");
            commandText.AppendLine("       FLDART.TYP\t   \t     as OBJDETFLDARTTYP, ");
            commandText.AppendLine("       FLDART.BEWOPT\t     as OBJFLDARTBEWOPT, ");
            commandText.AppendLine("       FLDARTOPOBJ.WERT    as OBJFLDARTOPWERT, ");
            commandText.AppendLine("       OBJDET.EINGABE      as OBJEINGABE, ");
            commandText.AppendLine("       FLDARTOPOBJ.DSN     as OBJFLDARTOPDSN, ");
            commandText.AppendLine("\t     OBJ.ACL             as OBJACL, ");
            commandText.AppendLine("\t     OBJ.NEU_BEN_DSN     as OBJNEU_BEN_DSN, ");
            commandText.AppendLine("       OBJDET.VON_NUM      as OBJDETVON_NUM, ");
            commandText.AppendLine("       OBJDET.BIS_NUM      as OBJDETBIS_NUM, ");
            commandText.AppendLine("       OBJDET.VON_STR      as OBJDETVON_STR, ");
            commandText.AppendLine("       OBJDET.BIS_STR      as OBJDETBIS_STR, ");
            commandText.AppendLine("\t     ANF.DSN             as ANFDSN, ");
            commandText.AppendLine("\t     ANF.KENNUNG         as ANFKENNUNG, ");
            commandText.AppendLine("\t     ANF.PRIORITÄT       as ANFPRIORITÄT, ");
            commandText.AppendLine("\t     ANF.ABTEILUNG       as ANFABTEILUNG, ");
            commandText.AppendLine("\t     ANF.AD_DSN\t\t     as ANFAD_DSN, ");
            commandText.AppendLine("\t     ANF.TOUCH\t\t     as ANFTOUCH, ");
            commandText.AppendLine("\t     ANF.EART\t\t\t as ANFEART, ");
            commandText.AppendLine("\t     ANFDET.DSN\t\t     as ANFDETDSN, ");
            commandText.AppendLine("\t     ANFDET.MUSS\t\t as ANFDETMUß, ");
            commandText.AppendLine("\t     ANFDET.GEWICHTUNG   as ANFDETGEWICHTUNG, ");
            commandText.AppendLine("\t     ANFDET.FLDART_DSN   as ANFDETFLDART_DSN, ");
            commandText.AppendLine("\t     fldart.TYP\t\t     as ANFFLDARTTYP, ");
            commandText.AppendLine("\t     FLDART.BEWOPT\t     as ANFFLDARTBEWOPT, ");
            commandText.AppendLine("\t     FLDARTOPANF.WERT     as ANFFLDARTOPWERT, ");
            commandText.AppendLine("\t     ANFDET.EINGABE\t     as ANFDETEINGABE, ");
            commandText.AppendLine("\t     FLDARTOPANF.DSN      as ANFFLDARTOPDSN, ");
            commandText.AppendLine("\t     ANF.ACL             as ANFACL, ");
            commandText.AppendLine("\t     ANF.NEU_BEN_DSN     as ANFNEU_BEN_DSN, ");
            commandText.AppendLine("       ANFDET.VON_NUM      as ANFDETVON_NUM, ");
            commandText.AppendLine("       ANFDET.BIS_NUM      as ANFDETBIS_NUM, ");
            commandText.AppendLine("       ANFDET.VON_STR      as ANFDETVON_STR, ");
            commandText.AppendLine("       ANFDET.BIS_STR      as ANFDETBIS_STR ");
            // Table names are concatenated rather than parameterized; they come from the constants
            // or from generateTempTableName, which is what lets the same query read the temporary
            // inquiry copies.
            commandText.AppendLine("  FROM " + _inquiryTableName + " ANF ");
            commandText.AppendLine(" INNER JOIN " + _inquiryDetTableName + " ANFDET ");
            commandText.AppendLine("    ON ANFDET.ANF_DSN = ANF.DSN ");
            commandText.AppendLine(" INNER JOIN FLDART ");
            commandText.AppendLine("    ON FLDART.DSN = ANFDET.FLDART_DSN ");

            // After calculateSelektionKind this holds only for EstateOnly; the inner join to AD
            // then drops inquiries whose AD_DSN has no address row, while the other kinds keep
            // inquiries without an address.
            if (_selectionKind != ISRSelectionKind.AllEstatesAndInquiries && _selectionKind != ISRSelectionKind.InquiryOnly)
            {
                commandText.AppendLine(" INNER JOIN AD ");
                commandText.AppendLine("    ON AD.DSN = ANF.AD_DSN ");
            }

            commandText.AppendLine(" INNER JOIN OBJ ");
            // With a fixed estate DSN, none of the estate filters below (priority, department,
            // active, archive) apply.
            if (options.SelectionEstateDsn != Guid.Empty)
            {
                commandText.AppendLine("    ON OBJ.DSN = @PRMOBJDSN ");
                selCommand.Parameters.AddWithValue("@PRMOBJDSN", options.SelectionEstateDsn);
            }
            else
            {
                // The same PrioMin/PrioMax values bound both estates here and inquiries in the
                // WHERE clause, added as separately named parameters.
                commandText.AppendLine("    ON (OBJ.PRIORITÄT BETWEEN @PRMOBJPRIOMIN AND @PRMOBJPRIOMAX) ");
                selCommand.Parameters.AddWithValue("@PRMOBJPRIOMIN", options.PrioMin);
                selCommand.Parameters.AddWithValue("@PRMOBJPRIOMAX", options.PrioMax);
                // Skipped for null and for 0: AbteilungsNrObjekte = 3 adds OBJ.ABTEILUNG = 3,
                // while 0 keeps every department.
                if (options.AbteilungsNrObjekte != null && (options.AbteilungsNrObjekte != _intDefaultAbteilung)) 
                {
                    commandText.AppendLine("  AND OBJ.ABTEILUNG = @PRMOBJABTEILUNG");
                    selCommand.Parameters.AddWithValue("PRMOBJABTEILUNG", options.AbteilungsNrObjekte.Value);
                }

                if (options.AktiveObjekte)
                {
                    commandText.AppendLine("   AND OBJ.AKTIV = @PRMOBJAKTIV ");
                    selCommand.Parameters.AddWithValue("PRMOBJAKTIV", true);
                }

                // Only the exact string "0" excludes archived rows; any other Archiv value,
                // including null, keeps them.
                if ("0".Equals(options.Archiv))
                {
                    commandText.AppendLine("   AND OBJ.FARCHIV = 0 ");
                }


            }

            // Matching on FLDART_DSN pairs each inquiry detail with the estate's detail of the
            // same field type; when the estate has none, the OBJDET and FLDARTOPOBJ columns come
            // back null.
            commandText.AppendLine("  LEFT JOIN OBJDET ");
            commandText.AppendLine("    ON OBJDET.OBJ_DSN = OBJ.DSN ");
            commandText.AppendLine("   AND OBJDET.FLDART_DSN = ANFDET.FLDART_DSN ");
            commandText.AppendLine("  LEFT JOIN FLDARTOP FLDARTOPANF ");
            commandText.AppendLine("    ON FLDARTOPANF.DSN = ANFDET.FLDARTOP_DSN ");
            commandText.AppendLine("  LEFT JOIN FLDARTOP FLDARTOPOBJ ");
            commandText.AppendLine("    ON FLDARTOPOBJ.DSN = OBJDET.FLDARTOP_DSN ");

            // A fixed inquiry DSN bypasses the priority, address, active, archive and department
            // filters on inquiries.
            if (options.SelectionInquiryDsn != Guid.Empty)
            {
                commandText.AppendLine(" WHERE anf.dsn = @PRMANFDSN ");
                selCommand.Parameters.AddWithValue("PRMANFDSN", options.SelectionInquiryDsn);
            }
            else
            {
                commandText.AppendLine(" WHERE (ANF.PRIORITÄT BETWEEN @PRMPRIOMIN AND @PRMPRIOMAX) ");
                selCommand.Parameters.AddWithValue("@PRMPRIOMIN", options.PrioMin);
                selCommand.Parameters.AddWithValue("@PRMPRIOMAX", options.PrioMax);
                if (options.AlgAnfragen)
                {
                    // AlgAnfragen limits the rows to inquiries that have an address DSN.
                    commandText.AppendLine("   AND ANF.AD_DSN is not null ");
                }

                if (options.AktiveAnfragen)
                {
                    commandText.AppendLine("   AND ANF.AKTIV = @PRMANFAKTIV ");
                    selCommand.Parameters.AddWithValue("PRMANFAKTIV", true);
                }
                if ("0".Equals(options.Archiv))
                {
                    commandText.AppendLine("   AND ANF.FARCHIV = 0 ");
                }

                if (options.AbteilungsNrAnfragen != null && (options.AbteilungsNrAnfragen != _intDefaultAbteilung))
                {
                    commandText.AppendLine("  AND ANF.ABTEILUNG = @PRMANFABTEILUNG");
                    selCommand.Parameters.AddWithValue("PRMANFABTEILUNG", options.AbteilungsNrAnfragen.Value);
                }
            }

            // Appended after either WHERE branch, so it always joins with AND; only field types
            // flagged as selection-relevant take part in matching.
            commandText.AppendLine("   AND FLDART.SELEKTIONSRELEVANT=1 ");
            
            // Sorting by inquiry and then field type keeps the rows of one inquiry together, which
            // lets executeSelectionCommand reuse lastInquiry across consecutive rows; estates are
            // not ordered, so estate lookups go through workingData more often.
            commandText.AppendLine(" ORDER BY ANF.DSN, ");
            commandText.AppendLine("\t     ANFDET.FLDART_DSN ");
          
            selCommand.CommandText = commandText.ToString();
            return selCommand;
        }

        private void checkAndUpdateInquiryDetBySelectionOptions(InquiryDetRecord inquiryDet, ISRSelektionOptions options)
        {
        }

        /// <summary>
        /// Links the records in both directions, skipping the estate pair when estate is null and
        /// the detail pair when estateDet is null; inquiry and inquiryDet must be non-null.
        /// executeSelectionCommand performs the same steps inline.
        /// </summary>
        private void linkRecords(
            EstateRecord estate, 
            EstateDetRecord estateDet, 
            InquiryRecord inquiry, 
            InquiryDetRecord inquiryDet)
        {
            if (estate != null)
            {
                estate.LinkInquiry(inquiry);
                inquiry.LinkEstate(estate);
            }
            if (estateDet != null)
            {
                estateDet.LinkInquiryDet(inquiryDet);
                inquiryDet.LinkEstateDet(estateDet);
            }
        }


        /// <summary>
        /// Streams the query rows into workingData, creating each estate, estate detail, inquiry
        /// and inquiry detail once and reusing it on later rows. Every row also adds an
        /// inquiry/estate match and a detail/detail match and links the records both ways, so each
        /// record ends up knowing all its partners. The reader is closed in finally even if a row
        /// throws.
        /// </summary>
        private void executeSelectionCommand(SqlCommand cmd, ISRSelektionOptions options, SelectionEngineData workingData, SqlConnection dbCon)
        {
            var watch = new Stopwatch();
            watch.Start();
            cmd.Connection = dbCon;
            // ExecuteReader needs dbCon to be open; the command runs on whatever connection the
            // allocator returned.
            var reader = new FFDataReaderAdapter(cmd.ExecuteReader());
            try
            {
                // The last record of each kind is cached so consecutive rows with the same DSN
                // skip the workingData lookup; a changed DSN triggers a lookup and, if that finds
                // nothing, creation.
                EstateRecord lastEstate = null;
                EstateDetRecord lastEstateDet = null;
                InquiryRecord lastInquiry = null;
                InquiryDetRecord lastInquiryDet = null;
                
                double fromNo = 0.0;
                double toNo = 0.0;
                string fromStr = string.Empty;
                string toStr = string.Empty;
                while (reader.Read()) 
                {
                    Guid objectDsn = reader.Get<Guid>("OBJDSN");
                    Guid objectDetDsn = reader.Get<Guid>("OBJDETDSN");
                    Guid objectDetFieldTypeDsn = reader.Get<Guid>("OBJDETFLDART_DSN");
                    Guid objectDetFieldTypeOptDsn = reader.Get<Guid>("OBJFLDARTOPDSN");
                    Guid inquiryDsn = reader.Get<Guid>("ANFDSN");
                    Guid inquiryAddressDsn = reader.Get<Guid>("ANFAD_DSN");
                    Guid inqueryDetDsn = reader.Get<Guid>("ANFDETDSN");
                    Guid inquiryDetFieldTypeDSn = reader.Get<Guid>("ANFDETFLDART_DSN");
                    Guid inquiryDetFieldTypeOptDSn = reader.Get<Guid>("ANFFLDARTOPDSN");
                    Guid inquiryDetNewBeforeDSn = reader.Get<Guid>("ANFNEU_BEN_DSN");
                    
                    
                    #region Suche Estate
                    // An estate is only created for a non-empty objectDsn; otherwise a failed
                    // lookup leaves lastEstate null for this row.
                    if (lastEstate == null || lastEstate.EstateDSN != objectDsn)
                    {
                        lastEstate = workingData.GetEstate(objectDsn);
                        if ((lastEstate == null) && (objectDsn != Guid.Empty))
                        {
                            //Neues Objekt gefunden erstellen und in liste einfügen
                            lastEstate = new EstateRecord();
                            lastEstate.EstateDSN = objectDsn;
                            lastEstate.DepartmentNo = reader.Get<int>("OBJABTEILUNG");
                            lastEstate.File = reader.Get<String>("OBJDATEI");
                            lastEstate.EartNr = reader.Get<int>("OBJEART");
                            lastEstate.Title = reader.Get<String>("OBJINTERN");
                            lastEstate.Id = reader.Get<String>("OBJKENNUNG");
                            lastEstate.OwnerDSN = reader.Get<Guid>("OBJNEU_BEN_DSN");
                            lastEstate.Prio = reader.Get<Int32>("OBJPRIORITÄT");
                            lastEstate.Touch = reader.Get<DateTime>("OBJTOUCH");
                            workingData.AddEstate(lastEstate);
                        }
                    }
                    #endregion

                    #region Suche EstateDet
                    if (lastEstateDet == null || lastEstateDet.EstateDetDSN != objectDetDsn)
                    {
                        // When the lookup finds nothing and objectDetDsn is Guid.Empty, no detail
                        // is created and lastEstateDet stays null. The match record then carries
                        // no estate detail, and the rating treats the field as missing for this
                        // estate.
                        lastEstateDet = workingData.GetEstateDet(objectDetDsn);
                        if ((lastEstateDet == null) && (objectDetDsn != Guid.Empty))
                        {
                            //Neue objdet gefunden erstellen und in liste einfügen
                            lastEstateDet = new EstateDetRecord();
                            // Points back to the estate resolved for this same row, so the estate
                            // block must run first.
                            lastEstateDet.Estate = lastEstate;
                            lastEstateDet.EstateDetDSN = objectDetDsn;
                            lastEstateDet.Eingabe = reader.Get<String>("OBJEINGABE");
                            lastEstateDet.FieldTypeDSN = objectDetFieldTypeDsn;
                            lastEstateDet.FieldTypeOpDSN = objectDetFieldTypeOptDsn;
                            lastEstateDet.Gewichtung = reader.Get<int>("OBJDETGEWICHTUNG");
                            lastEstateDet.Muss = reader.Get<bool>("OBJDETMUSS");
                            lastEstateDet.Wert = reader.Get<String>("OBJFLDARTOPWERT");
                            lastEstateDet.VonStr = reader.Get<String>("OBJDETVON_STR");
                            lastEstateDet.BisStr = reader.Get<String>("OBJDETBIS_STR");
                            lastEstateDet.VonNum = reader.Get<double>("OBJDETVON_NUM");
                            lastEstateDet.BisNum = reader.Get<double>("OBJDETBIS_NUM");
                            lastEstateDet.FieldType = reader.Get<ISRFeldartType>("OBJDETFLDARTTYP");
                            lastEstateDet.FieldTypeBewOpt = reader.Get<Boolean>("OBJFLDARTBEWOPT");

                            try
                            {
                                // fromNo, toNo, fromStr and toStr are never assigned in this
                                // method, so every parse gets 0.0 and empty texts as its initial bounds.
                                using (ParseEingabe input = new ParseEingabe(_rootNode, lastEstateDet.Eingabe, lastEstateDet.FieldType, fromNo, toNo, fromStr, toStr))
                                {
                                    // ParseAndFill recomputes the bounds from the free-text
                                    // Eingabe and the field type, and its values replace the
                                    // VON/BIS columns just read. If parsing throws, the column
                                    // values stay and only an error is logged, so one bad input
                                    // does not stop the selection.
                                    input.ParseAndFill();
                                    lastEstateDet.VonNum = input.VonNum;
                                    lastEstateDet.BisNum = input.BisNum;
                                    lastEstateDet.VonStr = input.VonStr;
                                    lastEstateDet.BisStr = input.BisStr;
                                }                                    
                            }
                            catch
                            {
                                this.notifyLogMessage(new FFLogMessage(FFLogMsgType.Error, String.Format("Fehler ParseEingabe vonStr={0} bisStr{1} ObjDetDSN={2}", lastEstateDet.VonStr, lastEstateDet.BisStr, lastEstateDet.EstateDetDSN)));
                            }
                            
                            // Registered in workingData and appended to the estate's Details only
                            // once, when the DSN is first seen.
                            workingData.AddEstateDet(lastEstateDet);
                            lastEstate.Details.Add(lastEstateDet);
                        }
                    }
                    #endregion

                    #region Suche Inquiry
                    if (lastInquiry == null || lastInquiry.InquiryDSN != inquiryDsn)
                    {
                        lastInquiry = workingData.GetInquiry(inquiryDsn);
                        // No empty-DSN check here: the inquiry table drives the query and ANFDET
                        // is inner-joined, so every row carries an inquiry and an inquiry detail.
                        if (lastInquiry == null)
                        {
                            //Neue Anfrage gefunden erstellen und in liste einfügen
                            lastInquiry = new InquiryRecord();
                            lastInquiry.InquiryDSN = inquiryDsn;
                            lastInquiry.Id = reader.Get<String>("ANFKENNUNG");
                            lastInquiry.Department = reader.Get<int>("ANFABTEILUNG");
                            lastInquiry.AddressDSN = reader.Get<Guid>("ANFAD_DSN");
                            lastInquiry.EartNr = reader.Get<int>("ANFEART");
                            lastInquiry.OwnerDSN = reader.Get<Guid>("ANFNEU_BEN_DSN");
                            lastInquiry.Prio = reader.Get<int>("ANFPRIORITÄT");
                            lastInquiry.Touch = reader.Get<DateTime>("ANFTOUCH");
                            workingData.AddInquiry(lastInquiry);
                        }
                    }
                    #endregion

                    #region Suche InquiryDet
                    if (lastInquiryDet == null || lastInquiryDet.InquiryDetDSN != inqueryDetDsn)
                    {
                        lastInquiryDet = workingData.GetInquiryDet(inqueryDetDsn);
                        if (lastInquiryDet == null)
                        {
                            //   Neues inqdet gefunden erstellen und in liste einfügen
                            lastInquiryDet = new InquiryDetRecord();
                            // Needs the inquiry block above to have run for this row.
                            lastInquiryDet.Inquiry = lastInquiry;
                            lastInquiryDet.InquiryDetDSN = inqueryDetDsn;
                            lastInquiryDet.Eingabe = reader.Get<String>("ANFDETEINGABE");
                            lastInquiryDet.FieldTypeDSN = inquiryDetFieldTypeDSn;
                            lastInquiryDet.FieldTypeOpDSN = inquiryDetFieldTypeOptDSn;
                            lastInquiryDet.Gewichtung = reader.Get<int>("ANFDETGEWICHTUNG");
                            lastInquiryDet.Muss = reader.Get<bool>("ANFDETMUß");
                            lastInquiryDet.Wert = reader.Get<String>("ANFFLDARTOPWERT");
                            lastInquiryDet.VonStr = reader.Get<String>("ANFDETVON_STR");
                            lastInquiryDet.BisStr = reader.Get<String>("ANFDETBIS_STR");
                            lastInquiryDet.VonNum = reader.Get<double>("ANFDETVON_NUM");
                            lastInquiryDet.BisNum = reader.Get<double>("ANFDETBIS_NUM");
                            lastInquiryDet.FeldartType = reader.Get<ISRFeldartType>("ANFFLDARTTYP");
                            lastInquiryDet.FieldTypeBewOpt = reader.Get<Boolean>("ANFFLDARTBEWOPT");
                            try
                            {
                                // Same parse step as for estate details; on failure the log
                                // message also includes the exception text.
                                using (ParseEingabe input = new ParseEingabe(_rootNode, lastInquiryDet.Eingabe, lastInquiryDet.FeldartType, fromNo, toNo, fromStr, toStr))
                                {
                                    input.ParseAndFill();
                                    lastInquiryDet.VonNum = input.VonNum;
                                    lastInquiryDet.BisNum = input.BisNum;
                                    lastInquiryDet.VonStr = input.VonStr;
                                    lastInquiryDet.BisStr = input.BisStr;
                                }                                    
                            }
                            catch (Exception ex)
                            {
                                this.notifyLogMessage(new FFLogMessage(FFLogMsgType.Error, String.Format("Fehler ParseEingabe vonStr={0} bisStr{1} AnfDetDSN={2} Msg={3}", lastInquiryDet.VonStr, lastInquiryDet.BisStr, lastInquiryDet.InquiryDetDSN, ex.Message)));
                            }

                            lastInquiry.Details.Add(lastInquiryDet);
                            checkAndUpdateInquiryDetBySelectionOptions(lastInquiryDet, options);
                            workingData.AddInquiryDet(lastInquiryDet);
                        }
                    }
                    #endregion

                    #region Baue Selektion Relevante Kombinationen
                    // Runs for every row, so the same inquiry and estate are passed in once per
                    // inquiry detail row.
                    var iem = new InquiryEstateMatchRecord();
                    iem.Inquiry = lastInquiry;
                    iem.Estate = lastEstate;
                    workingData.AddInquiryEstateMatch(iem);

                    // EstateDet may be null here when the estate has no value for this field type.
                    var iedem = new InquiryDetEstateDetMatchRecord();
                    iedem.InquiryDet = lastInquiryDet;
                    iedem.EstateDet = lastEstateDet;
                    workingData.AddInquiryDetEstateDetMatch(iedem);

                    // Linking both ways lets checkAndGenerateRatingDetails go from an inquiry
                    // detail to the estate details of one estate through LinkedEstateDets.
                    if (lastEstate != null)
                    {
                        lastEstate.LinkInquiry(lastInquiry);
                        lastInquiry.LinkEstate(lastEstate);
                    }
                    if (lastEstateDet != null)
                    {
                        lastEstateDet.LinkInquiryDet(lastInquiryDet);
                        lastInquiryDet.LinkEstateDet(lastEstateDet);
                    }
                    #endregion
                    
                }
            }
            finally
            {
                watch.Stop();
                reader.Close();
                reader.Dispose();
            }
        }

        /// <summary>
        /// Applies a weighting code to the running rating bew. Codes 1–4 and 6–9 act on a match: 1
        /// adds 305, 2 adds 90, 3 adds 60, 4 adds 30, 6 subtracts 30, 7 subtracts 60, 8 subtracts
        /// 300, 9 leaves bew unchanged, and each sets posNeg. On a mismatch those codes subtract
        /// the deviation abw instead. Code 5 records a pending deduction in normalabschlag. Other
        /// codes change nothing, and ok itself is never modified.
        /// </summary>
        private void gewichtung(int gewichtung, ref bool ok, ref double bew, ref double abw, ref double normalabschlag, ref bool posNeg)
        {
            if (gewichtung == 1 || gewichtung == 2 || gewichtung == 3 || gewichtung == 4 || gewichtung == 6 || gewichtung == 7 || gewichtung == 8 || gewichtung == 9)
            {
                if(ok)
                {
                    switch (gewichtung)
                    {
                        case 1:
                            // With a match, bew 100 and code 1 become 405.
                            bew += 305;
                            break;
                        case 2:
                            bew += 90;
                            break;
                        case 3:
                            bew += 60;
                            break;
                        case 4:
                            bew += 30;
                            break;
                        case 6:
                            bew -= 30;
                            break;
                        case 7:
                            bew -= 60;
                            break;
                        case 8:
                            bew -= 300;
                            break;
                    }
                    // posNeg tells checkAndGenerateRatingDetails that a weighted hit happened,
                    // which blocks the pending code-5 deduction for the rest of that group.
                    posNeg = true;
                }
                else
                    bew -= abw;
                
            }
            else if (gewichtung == 5)
            {
                // Code 5 on a mismatch with no deviation yet uses 20% of |bew|: bew 100 gives abw
                // 20. normalabschlag starts at the sentinel 12345, so Min keeps the smallest
                // deduction seen in the group; a match resets it to 0.
                if (ok == false)
                {
                    if (abw == 0) abw = 0.2 * Math.Abs(bew);
                    normalabschlag = Math.Min(normalabschlag, abw);
                }
                else
                    normalabschlag = 0;

            }
        }

        /// <summary>
        /// Rates one estate against one inquiry, group by group, starting from currentRating. Each
        /// detail in a group is scored from the same starting value, and the best detail decides
        /// the rating carried into the next group. All details are returned, and
        /// IntegratedIntoTotalResult marks the chosen one. Each PartialRating returned is the
        /// absolute rating after that detail, and the caller converts it into a difference.
        /// </summary>
        private ISREngineResultDetail[] checkAndGenerateRatingDetails(ISRSelektionOptions options, InquiryRecord inquiry, EstateRecord estate, int currentRating)
        {
            var detailResults = new List<ISREngineResultDetail>();
            bool boolOk = false;
            double a_bew = currentRating;
            double tmpAnfWert = 0;
            
            bool posNeg;
            bool atLeastOneMusswertCorrect;
            bool atLeastOneMusswertSet;
            string text = string.Empty;
            // 12345 is a sentinel meaning no code-5 deduction has been recorded; it is reset for
            // each group.
            double normalabschlag = 12345;

            InquiryDetGroups inquiryDetGroups = new InquiryDetGroups(inquiry);
            foreach (var inquiryDetGroup in inquiryDetGroups.Groups)
            {
                ISREngineResultDetail bestGroupResult = null;
                List<ISREngineResultDetail> groupDetailResults = new List<ISREngineResultDetail>();
                // These flags and normalabschlag accumulate over all details of a group, while
                // a_bew restarts from currentRating for each detail.
                boolOk = false;
                tmpAnfWert = 0;
                posNeg = false;
                atLeastOneMusswertCorrect = false;
                atLeastOneMusswertSet = false;
                text = string.Empty;
                normalabschlag = 12345;
                foreach (var inquiryDet in inquiryDetGroup.Details)
                {
                    a_bew = currentRating;

                    // GetLinkByEstate picks the estate detail that is linked to this inquiry
                    // detail and belongs to this estate; with no links at all the field counts as
                    // missing.
                    var estateDet = inquiryDet.LinkedEstateDets.Count > 0 ? inquiryDet.GetLinkByEstate(estate) : null;
                    // With ZweifelObjekt off, any must detail in the group marks the group, which
                    // later forces the -10000 penalty on details whose estate value is missing.
                    if (inquiryDet.Muss && atLeastOneMusswertSet == false && !options.ZweifelObjekt)
                        atLeastOneMusswertSet = inquiryDet.Muss;

                    // With ZweifelObjekt on, an inquiry detail that no estate has is skipped
                    // entirely: no comparison, penalty or deduction, so its result keeps
                    // currentRating.
                    if (inquiryDet.LinkedEstateDets.Count > 0 || !options.ZweifelObjekt)
                    {
                        if (estateDet != null)
                        {
                            switch (inquiryDet.FeldartType)
                            {
                                case ISRFeldartType.Int:
                                    {
                                        // Conversion.Val reads the leading number of the text, so
                                        // "3abc" yields 3 and non-numeric text yields 0.
                                        int intAnf = (int)Conversion.Val(inquiryDet.Wert);
                                        int intEst = (int)Conversion.Val(estateDet.Wert);

                                        if (inquiryDet.FieldTypeBewOpt)
                                        {
                                            // With FieldTypeBewOpt, the range from 0 to the
                                            // inquiry value and the range from the estate value to
                                            // 999999 are checked with ISRTools.Disjunkt; on
                                            // overlap the switch is left and tmpAnfWert keeps
                                            // whatever Disjunkt wrote.
                                            boolOk = !ISRTools.Disjunkt(0, intAnf, intEst, 999999, ref tmpAnfWert);
                                            if (boolOk) break;
                                            // Otherwise the deviation is 12.5% of the absolute
                                            // difference times |a_bew|: inquiry 3, estate 5 and
                                            // a_bew 100 give 0.125 × 2 × 100 = 25, which
                                            // gewichtung subtracts on a mismatch. Convert.ToInt32
                                            // rounds halves to the even integer.
                                            tmpAnfWert = Convert.ToInt32((0.125 * Math.Abs(intEst - intAnf) * Math.Abs(a_bew))); // 12,5% Wert absolute Abweichung
                                        }
                                        else
                                        {
                                            // Without FieldTypeBewOpt, every linked detail of this
                                            // estate is tried. Wert, or Eingabe when Wert is
                                            // empty, is compared as text over the shorter length,
                                            // so "12" matches "123", and an empty value matches
                                            // anything because zero characters are compared. The
                                            // first match replaces estateDet, so its DSN ends up
                                            // in the result.
                                            foreach (var anotherEstateDet in inquiryDet.LinkedEstateDets.Where((el)=> el.Estate == estate))
                                            {
                                                string estateValue = !string.IsNullOrEmpty(anotherEstateDet.Wert) ? anotherEstateDet.Wert : (anotherEstateDet.Eingabe ?? "");
                                                string inquiryValue = !string.IsNullOrEmpty(inquiryDet.Wert) ? inquiryDet.Wert : (inquiryDet.Eingabe ?? "");
                                                int compareLength = Math.Min(estateValue.Length, inquiryValue.Length);
                                                boolOk = estateValue.Substring(0, compareLength) == inquiryValue.Substring(0, compareLength);

                                                if (boolOk)
                                                {
                                                    estateDet = anotherEstateDet;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    break;
                                case ISRFeldartType.Datetime:
                                    // Dates compare the string bounds, converted by ISRTools.Nod,
                                    // as ranges; boolOk is true when they are not disjoint.
                                    boolOk = !ISRTools.Disjunkt(ISRTools.Nod(inquiryDet.VonStr), ISRTools.Nod(inquiryDet.BisStr), ISRTools.Nod(estateDet.VonStr), ISRTools.Nod(estateDet.BisStr), ISRFeldartType.Datetime);
                                    break;
                                case ISRFeldartType.DecimalNumber:
                                    double w1, w2;
                                    // When both Eingabe texts parse as doubles in the current
                                    // culture they are compared as single-point ranges; otherwise
                                    // the string bounds are compared as ranges.
                                    var bol1 = double.TryParse(inquiryDet.Eingabe, out w1);
                                    var bol2 = double.TryParse(estateDet.Eingabe, out w2);
                                    if (bol1 && bol2)
                                    {
                                        boolOk = !ISRTools.Disjunkt(w1, w1, w2, w2, ref tmpAnfWert);
                                    }
                                    else
                                    {
                                        boolOk = !ISRTools.Disjunkt(ISRTools.Nod(inquiryDet.VonStr), ISRTools.Nod(inquiryDet.BisStr), ISRTools.Nod(estateDet.VonStr), ISRTools.Nod(estateDet.BisStr), inquiryDet.FeldartType);

                                    }
                                    break;
                                case ISRFeldartType.Bool:
                                case ISRFeldartType.Text:
                                case ISRFeldartType.Money:
                                    // These types compare the numeric bounds that ParseEingabe
                                    // filled while rows were read.
                                    boolOk = !ISRTools.Disjunkt(inquiryDet.VonNum, inquiryDet.BisNum, estateDet.VonNum, estateDet.BisNum, ref tmpAnfWert);
                                    break;
                                default:
                                    break;
                            }
                        }
                        if (estateDet != null)
                        {
                            // Any match in the group, must or not, sets this flag and spares later
                            // must details from the -10000 penalty.
                            if (boolOk) atLeastOneMusswertCorrect = true;
                            gewichtung(inquiryDet.Gewichtung, ref boolOk, ref a_bew, ref tmpAnfWert, ref normalabschlag, ref posNeg);
                            // The estate's own weighting is applied too when it differs from the
                            // inquiry's and is not the neutral 5: inquiry code 3 and estate code 1
                            // on a match turn 100 into 160 and then 465.
                            if (inquiryDet.Gewichtung != estateDet.Gewichtung && estateDet.Gewichtung != 5)
                            {
                                gewichtung(estateDet.Gewichtung, ref boolOk, ref a_bew, ref tmpAnfWert, ref normalabschlag, ref posNeg);
                            }
                            // A must detail with no match so far in its group costs 10000.
                            if (!atLeastOneMusswertCorrect && inquiryDet.Muss)
                            {
                                a_bew = a_bew - 10000;
                            }
                        }
                        else if ((!atLeastOneMusswertCorrect && !options.ZweifelObjekt) || atLeastOneMusswertSet)
                        {
                            // A missing estate value costs 10000 when there has been no match yet
                            // and ZweifelObjekt is off, or whenever the group holds a must detail.
                            a_bew = a_bew - 10000;
                        }

                        // The pending code-5 deduction applies only if no weighted hit set posNeg
                        // in this group: with normalabschlag 20 and a_bew 100 the detail ends at
                        // 80.
                        if (!posNeg && normalabschlag != 12345)
                        {
                            a_bew = a_bew - normalabschlag;
                        }
                    }

                    // One result per inquiry detail; PartialRating holds the absolute a_bew,
                    // rounded by Convert.ToInt32, and the description text stays empty here.
                    var r = new ISREngineResultDetail();
                    r.IntegratedIntoTotalResult = true;
                    r.EstateDetDSN = estateDet != null ? estateDet.EstateDetDSN : Guid.Empty;
                    r.InquiryDetDSN = inquiryDet.InquiryDetDSN;
                    r.FieldTypeDSN = inquiryDetGroup.FieldTypeDSN;
                    r.PartialRating = Convert.ToInt32(a_bew);
                    r.PartialRatingDescription = text;
                    r.InquiryDetFieldTypeOpDSN = inquiryDet.FieldTypeOpDSN;
                    r.EstateDetFieldTypeOpDSN = estateDet != null ? estateDet.FieldTypeOpDSN : Guid.Empty;
                    r.Gewichtung = inquiryDet.Gewichtung;
                    r.EinsOK = boolOk;
                    groupDetailResults.Add(r);
                }

                // Requires at least one detail in the group, since bestGroupResult is dereferenced
                // below.
                bestGroupResult = getBestResultFromGroupDetailResults(groupDetailResults);

                foreach (var groupResult in groupDetailResults)
                {
                    if (groupResult == bestGroupResult)
                    {
                        groupResult.IntegratedIntoTotalResult = true;
                        
                    }
                    else
                    {
                        groupResult.IntegratedIntoTotalResult = false;
                    }
                    // BestPartialRating is the group's gain over the rating it started from: start
                    // 100 and best 160 give 60 on every detail of the group.
                    groupResult.BestPartialRating = bestGroupResult.PartialRating - currentRating;
                    detailResults.Add(groupResult);

                }
                // The next group starts from this group's best rating, so groups chain, for
                // example 100 → 160 → 130.
                currentRating = bestGroupResult.PartialRating;
            }

            return detailResults.ToArray();
        }

        /// <summary>
        /// Picks the group's deciding detail. If any detail has a weighting above 5, the lowest
        /// rating wins; otherwise the highest wins. Matching details (EinsOK) are preferred, and
        /// all details are considered only when none matched. Ties keep the earlier detail because
        /// the comparisons are strict, and an empty list yields null.
        /// </summary>
        private ISREngineResultDetail getBestResultFromGroupDetailResults(List<ISREngineResultDetail> groupDetailResults)
        {
            ISREngineResultDetail result = null;
            bool normWerte = true;
            bool extWerte = false;
            foreach (var groupDetailResult in groupDetailResults)
            {
                // One detail weighted 6–9 switches the whole group to lowest-wins: ratings 130 and
                // 40 with one code-7 detail pick 40.
                if (groupDetailResult.Gewichtung > 5)
                {
                    normWerte = false;
                    extWerte = true;
                }
            }

            foreach (var groupDetailResult in groupDetailResults)
            {
                if (groupDetailResult.EinsOK)
                {
                    if (result == null)
                    {
                        result = groupDetailResult;
                    }
                    else if (normWerte && groupDetailResult.PartialRating > result.PartialRating)
                    {
                        result = groupDetailResult;
                    }
                    else if (extWerte && groupDetailResult.PartialRating < result.PartialRating)
                    {
                        result = groupDetailResult;
                    }
                }
            }

            if (result != null)
            {
                return result;
            }

            // Fallback when no detail matched applies the same direction rule over all details: a
            // normal group with 80 and -9900 picks 80.
            foreach (var groupDetailResult in groupDetailResults)
            {
                if (normWerte)
                {
                    if (result == null || result.PartialRating < groupDetailResult.PartialRating)
                    {
                        result = groupDetailResult;
                    }
                }
                if (extWerte)
                {
                    if (result == null || result.PartialRating > groupDetailResult.PartialRating)
                    {
                        result = groupDetailResult;
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// geht durch die arbeitsdaten und versucht objekte zu finden
        /// die den anfragen entsprechen -> ISREngineResults
        /// </summary>
        /// <param name="options"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private List<ISREngineResult> processAndReviewingWorkingData(ISRSelektionOptions options, SelectionEngineData data)
        {
            // Pairs every inquiry with every estate and builds one result per pair.
            List<ISREngineResult> results = new List<ISREngineResult>();
            ISREngineResult result;
            bool readyForRating;

            InquiryRecord[] inquiries = data.Inquiries;
            EstateRecord[] estates = data.Estates;
            // With no estates, a single null entry keeps the inner loop running once per inquiry.
            if (estates.Length == 0)
            {
                estates = new EstateRecord[] { null };
                
            }
            foreach (var inquiry in inquiries)
            {
                foreach (var estate in estates)
                {
                    readyForRating = true;

                    // EartNr 2 on either side is compatible with everything; two different other
                    // codes give a fixed -10000 result with an explanatory text and no details.
                    // Estate 1 with inquiry 3 is rejected, while estate 2 with inquiry 3 is rated.
                    if (estate != null && estate.EartNr != 2 && inquiry.EartNr != 2 && estate.EartNr != inquiry.EartNr)
                    {
                        result = new ISREngineResult();
                        result.EstateDSN = estate.EstateDSN;
                        result.InquiryDSN = inquiry.InquiryDSN;
                        result.AddressDSN = inquiry.AddressDSN;
                        result.SelectionRating = -10000;
                        result.RatingDescription = "Kauf/Miet-Art passen nicht zueinander. -> Ungeignet.";
                        results.Add(result);

                        readyForRating = false;
                    }

                    if (readyForRating)
                    {
                        result = new ISREngineResult();
                        result.EstateDSN = estate.EstateDSN;
                        result.InquiryDSN = inquiry.InquiryDSN;
                        result.AddressDSN = inquiry.AddressDSN;
                        // Every rating starts at 100, and checkAndGenerateRatingDetails builds on
                        // this value.
                        result.SelectionRating = 100;
                        results.Add(result);

                        // Holds the previous running rating so each detail's absolute rating can
                        // be turned into a difference.
                        int notifierPreviousDetPartialRating = 100;

                        ISREngineResultDetail[] ratingDetails = checkAndGenerateRatingDetails(options, inquiry, estate, result.SelectionRating);
                        foreach (ISREngineResultDetail ratingDetail in ratingDetails)
                        {

                            // The result ends with the absolute rating of the last detail in the
                            // returned order.
                            result.SelectionRating = Convert.ToInt32(ratingDetail.PartialRating);
                            ratingDetail.RunningRating = ratingDetail.PartialRating;
                            // Non-negative running ratings become the change from the previous
                            // one: 100 then 160 gives 60. Negative ones add the previous value
                            // instead: previous 160 and running -9840 give -9680.
                            if (ratingDetail.RunningRating >= 0)
                            {
                                ratingDetail.PartialRating = ratingDetail.RunningRating - notifierPreviousDetPartialRating;
                            }
                            else
                            {
                                ratingDetail.PartialRating = ratingDetail.RunningRating + notifierPreviousDetPartialRating;
                            }
                            result.Details.Add(ratingDetail);
                            notifierPreviousDetPartialRating = ratingDetail.RunningRating;
                        }
                    }
                }


            }
            return results;
        }


        #region TempTable 
        /// <summary>
        /// The ## prefix makes SQL Server create a global temporary table, and the GUID without
        /// dashes keeps concurrent runs apart; dropTempTables and insertUpdateInquiryByOptions
        /// recognize temporary tables by that prefix.
        /// </summary>
        private string generateTempTableName()
        {
            return "##ffsel_" + Guid.NewGuid().ToString().Replace("-", "");
        }
        
        /// <summary>
        /// SELECT INTO copies the ANF column layout and the row with this DSN into a new temporary
        /// table; the table is empty when no such row exists, which insertUpdateInquiryByOptions
        /// handles by inserting.
        /// </summary>
        private string createAndFillInquiryTempTable(SqlConnection dbCon, Guid inquiryDSN)
        {
            string tableName = generateTempTableName();

            var cmd = new SqlCommand();
            cmd.Connection = dbCon;
            cmd.CommandText = "select * into " + tableName + " from anf where dsn = @p1";
            cmd.Parameters.AddWithValue("p1", inquiryDSN);
            cmd.ExecuteNonQuery();

            return tableName;
        }

        private string createAndInitInquiryTempTable(SqlConnection dbCon, ISRSelektionOptions options)
        {
            string tableName = generateTempTableName();

            var cmd = new SqlCommand();
            cmd.Connection = dbCon;
            cmd.CommandText = "select * into " + tableName + " from anf where dsn is null";
            cmd.ExecuteNonQuery();

            Guid dsn = Guid.NewGuid();

            return tableName;
        }


        /// <summary>
        /// The 1=2 condition copies the ANFDET columns but no rows, so every detail comes from
        /// insertInquiryDetsByOptions; inquiryDSN is not part of the statement.
        /// </summary>
        private string createAndFillInquiryDetTempTableFromDb(SqlConnection dbCon, Guid inquiryDSN)
        {
            string tableName = generateTempTableName();

            var cmd = new SqlCommand();
            cmd.Connection = dbCon;
            cmd.CommandText = "select * into " + tableName + " from anfdet where 1=2";
            cmd.ExecuteNonQuery();
            

            return tableName;
        }
        

        /// <summary>
        /// Makes the temporary inquiry table hold the inquiry described by the options. Throws
        /// unless _inquiryTableName already names a ## table, so createAndFillInquiryTempTable must
        /// have run and its name been stored first.
        /// </summary>
        private void insertUpdateInquiryByOptions(SqlConnection dbCon, ISRSelektionOptions options)
        {
            if (_inquiryTableName.IndexOf("##") == -1)
            {
                throw new InvalidOperationException("insertInquiryByOptions nicht möglich da keine Temp Tabelle!");
            }
            var cmd = new SqlCommand();
            cmd.Connection = dbCon;
            cmd.CommandText = string.Format("select count(*) from {0} where dsn = @p1",_inquiryTableName);
            cmd.Parameters.AddWithValue("p1", options.SelectionInquiryDsn);
            // count(*) for the DSN; any positive count leads to an update instead of an insert.
            bool exist = Convert.ToInt32(cmd.ExecuteScalar()) > 0;

            Guid dsn = options.SelectionInquiryDsn;
            int EART = options.EART;
            int department = options.AbteilungsNrAnfragen.GetValueOrDefault();
            Guid ADDSN = options.SelectionAddressDsn;
            DateTime angelegt = DateTime.Now;
            bool aktiv = true;
            int prioritaet = 1;
            Guid benutzer = Guid.Empty;
            int transfer = 0;
            Guid emskdsn = options.PropertyAssistDsn;
            bool EMaklM = false;
            
            // A new row gets an empty KENNUNG, priority 1, active state, Guid.Empty as both user
            // DSNs and the current time; by parameter position FARCHIV receives 0 and TRANSFER
            // false. A null AbteilungsNrAnfragen becomes department 0.
            if (!exist)
            {
                cmd = new SqlCommand();
                cmd.Connection = dbCon;
                cmd.CommandText = "insert into " + _inquiryTableName + "(DSN,KENNUNG,EART,ABTEILUNG,AD_DSN,ANGELEGT,AKTIV,PRIORITÄT,ÄN_BEN_DSN,NEU_BEN_DSN,FARCHIV,EMSK_DSN,TRANSFER) values (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12, @p13) ";
                cmd.Parameters.AddWithValue("p1", dsn);
                cmd.Parameters.AddWithValue("p2", "");
                cmd.Parameters.AddWithValue("p3", EART);
                cmd.Parameters.AddWithValue("p4", department);
                cmd.Parameters.AddWithValue("p5", ADDSN);
                cmd.Parameters.AddWithValue("p6", angelegt);
                cmd.Parameters.AddWithValue("p7", aktiv);
                cmd.Parameters.AddWithValue("p8", prioritaet);
                cmd.Parameters.AddWithValue("p9", benutzer);
                cmd.Parameters.AddWithValue("p10", benutzer);
                cmd.Parameters.AddWithValue("p11", transfer);
                cmd.Parameters.AddWithValue("p12", emskdsn); 
                cmd.Parameters.AddWithValue("p13", EMaklM);
                cmd.ExecuteNonQuery();
            }
            else 
            {
                cmd = new SqlCommand();
                cmd.Connection = dbCon;
                // An existing row keeps its other columns; only EART and EMSK_DSN are overwritten
                // from the options.
                cmd.CommandText = String.Format("update {0} set EART=@p1, EMSK_DSN=@p2 where dsn=@p3", _inquiryTableName);
                cmd.Parameters.AddWithValue("p1", options.EART);
                cmd.Parameters.AddWithValue("p2", options.PropertyAssistDsn);
                cmd.Parameters.AddWithValue("p3", options.SelectionInquiryDsn);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads one detail row from the permanent anfdet table by DSN and returns its DSN plus,
        /// for Number and Currency fields, a DataRange built from von_num and bis_num. When no row
        /// is found the DSN is Guid.Empty and the value null; other field types always give a null
        /// value.
        /// </summary>
        private Tuple<Guid, object> getInquiryDetValue(SqlConnection dbcon, Guid inquiryDetDsn, FieldTypeType fieldType)
        {
            Guid inquiryDetOptionDsn = Guid.Empty;
            object inquiryDetVal = null;
            var selROCmd = new SqlCommand();
            selROCmd.Connection = dbcon;
            selROCmd.CommandText =
                    "select AnfDet.DSN, " +
                            "AnfDet.Eingabe, " +
                            "AnfDet.von_str, " +
                            "AnfDet.bis_str, " +
                            "AnfDet.von_num, " +
                            "AnfDet.bis_num " +
                      "from anfdet " +
                      " where anfdet.dsn = @p1 ";
            selROCmd.Parameters.AddWithValue("p1", inquiryDetDsn);
            
            
            double tempC = 0;
            double tempI = 0;

            var reader = new FFDataReaderAdapter(selROCmd.ExecuteReader());
            try
            {
                if (reader.Read())
                {
                    inquiryDetOptionDsn = reader.Get<Guid>("DSN");

                    var eingabe = reader.Get<string>("Eingabe");
                    var vonStr = reader.Get<string>("von_str");
                    var bisStr = reader.Get<string>("bis_str");
                    tempC = reader.Get<double>("von_num");
                    tempI = reader.Get<double>("bis_num");


                }
            }
            finally
            {
                reader.Close();
            }

            switch (fieldType)
            {
                case FieldTypeType.Number:
                case FieldTypeType.Currency:
                    inquiryDetVal = (inquiryDetOptionDsn != Guid.Empty) ? new DataRange(tempC, tempI, "") : null;
                    break;
            }
            return new Tuple<Guid, object>(inquiryDetOptionDsn, inquiryDetVal);
        }

        /// <summary>
        /// Overwrites the input, bounds, must flag and weighting of one detail in the current
        /// detail table, storing null strings as empty text. Throws InvalidOperationException
        /// unless exactly one row changed, for example when the DSN does not exist.
        /// </summary>
        private void sqlUpdateInquiryDet(
            SqlConnection dbCon,
            Guid inqDetDSN, 
            int gewichtung,
            bool muss,
            object fromNo,
            object toNo,
            string fromInput,
            string toInput,
            string input)
        {


            var mCmd = new SqlCommand();
            mCmd.Connection = dbCon;
            mCmd.CommandText = 
                " update " + _inquiryDetTableName + 
                    " set  " +
                    "    Eingabe = @pInput, " +
                    "    von_num = @pFromNo, " +
                    "    bis_num = @pToNo, " +
                    "    von_str = @pFromInput, " +
                    "    bis_str = @pToInput, " +
                    "    muß = @pMuss, " +
                    "    gewichtung = @pgewichtung " +
                " where " +
                "  DSN = @pDsn " ;
            mCmd.Parameters.AddWithValue("pDsn", inqDetDSN);
            mCmd.Parameters.AddWithValue("pInput", input ?? "");
            mCmd.Parameters.AddWithValue("pFromInput", fromInput ?? "");
            mCmd.Parameters.AddWithValue("pToInput", toInput ?? "");
            mCmd.Parameters.AddWithValue("pFromNo", fromNo ?? "");
            mCmd.Parameters.AddWithValue("pToNo", toNo);
            mCmd.Parameters.AddWithValue("pMuss", muss);
            mCmd.Parameters.AddWithValue("pGewichtung", gewichtung);
            if (mCmd.ExecuteNonQuery() != 1)
            {
                throw new InvalidOperationException("fehler in temp table update!");
            }
        }

        /// <summary>
        /// Inserts one detail row under a new DSN into the current detail table, with LINK_DSN
        /// Guid.Empty and intervalType "0", and returns that DSN. Null strings become empty text,
        /// and it throws unless exactly one row was inserted.
        /// </summary>
        private Guid sqlInsertInquiryDet(
            SqlConnection dbCon,
            Guid inquiryDsn,
            Guid fieldTypeDsn,
            Guid fieldTypeOpDsn,
            bool muss,
            int gewichtung,
            object fromNo,
            object toNo,
            string fromInput,
            string toInput,
            string input )
        {

            Guid inqDetDSN = Guid.NewGuid();
            var mCmd = new SqlCommand();
            mCmd.Connection = dbCon;
            mCmd.CommandText =
                " insert into " + _inquiryDetTableName + " (DSN, Anf_Dsn, Fldart_Dsn, Fldartop_DSN, Muß, Gewichtung, Eingabe, von_str, bis_str, von_num, bis_num, LINK_DSN, intervalType) values (@p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13) ";
            mCmd.Parameters.AddWithValue("p1", inqDetDSN);
            mCmd.Parameters.AddWithValue("p2", inquiryDsn);
            mCmd.Parameters.AddWithValue("p3", fieldTypeDsn);
            mCmd.Parameters.AddWithValue("p4", fieldTypeOpDsn);
            mCmd.Parameters.AddWithValue("p5", muss);
            mCmd.Parameters.AddWithValue("p6", gewichtung);
            mCmd.Parameters.AddWithValue("p7", input ?? "");
            mCmd.Parameters.AddWithValue("p8", fromInput ?? "");
            mCmd.Parameters.AddWithValue("p9", toInput ?? "");
            mCmd.Parameters.AddWithValue("p10", fromNo);
            mCmd.Parameters.AddWithValue("p11", toNo);
            mCmd.Parameters.AddWithValue("p12", Guid.Empty);
            mCmd.Parameters.AddWithValue("p13", "0");
            if (mCmd.ExecuteNonQuery() != 1)
            {
                throw new InvalidOperationException("fehler in temp table update!");
            }
            return inqDetDSN;
        }

        /// <summary>
        /// Queries the permanent AnfDet table for the detail of this inquiry and field type;
        /// ExecuteScalar returns the first column of the first row, or null when there is none.
        /// </summary>
        private void sqlInsertUpdateInquiryDet(
            SqlConnection dbCon,
            Guid inquiryDsn,
            Guid fieldTypeDsn,
            String input,
            double fromNo,
            double toNo)
        {
            var mCmd = new SqlCommand();
            mCmd.Connection = dbCon;
            mCmd.CommandText =
                "select AnfDet.dsn" +
                "   from AnfDet" +
                "  where AnfDet.Anf_Dsn = @p1" +
                "    and AnfDet.Fldart_Dsn = @p2 ";
            mCmd.Parameters.AddWithValue("p1", inquiryDsn);
            mCmd.Parameters.AddWithValue("p2", fieldTypeDsn);
            var tempInqDetDSN = mCmd.ExecuteScalar();
        }

        /// <summary>
        /// Adds one detail row per entry in options.InquiryDetOptions, all under
        /// options.SelectionInquiryDsn. Optional is inverted into the must flag, and a null Value
        /// is stored as empty text. Needs the detail temp table to exist with its name stored,
        /// since sqlInsertInquiryDet writes to _inquiryDetTableName.
        /// </summary>
        private void insertInquiryDetsByOptions(SqlConnection dbcon, ISRSelektionOptions options)
        {
            foreach (var ido in options.InquiryDetOptions)
            {
                Tuple<Guid, object> ivalResult = getInquiryDetValue(dbcon, ido.InquiryDetDSN, ido.FieldTypeType);
                sqlInsertInquiryDet(
                    dbcon,
                    options.SelectionInquiryDsn,
                    ido.FieldTypeDSN,
                    ido.FieldTypeOpDSN,
                    !ido.Optional,
                    (int)ido.Weigthing,
                    ido.FromNo,
                    ido.ToNo,
                    ido.FromStr,
                    ido.ToStr,
                    (ido.Value ?? "").ToString());
            }
        }

        private void fillInquiryDetTable(SqlConnection dbCon, ISRSelektionOptions options)
        {
        }


        #endregion
        /////////////////////////////////////////////////////////////////////////////////////////
     

        private void dropTempTables(SqlConnection dbCon)
        {
            // Only names containing ## are dropped, so the permanent ANF/ANFDET tables are left
            // alone. Errors are swallowed so this cleanup, which runs in Execute's finally block,
            // cannot replace an exception from the selection itself.
            var cmd = new SqlCommand();
            cmd.Connection = dbCon;
            if (_inquiryTableName.IndexOf("##") > -1)
            {
                cmd.CommandText = "drop table " + _inquiryTableName;
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch { }
            }
            if (_inquiryDetTableName.IndexOf("##") > -1)
            {
                cmd.CommandText = "drop table " + _inquiryDetTableName;
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch { }
            }
        }

        /// <summary>
        /// Order matters here: the inquiry table name must be stored before
        /// insertUpdateInquiryByOptions checks it, and the detail table name before
        /// insertInquiryDetsByOptions writes into it. For EstateOnly nothing is created and the
        /// permanent tables stay in use.
        /// </summary>
        private void createAndFillTempTables(SqlConnection dbCon, ISRSelektionOptions options)
        {
            if (_selectionKind == ISRSelectionKind.InquiryOnly || _selectionKind == ISRSelectionKind.AllEstatesAndInquiries)
            {
                _inquiryTableName = createAndFillInquiryTempTable(dbCon, options.SelectionInquiryDsn);
                insertUpdateInquiryByOptions(dbCon, options);
                _inquiryDetTableName = createAndFillInquiryDetTempTableFromDb(dbCon, options.SelectionInquiryDsn);
                insertInquiryDetsByOptions(dbCon, options);
            }
            
            
        }
        ///////////////////////////////////
        //  public funktionen 
        ///////////////////////////////////

        /// <summary>
        /// executes the sql-statement, 
        /// fills the records-tree,
        /// generates the results
        /// </summary>
        /// <param name="options">selektions-optionen</param>
        /// <returns>selektions-ergebnisse</returns>      
        public ISREngineResult[] Execute(ISRSelektionOptions options)
        {
            Log(FFLogMsgType.Debug, "->ISRSelektionEngine.Execute" );
            // Restoring the default names first means a run that builds no temporary tables reads
            // the permanent tables, whatever a previous run left in these fields.
            _inquiryTableName = DefaultInquiryTableName;
            _inquiryDetTableName = DefaultInquiryDetTableName;

            resetProgressData();
            List<ISREngineResult> selektionsErgebnis = new List<ISREngineResult>();

            // The previous run's data is reused unless it is missing or FullRefresh is set; reuse
            // skips the selection query, though temporary tables are still built and dropped.
            var data = _workingData;
            calculateSelektionKind(options);
            
            // One connection serves temp table creation, the selection query and the drops, and it
            // is released in finally whatever fails.
            var dbCon = allocateConnection();
            try
            {
                if (_selectionKind == ISRSelectionKind.InquiryOnly || _selectionKind == ISRSelectionKind.AllEstatesAndInquiries)
                {
                    // Temporary tables are built for inquiry-only and all-kinds runs, so the query
                    // reads the inquiry as shaped by the options.
                    createAndFillTempTables(dbCon, options);
                }
                try
                {
                    if ((data == null) || (options.FullRefresh))
                    {
                        data = new SelectionEngineData();
                        var selCommand = buildSelektionsCommand(options);
                        executeSelectionCommand(selCommand, options, data, dbCon);
                        
                    }
                }
                finally
                {
                    // The drop comes after the reader is finished, because the query must read the
                    // temporary tables before they go.
                    dropTempTables(dbCon);
                }
            }
            finally
            {
                releaseConnection(dbCon);
            }

            // Reset is called on the previously held data object before the field is replaced.
            if (_workingData != null)
            {
                _workingData.Reset();
            }
            _workingData = data;
            
            // Rating runs after the connection is released and works only on the in-memory
            // records.
            var results = processAndReviewingWorkingData(options, data);

            var dictResults = new Dictionary<Tuple<Guid, Guid>, ISREngineResult>();
            // Filters and de-duplicates in place: i advances only when a result is kept as new or
            // has no address, and removals shift the next item into place instead.
            for (int i = 0; i < results.Count; )
            {
                var result = results[i];
                // ListeAb of 0 or below disables the threshold; with ListeAb 50 a result rated 40
                // is dropped.
                if (options.ListeAb > 0 && result.SelectionRating < options.ListeAb)
                {
                    results.RemoveAt(i);
                    continue;
                }
                // Per address and estate only the highest rating survives, and on a tie the
                // earlier result stays: ratings 120 then 150 for the same key leave 150. Results
                // without an address are never merged.
                if (result.AddressDSN != Guid.Empty)
                {
                    var key = new Tuple<Guid, Guid>(result.AddressDSN, result.EstateDSN);
                    if (dictResults.ContainsKey(key))
                    {
                        ISREngineResult first = dictResults[key];
                        if (first.SelectionRating >= result.SelectionRating)
                        {
                            // Removing the current item moves the next one to index i, so i is not
                            // advanced.
                            results.Remove(result);
                        }
                        else
                        {
                            dictResults.Remove(key);
                            dictResults.Add(key, result);
                            // first sits before i, so removing it shifts result to i-1 and the
                            // unchanged i already points at the next item.
                            results.Remove(first);
                        }
                    }
                    else
                    {
                        dictResults.Add(key, result);
                        i++;
                    }
                }
                else
                {
                    i++;
                }
            }

            Log(FFLogMsgType.Debug, "<-ISRSelektionEngine.Execute");
            // Reset runs on the data kept in _workingData before the array is returned; the
            // returned results carry DSNs, ratings and the detail objects built during rating.
            _workingData.Reset();
            return results.ToArray();
        } 


        #region Events

        /// <summary>
        /// notification events für progresstate
        /// </summary>
        public event EventHandler<ISRProgressChangeEventArgs> ProgressChanged;

        /// <summary>
        /// notification events für log_messges
        /// </summary>
        public event EventHandler<FFLogMsgEventArgs> LogMessage;

        #endregion
        
    }
}
