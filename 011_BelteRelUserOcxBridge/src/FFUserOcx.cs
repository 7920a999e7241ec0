using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.ComponentModel;
using System.Threading;
using System.Security.Permissions;
using BelteRel.Common.Messaging;
using BelteRel.Common.Classic;
using BelteRel.UserOcxBridge.EvArgs;
using BelteRel.UserOcxBridge.Adapters;
using BelteRel.UserOcxBridge.Interfaces;
using BelteRel.UserOcxBridge.Enums;
using BelteRel.UserOcxBridge.Interop;

namespace BelteRel.UserOcxBridge
{
    public class FFUserOcx : UserControl, IFFUserOcx
    {
        public const string ClassId = "60f34ee7-8253-49f0-99e4-2648a0fdeeea";
        public const string InterfaceId = "78bf67f7-7937-4a18-b2d6-a1392bf13f34";
        public const string EventsId = "33da6aeb-2b47-4597-bc27-b32d40207739";

        #region Events

        #region [BelteRelUserOcx] FFOM Event

        /// <summary>
        /// Will be raised when the BelteRel core sends a message to the control.
        /// </summary>
        [Category("BelteRelUserOcx"), Description("Mit der OM Methode werden Informationen von BelteRel aus an Controls übermittelt")]
        public event EventHandler<FFOMEventArgs> FFOM;

        #endregion

        #region [BelteRelUserOcx] FFHModus Event

        /// <summary>
        /// Will be raised by the BelteRel modus controller when a change of modus is requested.
        /// </summary>
        [Category("BelteRelUserOcx"), Description("Wird aufgerufen wenn sich der Modus in BelteRel ändert")]
        public event EventHandler<FFHModusEventArgs> FFHModus;

        #endregion
        #region [BelteRelUserOcx] FFSetTabIndex

        /// <summary>
        /// Will be raised by the BelteRel modus controller to set the actual index of the tab-control
        /// </summary>
        [Category("BelteRelUserOcx"), Description("Wird aufgerufen wenn BelteRel Kern den TabControlIndex des Control setzen möchte")]
        public event EventHandler<FFTabEventArgs> FFSetTabIndex;

        #endregion
        #region [BelteRelUserOcx] FFGetTabIndex

        /// <summary>
        /// Will be raised by the BelteRel modus controller to check the actual index of the tab-control
        /// </summary>
        [Category("BelteRelUserOcx"), Description("Wird aufgerufen wenn BelteRel Kern den aktuellen TabControlIndex auslesen möchte")]
        public event EventHandler<FFTabEventArgs> FFGetTabIndex;

        #endregion
        #region [BelteRelUserOcx] FFClearForm

        /// <summary>
        /// Will be raised by the BelteRel core to clear the child form.
        /// </summary>
        [Category("BelteRelUserOcx"), Description("Wird von BelteRel Kern aufgerufen ???")]
        public event EventHandler<EventArgs> FFClearForm;

        #endregion

        #region [BelteRelUserOcx] FFFormActivate

        /// <summary>
        /// Gets raised by the BelteRel modus controller when the specific plugin gets activated.
        /// </summary>
        [Category("BelteRelUserOcx"), Description("Control liegt im Vordergrund bzw. ist aktives Control")]
        public event EventHandler<EventArgs> FFFormActivate;

        #endregion
        #region [BelteRelUserOcx] FFInit

        /// <summary>
        /// Gets raised by the BelteRel modus controller when the specific plugin is initialized.
        /// </summary>
        [Category("BelteRelUserOcx"), Description("Initialisierung des BelteRel Controls (aus VB6 Init heraus)")]
        public event EventHandler<EventArgs> FFInit;

        #endregion

        #region [BelteRelUserOcx] FFRemoteRead

        /// <summary>
        /// Will be raised when the BelteRel core requests a remote read.
        /// </summary>
        [Category("BelteRelUserOcx"), Description("Wird von BelteRel Kern aufgerufen")]
        public event EventHandler<FFRemoteReadEventArgs> FFRemoteRead;

        #endregion
        #region [BelteRelUserOcx] FFModusChanges

        /// <summary>
        /// Gets raised by the BelteRel modus controller when the modus changes automatically.
        /// </summary>
        [Category("BelteRelUserOcx"), Description("Wird aufgerufen nachdem sich Modus gewechselt hat")]
        public event EventHandler<EventArgs> FFModusChanges;

        #endregion
        #region [BelteRelUserOcx] FFDoSearch

        /// <summary>
        /// Will be raised only when a search should be performed. At first the plugin
        /// developer needs to fill in the <code>suche</code> variable to create the query
        /// which is required by BelteRel.
        /// </summary>
        [Category("BelteRelUserOcx"), Description("Wird aufgerufen wenn ein Datensatz gesucht wird ")]
        public event EventHandler<FFDoSearchEventArgs> FFDoSearch;

        #endregion
        #region [BelteRelUserOcx] FFRSToForm

        /// <summary>
        /// Will be raised by the BelteRel core to initiate the data handover to the child form.
        /// </summary>
        [Category("BelteRelUserOcx"), Description("übergabe Recordset an Control")]
        public event EventHandler<FFRecordSetEventArgs> FFRsToForm;

        #endregion
        #region [BelteRelUserOcx] FFFormToRRs

        /// <summary>
        /// Will be raised by the BelteRel core to initiate the data handover from the child form.
        /// </summary>
        [Category("BelteRelUserOcx"), Description("Übergabe Recordset von Control an BelteRel")]
        public event EventHandler<FFRecordSetEventArgs> FFFormToRRs;

        #endregion
        #region [BelteRelUserOcx] FFLisMainSqlChanged

        /// <summary>
        /// Called by BelteRel core every time the SQL query is recreated e.g. after a search or
        /// when the user presses the cancel button.
        /// </summary>
        [Category("BelteRelUserOcx"), Description("Übergabe SQL für MainListe")]
        public event EventHandler<FFLisMainEventArgs> FFLisMainSqlChanged;

        #endregion
        #region [BelteRelUserOcx] FFTextCommand

        /// <summary>
        /// Will be raised when the BelteRel core sends a text command to the control.
        /// </summary>
        [Category("BelteRelUserOcx"), Description("Übergabe Textstring als Command")]
        public event EventHandler<FFTextCommandEventArgs> FFTextCommand;

        #endregion
        #region [BelteRelUserOcx] FFBeforeExecuteCommand

        /// <summary>
        /// Will be raised before a command is executed by the BelteRel core.
        /// </summary>
        [Category("BelteRelUserOcx"), Description("Bevor ein Command in BelteRel gefeuert wird.")]
        public event EventHandler<FFExtendedTextCommandEventArgs> FFBeforeExecuteCommand;

        #endregion
        #region [BelteRelUserOcx] FFExtendetTextCommand

        /// <summary>
        /// Will be raised when the BelteRel core sends a text command that expects a result.
        /// </summary>
        [Category("BelteRelUserOcx"), Description("Übergabe Textstring mit Rückgabe als Command")]
        public event EventHandler<FFExtendedTextCommandEventArgs> FFExtendetTextCommand;

        #endregion
        #endregion

        #region Classinternal

        /// <summary>
        /// This is static, so it is shared by every instance in the process. Each Init with a
        /// non-empty guid overwrites it with that instance's adapter.
        /// </summary>
        internal static Action<FFLogMsgType, string, object[]> exceptionHandlerLogAction { get; set; }

        #region Dispatch handling of unhandles exception

        private static bool _glbExceptionHandlerActive = false;


        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject can be any object, including a non-Exception, so it is formatted as
            // an object, with an empty string when it is null.
            var msg = string.Format("Globale Exception in Objekt {0}", e.ExceptionObject ?? string.Empty);
            // The delegate is copied into a local before the null check, because these handlers
            // can run on non-UI threads while Init replaces the action.
            var logAction = exceptionHandlerLogAction;
            if (logAction != null)
            {
                logAction(FFLogMsgType.Error, msg, new object[0]);
            }
        }

        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Only the exception message is logged here, not its type or stack trace.
            var msg = string.Format("Application_ThreadException: {0}", e.Exception.Message);
            var logAction = exceptionHandlerLogAction;
            if (logAction != null)
            {
                logAction(FFLogMsgType.Error, msg, new object[0]);
            }
        }

        protected static bool GlbExceptionHandlerActive
        {
            get
            {
                return _glbExceptionHandlerActive;
            }
            set
            {
                // Handlers are added or removed only when the value actually changes. Setting true
                // twice therefore does not subscribe the static handlers twice. The removal works
                // because the new delegates point at the same static methods.
                if (value != _glbExceptionHandlerActive)
                {
                    _glbExceptionHandlerActive = value;

                    if (value)
                    {
                        // Add the event handler for handling UI thread exceptions to the event.
                        Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

                        // Add the event handler for handling non-UI thread exceptions to the event. 
                        AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                    }
                    else
                    {
                        // Remove the event handler for handling UI thread exceptions from the event.
                        Application.ThreadException -= new ThreadExceptionEventHandler(Application_ThreadException);

                        // Remove the event handler for handling non-UI thread exceptions from the event. 
                        AppDomain.CurrentDomain.UnhandledException -= new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                    }
                }
            }
        }

        #endregion

        [EditorBrowsable(EditorBrowsableState.Never)]
        [ComRegisterFunction]
        static void Register(Type t)
        {
            // The runtime calls this during COM registration of the assembly, with the type being
            // registered.
            ComRegistration.RegisterControl(t);
        }

        // This function is called when the control is unregistered.
        [ComUnregisterFunction, EditorBrowsable(EditorBrowsableState.Never)]
        static void Unregister(Type t)
        {
            // This is the counterpart to Register, called when COM registration is removed.
            ComRegistration.UnregisterControl(t);
        }

        #region Delegates

        /// <summary>
        /// Represents the method that handles the <see cref="Click"/> event.
        /// </summary>
        /// <remarks>This delegate is needed to create a new event, <see cref="Click"/>, that
        /// hides the standard UserControl.Click event from inherited classes.</remarks>
        public delegate void ClickEventHandler();

        /// <summary>
        /// Represents the method that hanldes the <see cref="DblClick"/> event.
        /// </summary>
        /// <remarks>This delegate is needed to create a new event, <see cref="DblClick"/>, that
        /// replaces the standard UserControl.DoubleClick event for inherited classes.</remarks>
        public delegate void DblClickEventHandler();

        #endregion

        /// <summary>
        /// Raised when the control is clicked.
        /// </summary>
        /// <remarks>Users of this InteropUserControl should use this event instead of the typical Windows Forms button event
        /// as this event will detect when a child button is pressed or when this control is itself pressed.</remarks>
        public new event ClickEventHandler Click;

        /// <summary>
        /// Raised when the control is double clicked.
        /// </summary>
        public new event DblClickEventHandler DblClick;

        private void InteropUserControl_Click(object sender, EventArgs e)
        {
            if (Click != null)
            {
                // Raise the Click event
                Click();
            }
        }

        private void InteropUserControl_DblClick(object sender, EventArgs e)
        {
            if (DblClick != null)
            {
                // Raise the DblClick event
                DblClick();
            }
        }

        /// <summary>
        /// Gets or sets the visibility state of the control.
        /// </summary>
        /// <remarks>This is exposed as an ActiveX method.</remarks>
        public new bool Visible
        {
            get { return base.Visible; }
            set { base.Visible = value; }
        }

        /// <summary>
        /// Gets or sets whether the control is enabled and can receive interaction events.
        /// </summary>
        /// <remarks>This is required by ActiveX but the actual implementation is set by the derived class.</remarks>
        public new bool Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        /// <summary>
        /// This bit of r.u. converts between the framework Color value
        /// and an integer ActiveX can comprehend.
        /// </summary>
        public int ForegroundColor
        {
            // The host exchanges colors as OLE integers, so they are converted from and to Color
            // on each access.
            get { return ActiveXControlHelpers.GetOleColorFromColor(base.ForeColor); }
            set { base.ForeColor = ActiveXControlHelpers.GetColorFromOleColor(value); }
        }

        /// <summary>
        /// This bit of r.u. converts between the framework Color value
        /// and an integer ActiveX can comprehend.
        /// </summary>
        public int BackgroundColor
        {
            get { return ActiveXControlHelpers.GetOleColorFromColor(base.BackColor); }
            set { base.BackColor = ActiveXControlHelpers.GetColorFromOleColor(value); }
        }

        /// <summary>
        /// This bit prevent the presence of a background image on the control, which
        /// always fails to draw when displaying inside Office.
        /// </summary>
        public override System.Drawing.Image BackgroundImage
        {
            get
            {
                // This always reports no image, whatever was assigned.
                return null;
            }
            set
            {
                if (value != null)
                    MessageBox.Show("Setting the background image of an Interop UserControl is not supported, please use a PictureBox instead.", "Information");
                // The base image is always cleared, even for a null value. Only a non-null value
                // triggers the message box.
                base.BackgroundImage = null;
            }
        }

        /// <summary>
        /// Focus is handed to the helper each time the control loses focus.
        /// </summary>
        private void InteropUserControl_LostFocus(object sender, EventArgs e)
        {
            // Deal with focus issues that seem to show up when using controls hosted in IE or Word
            ActiveXControlHelpers.HandleFocus(this);
        }

        #endregion

        List<IFFTextAdapter> _textAdapterList = new List<IFFTextAdapter>();

        private FFUserOcxAdapter _userOcx;
        private IFFTabAdapter _tabAdapter;
        private IContainer components;

        #region Constructors

        /// <summary>
        /// Creates a new instance of FFUserOcx
        /// </summary>
        public FFUserOcx()
        {
            // Required by the generated form designer
            InitializeComponent();

            // DoubleClick is forwarded to DblClick, which uses a parameterless delegate.
            DoubleClick += new EventHandler(InteropUserControl_DblClick);
            // This subscribes to the UserControl Click that the new Click event hides, and
            // forwards it to the parameterless delegate.
            base.Click += new EventHandler(InteropUserControl_Click);
            LostFocus += new EventHandler(InteropUserControl_LostFocus);

            ControlAdded += new ControlEventHandler(InteropUserControl_ControlAdded);

            OnCreateControl();
        }

        #endregion

        #region MessageProcessor

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            // Check if the control got the focus
            if (m.Msg == 0x0007)
            {
                // The Interop User Control just got the focus
                this.OnEnter(EventArgs.Empty);
            }
            // Check if the focus goes to the kids
            else if (m.Msg == 0x0210)
            {
                // Enter is raised again only for these two child notifications, and only when
                // focus is not already inside this control. This avoids a second Enter while a
                // hosted child already has the focus.
                if (m.WParam.ToInt32() == 0x201 || m.WParam.ToInt32() == 0x204)
                {
                    // Did we actually provide the focus to one of our hosted controls?
                    if (!this.ContainsFocus)
                        this.OnEnter(EventArgs.Empty);
                }
            }
            else if (m.Msg == 0x0002)
            {
                // Perform the necessary cleanup when the control is being destroyed
                if (!this.IsDisposed && !this.Disposing)
                {
                    // The guard keeps a destroy message that arrives during or after disposal from
                    // disposing twice. base.WndProc below still runs for the destroy message after
                    // this call.
                    base.Dispose();
                }
            }

            base.WndProc(ref m);
        }

        #endregion

        #region Control Helpers

        void InteropUserControl_ControlAdded(object sender, ControlEventArgs e)
        {
            // Every direct child added later gets ValidationHandler attached, so validation can
            // run when a child is clicked.
            ActiveXControlHelpers.WireUpHandlers(e.Control, ValidationHandler);
        }

        // Control validation happens on an event basis, so we attach ourself to each control's
        // events to ensure that validation happens when it should happen. For example, when the
        // mouse click on a button or menu.
        internal void ValidationHandler(object sender, EventArgs e)
        {
            // Ignore the results of the event if the Interop User Control has the focus
            if (ContainsFocus)
                return;

            // Leave is raised before Validating, in the same order Windows Forms uses for its own
            // controls.
            OnLeave(e);

            // Validation events occur if the CausesValidation property is true...
            if (CausesValidation)
            {
                // ...by raising the Validating event passing a
                // CancelEventArgs to determine if the event
                // should be cancelled.
                CancelEventArgs e2 = new CancelEventArgs();
                // The host never sees the validation result. It only decides whether focus is
                // returned below.
                OnValidating(e2);

                // If the validation was cancelled (typically because it has failed),
                // give the focus back to the active control.
                if (e2.Cancel && this.ActiveControl != null)
                {
                    // On cancel, the focus goes back to the active child and Validated is not
                    // raised.
                    this.ActiveControl.Focus();
                    return;
                }
                // Validation succeeded
                OnValidated(e);
            }
        }

        #endregion

        #region Interface implementation

        public virtual void Init(string userOcxGuid)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // With an empty guid, no adapter, log action or global handler is set up. UserOcx,
                // FFApplication, DoLog and SetMainControlCaption then have no adapter to use. A
                // null guid does not match String.Empty and is passed on to the adapter.
                if (userOcxGuid != String.Empty)
                {
                    _userOcx = new FFUserOcxAdapter(userOcxGuid);
                    exceptionHandlerLogAction = _userOcx.DoLog;
                    // The global handlers stay off while a debugger is attached, so the debugger
                    // sees unhandled exceptions first. The flag and the handlers are static, so
                    // the last Init decides this for the whole process.
                    GlbExceptionHandlerActive = !Debugger.IsAttached;
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

            // FFInit is raised after the cursor is restored, and it is raised even when the guid
            // was empty and no adapter exists.
            EventHandler<EventArgs> eh = FFInit;

            if (null != eh)
                eh(this, EventArgs.Empty);
        }

        // Invoked when the BelteRel list main SQL statement has ben changed
        // since this is a controller for a temporary table
        public virtual void ChangeLisMainSql(string sql)
        {
        }

        // This is used for receiving messages from BelteRel kernel
        // Messages can be identified via the getmsg parameter
        public void OM(short getmsg, short p, object sstr = null, bool cancel = false)
        {
            if (FFOM != null)
            {
                // The cast to dynamic makes the event-args constructor overload be chosen at run
                // time from the actual type of sstr. This needs Microsoft.CSharp at run time.
                FFOM(this, new FFOMEventArgs(getmsg, p, (dynamic)sstr, cancel));
            }
        }

        public void hModus(short newModus)
        {
            var newModustype = (HModusType)newModus;
            // Any short is cast to HModusType without a range check. CurrentModus is updated
            // before FFHModus fires, so handlers already see the new mode. The event fires even
            // when the mode did not change.
            if (newModustype != CurrentModus)
            {
                CurrentModus = newModustype;
            }
            if (FFHModus != null)
            {
                FFHModus(this, new FFHModusEventArgs(newModus));
            }
        }

        public IFFTabAdapter SSTab
        {
            get
            {
                if (_tabAdapter == null)
                {
                    // The adapter is created lazily on first access. Its index reads and writes
                    // are routed to the FFGetTabIndex and FFSetTabIndex events.
                    _tabAdapter = new FFTabAdapter(onGetTabAdapterIndex, onSetTabAdapterIndex);
                }
                return _tabAdapter;
            }
        }

        public void ClearForm()
        {
            if (FFClearForm != null)
                FFClearForm(this, EventArgs.Empty);
        }

        public void Form_Activate()
        {
            if (null != FFFormActivate)
                FFFormActivate(this, EventArgs.Empty);
        }


        // Returns the handle of the UserOcx
        public int HWnd
        {
            get
            {
                // Reading Handle creates the window handle if it does not exist yet.
                return this.Handle.ToInt32();
            }
        }

        // Return the fact that the OCX is a NET based OCX
        public bool NetControl
        {
            get
            {
                // This is always true, so the host can tell this control apart from controls that
                // are not built on .NET.
                return true;
            }
        }

        // This is used when BelteRel filles data from the database to the Control
        // rs is a BelteRel Recordset.
        public void RSToForm(object rs) // Needs to be ADODB.Recordset _rs
        {
            // The COM recordset arrives as object, and the dynamic cast picks the
            // FFRecordSetEventArgs constructor from its runtime type.
            if (FFRsToForm != null)
                FFRsToForm(this, new FFRecordSetEventArgs((dynamic)rs));
        }

        // This is used when BelteRel collects data from the Control to transfer it to the database
        // rs is a BelteRel Recordset.
        public void FormToRs(object rs) // Needs to be ADODB.Recordset _rs
        {
            // As in RSToForm, the constructor is chosen at run time from the recordset's actual
            // type.
            if (FFFormToRRs != null)
                FFFormToRRs(this, new FFRecordSetEventArgs((dynamic)rs));
        }

        public string pRemote_Read(string strTbl, string strDsn)
        {
            if (FFRemoteRead != null)
            {
                var args = new FFRemoteReadEventArgs(strTbl, strDsn);
                FFRemoteRead(this, args);
                // The host gets whatever the handler left in RemoteReadResult. It gets an empty
                // string only when nobody subscribes.
                return args.RemoteReadResult;
            }

            // No subscriber means the host receives an empty result.
            return String.Empty;
        }

        // Only for use in BelteRel GUI
        public string DoSearch(string suche = null, short sucheFlag = 0)
        {
            string result = string.Empty;
            if (null != FFDoSearch)
            {
                var args = new FFDoSearchEventArgs(suche, sucheFlag);
                FFDoSearch(this, args);
                // The host rebuilds its SQL from this WHERE text. The result stays empty when no
                // handler is attached.
                result = args.SqlWhere; // return the result so that the sql is refreshed
            }
            return result;
        }

        public void ExecuteCommand(string command)
        {
            if (null != FFTextCommand)
                FFTextCommand(this, new FFTextCommandEventArgs(command, string.Empty));
        }

        public bool BeforeExecuteCommand(string strPane, string strCommand)
        {
            // The args are built even when nobody subscribes, so that the handler's ResultText can
            // be read back after the call.
            var evArgs = new FFExtendedTextCommandEventArgs(strCommand, strPane);
            if (null != FFBeforeExecuteCommand)
            {
                FFBeforeExecuteCommand(this, evArgs);
                // This returns true only when a handler set ResultText to a non-null value.
                // Without a subscriber it returns false. The pane is passed in the slot that
                // ExecuteCommandWithResult uses for the command parameter.
                return evArgs.ResultText != null;
            }
            return false;
        }

        public void ExecuteCommandWithParam(string command, string commandParameter)
        {
            if (null != FFTextCommand)
                FFTextCommand(this, new FFTextCommandEventArgs(command, commandParameter));
        }

        public string ExecuteCommandWithResult(string command, string commandParameter)
        {
            var evArgs = new FFExtendedTextCommandEventArgs(command, commandParameter);
            if (null != FFExtendetTextCommand)
            {
                FFExtendetTextCommand(this, evArgs);
                // The host receives whatever the handler left in ResultText. An empty string is
                // returned only when no handler is attached.
                return evArgs.ResultText;
            }
            return string.Empty;
        }

        // This is used when BelteRel fills the Standrad list with the main SQL
        // lisMainSql is a SQL statement.
        public void LisMainFill(string lisMainSql)
        {
            // The SQL is forwarded unchanged. Nothing happens when no handler is attached.
            if (FFLisMainSqlChanged != null)
                FFLisMainSqlChanged(this, new FFLisMainEventArgs(lisMainSql));
        }


        private void onSetTabAdapterIndex(int newIndex)
        {
            // Without a subscriber, the new index is silently dropped.
            if (FFSetTabIndex != null)
                FFSetTabIndex(this, new FFTabEventArgs(newIndex));
        }

        private int onGetTabAdapterIndex()
        {
            if (FFGetTabIndex != null)
            {
                // The -1 stays as the result if a handler does not set SelectedIndex. It is also
                // returned when there is no subscriber at all.
                var args = new FFTabEventArgs(-1);
                FFGetTabIndex(this, args);
                return args.SelectedIndex;
            }
            return -1;
        }

        FFApplicationAdapter _ffApplication;
        public FFApplicationAdapter FFApplication
        {
            get
            {
                // The application adapter is created only after Init has set up _userOcx. Before
                // that this returns null.
                if (_ffApplication == null && _userOcx != null)
                {
                    _ffApplication = new FFApplicationAdapter();
                }
                return _ffApplication;
            }
        }

        #endregion

        #region CommonCode

        public FFFenAdapter FFFen { get; private set; }
        public HModusType CurrentModus { get; private set; }

        public FFUserOcxAdapter UserOcx
        {
            get
            {
                return _userOcx;
            }
        }

        public void DoLog(FFLogMsgType logType, string logMessage, params object[] args)
        {
            // This requires an earlier Init with a non-empty guid, because _userOcx is assigned
            // only there.
            _userOcx.DoLog(logType, logMessage, args);
        }

        public void SetMainControlCaption(string caption)
        {
            // Like DoLog, this relies on the adapter that Init creates.
            _userOcx.SetCaption(caption);
        }


        [Category("BelteRelUserOcx"), Description("Mit der BelteRelTag Eigenschaft kann ein Tag Wert gesetzt werden der in BelteRel als Tag ausgelesen wird")]
        public string BelteRelTag
        {
            get;
            set;
        }

        [Category("BelteRelUserOcx"), Description("Mit der BelteRelTag Eigenschaft kann ein Tag Wert gesetzt werden der in BelteRel als Name ausgelesen wird")]
        public string BelteRelName
        {
            get;
            set;
        }

        #endregion

        public virtual void CleanUpControl()
        {
            // Component.Dispose calls the virtual Dispose(true), so this also runs the override
            // below.
            base.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FFUserOcx";
            this.Size = new System.Drawing.Size(682, 442);
            this.ResumeLayout(false);
        }
    }
}
