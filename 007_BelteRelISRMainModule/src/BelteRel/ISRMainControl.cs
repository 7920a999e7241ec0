/*
 * Hosts the ISR selection screen inside an FFUserOcx container. It owns one ISRRootNode, two
 * docked panels (left and client) and the sub-area controls placed in them. On FFInit it builds
 * the root, subscribes to its selection-kind and view-kind events, and seeds the selection from
 * the three current DSN values; on FFFormActivate it re-checks whether offering is allowed and
 * runs the selection. A selection-kind change disposes every cached area and builds new left and
 * main areas, while a view-kind change swaps only the main area and reuses a cached instance of
 * the same type. Host text commands switch the view, save the inquiry, add entries or rerun the
 * selection, and the row getters read selection nodes through the main area.
 */
using DevExpress.XtraEditors;
using BelteRel.Common.Messaging;
using BelteRel.Common.Nodes;
using BelteRel.Common.Nodes.Interfaces;
using BelteRel.Common.Nodes.Reflection;
using BelteRel.Common.Tools;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.Engine;
using BelteRel.ISR.MainModule;
using BelteRel.ISR.MainModule.API;
using BelteRel.ISR.MainModule.Controls;
using BelteRel.ISR.MainModule.Controls.Base;
using BelteRel.ISR.MainModule.Controls.Internal;
using BelteRel.ISR.MainModule.Enums;
using BelteRel.ISR.MainModule.Event.Args;
using BelteRel.ISR.MainModule.Forms;
using BelteRel.ISR.MainModule.Interfaces;
using BelteRel.ISR.MainModule.ManualSelection;
using BelteRel.ISR.MainModule.Properties;
using BelteRel.ISR.MainModule.Selection;
using BelteRel.UserOcxBridge;
using BelteRel.UserOcxBridge.EvArgs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using System.IO;
using BelteRel.Common.ComponentModel;
using System.Data.SqlClient;

namespace BelteRel
{
  public class ISRMainControl : FFUserOcx, IISRMainControl
  {
    /// <summary>
    /// Set to true by the Load, LocationChanged and Paint handlers and never set back to false
    /// here.
    /// </summary>
    public bool IsLoaded { get; private set; }
    /// <summary>
    /// Holds the most recently constructed control, because each constructor call overwrites it.
    /// </summary>
    public static ISRMainControl Instance { get; private set; }

    /// <summary>
    /// Passed to every ISRRootNode this control creates; it stays empty unless the debug
    /// constructor was used.
    /// </summary>
    private string _debugModeBelteRelPath = string.Empty;

    //Properties
    private ISRRootNode _root;

    private string _currentObjektDsn = string.Empty;
    private string _currentAnfrageDsn = string.Empty;
    private string _currentAdressDsn = string.Empty;

    private object _progressLock = new object();
    private Thread _progressThread;

    /// <summary>
    /// Cache of the areas built by createAndSwapArea and createAndSwapOrReuseAreaIfLoaded. It is
    /// disposed on a selection-kind change and in CleanUpControl; areas added by reinitializeAreas
    /// are not tracked here.
    /// </summary>
    private List<IISRSubArea> _existingAreas = new List<IISRSubArea>();

    /// <summary>
    /// Stores the three current DSNs that the Current*Dsn properties read and write.
    /// </summary>
    private SelectionApiList _selectionApiList;

    //Lifecycle
    public ISRMainControl()
    {
      // Assigned before InitializeComponent, so code reached from the steps below can already find
      // this control through Instance.
      ISRMainControl.Instance = this;

      this.InitializeComponent();
      // Captures the constructing thread's SynchronizationContext, so the control must be
      // constructed on the UI thread for progress updates to have a context.
      ISRProgressInfoManager.InitProgressInfoManager(SynchronizationContext.Current);

      // Created last; the Current*Dsn properties dereference it, so nothing above may use them.
      _selectionApiList = new SelectionApiList(this);
    }

    public ISRMainControl(string debugModeBelteRelPath)
      : this()
    {
      // Assigned after the chained constructor has finished; it only takes effect when the root is
      // built in FFInit or initRootAndTreeStructure.
      _debugModeBelteRelPath = debugModeBelteRelPath;
    }

    private void ISRMainControl_FFInit(object sender, EventArgs e)
    {
      ISRProgressInfoManager.StartProgress(this);
      try
      {
        this.Cursor = Cursors.WaitCursor;
        
        // This is a hotfix because when selecting a reuse option 
        // the NodeRegistry only resets the first time after a program start
        NodesRegistry.Reset();
        GC.Collect();

        // Always builds a fresh root. The setMainGuids call below therefore finds _root set, and
        // its initRootAndTreeStructure step creates nothing more.
        this._root = new ISRRootNode(this.FFApplication, SynchronizationContext.Current, _debugModeBelteRelPath);
        this._root.SelectionKindChanged += root_selectionKindChanged;
        this._root.ViewKindChanged += _root_ViewKindChanged;

        // Re-seeds the new root with the DSNs currently stored in SelectionApiList, passed in the
        // order contact, inquiry, estate.
        setMainGuids(CurrentAdressDsn, CurrentAnfrageDsn, CurrentObjektDsn);

        if(_root.Settings.UseSkinFramework)
        {
          var skinPath = Path.Combine(_root.BelteRelPath, "System", "Styles", "BelteRel.cjstyles");
        }
        
      }
      finally
      {
        // Runs even if root construction throws, so the cursor and progress indicator are always
        // restored.
        this.Cursor = Cursors.Default;
        ISRProgressInfoManager.StopProgress();
      }
    }

    /// <summary>
    /// Returns the first control in the collection that implements IISRSubArea, or null when the
    /// collection is null or holds no such control. For example, a panel holding a splitter
    /// followed by an area yields the area.
    /// </summary>
    private IISRSubArea getArea(Control.ControlCollection controls)
    {
      if(controls != null)
      {
        foreach(var elem in controls)
        {
          if(elem != null && typeof(IISRSubArea).IsAssignableFrom(elem.GetType()))
          {
            return (IISRSubArea)elem;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Expects exactly two areas from the registry, index 0 for the left panel and index 1 for the
    /// client panel. A null array or any other length clears both panels and returns false.
    /// </summary>
    private bool reinitializeAreas()
    {
      bool result = false;
      IISRSubArea[] areas = FFRegistry.Get<IISRSubAreaManager>().CreateAreas(this, _root);
      if (areas != null && areas.Length == 2)
      {
        pnlMainLeft.Controls.Clear();
        pnlMainClient.Controls.Clear();
        pnlMainLeft.Controls.Add((Control)areas[0]);
        pnlMainClient.Controls.Add((Control)areas[1]);

        // Controls[0] is the area just added, because each panel was cleared first.
        pnlMainLeft.Controls[0].Dock = DockStyle.Fill;
        pnlMainClient.Controls[0].Dock = DockStyle.Fill;
        result = true;
      }
      else
      {
        pnlMainClient.Controls.Clear();
        pnlMainLeft.Controls.Clear();
      }

      return result;
    }

    /// <summary>
    /// Always creates a new instance and adds it to _existingAreas. A null areaType leaves the
    /// panel empty, or untouched when autoClearPanel is false.
    /// </summary>
    private void createAndSwapArea(Type areaType, Panel targetPanel, DockStyle areaDockStyle = DockStyle.Fill, bool autoClearPanel = true)
    {
      if (autoClearPanel)
        targetPanel.Controls.Clear();
      if (areaType != null)
      {
        // The type needs a public parameterless constructor and must implement IISRSubArea and
        // derive from Control, otherwise the cast or Activator throws.
        IISRSubArea area = (IISRSubArea)Activator.CreateInstance(areaType);
        _existingAreas.Add(area);
        area.Initialize(this, _root);
        ((Control)area).Dock = areaDockStyle;
        targetPanel.Controls.Add((Control)area);
      }
    }

    /// <summary>
    /// Finds a cached area by exact type match, so a subclass of areaType is not reused. Initialize
    /// runs only for a newly created instance, so a reused area keeps its earlier state; a null
    /// areaType makes Activator.CreateInstance throw.
    /// </summary>
    private void createAndSwapOrReuseAreaIfLoaded(Type areaType, Panel targetPanel, DockStyle areaDockStyle = DockStyle.Fill)
    {
      IISRSubArea area = null;
      foreach (var a in _existingAreas)
      {
        if (a.GetType() == areaType)
        {
          area = a;
          break;
        }
      }

      // Controls.Clear only detaches the previous area without disposing it, so it stays in the
      // cache and can be reused on a later view switch.
      targetPanel.Controls.Clear();
      if (area == null)
      {
        area = (IISRSubArea)Activator.CreateInstance(areaType);
        area.Initialize(this, _root);
        _existingAreas.Add(area);
      }
      
      ((Control)area).Dock = areaDockStyle;
      targetPanel.Controls.Add((Control)area);  
    }

    //region Notifies
    private void root_selectionKindChanged(object sender, ISRSelectionKindChangedEventArgs e)
    {
      // Both area types are looked up for the new selection kind combined with the current view
      // kind.
      Type mainType = FFRegistry.Get<IISRSubAreaManager>().GetAreaType(ISRAreaControlType.MainArea, _root.SelectionKind, _root.ViewKind);
      Type leftType = FFRegistry.Get<IISRSubAreaManager>().GetAreaType(ISRAreaControlType.LeftArea, _root.SelectionKind, _root.ViewKind);

      // Every cached area is disposed first, so no instance from the previous selection kind can
      // be reused afterwards.
      foreach (var a in _existingAreas)
      {
        ((Control)a).Dispose();
      }
      _existingAreas.Clear();
      // The main area is built before the left one; each is initialized against the same root.
      this.createAndSwapArea(mainType, pnlMainClient);
      this.createAndSwapArea(leftType, pnlMainLeft);
    }

    void _root_ViewKindChanged(object sender, ISRViewKindChangedEventArgs e)
    {
      // Only the client panel is swapped; the left area stays as it is across view changes.
      Type mainType = FFRegistry.Get<IISRSubAreaManager>().GetAreaType(ISRAreaControlType.MainArea, _root.SelectionKind, _root.ViewKind);
      this.createAndSwapOrReuseAreaIfLoaded(mainType, pnlMainClient);
    }
    //end

    //Helpers

    private SqlConnection allocateDBConnection()
    {
      // Opens a connection from the DebugDBCon setting; Open throws if the server cannot be
      // reached. The caller must hand the connection back to releaseDBConnection.
      SqlConnection c = new SqlConnection(Settings.Default.DebugDBCon);
      c.Open();
      return c;
    }

    private void releaseDBConnection(SqlConnection connection)
    {
      connection.Close();
      connection.Dispose();
    }

    private void ISRMainControl_FFFormActivate(object sender, EventArgs e)
    {
      ISRProgressInfoManager.StartProgress(this);
      try
      {
        this.Cursor = Cursors.WaitCursor;
        // Runs before the selection so that OfferingEnabled is current when FFBeforeExecuteCommand
        // later checks it.
        checkInquiryWithoutAD();

        base.SetMainControlCaption(_root.SelectionCaption);
        _root.Log(FFLogMsgType.Debug, "-> ISRMainControl.FFFormActivate");
        // forceUpdate is false so no second progress session starts; checkAutoExecuteFlag true
        // lets either area veto the run.
        this.ExecuteSelection(false, true);

        IISRSubArea area = getArea(this.pnlMainClient.Controls);
        if (area is EstateClientArea)
        {
          ((EstateClientArea)area).UpdateContactTypes();
        }

      }
      finally
      {
        this.Cursor = Cursors.Default;
        ISRProgressInfoManager.StopProgress();

        // Called inside finally, after progress has stopped, so listeners are notified even when
        // activation throws.
        _root.notifyAfterSelectionChanged();
      }
    }

    /// <summary>
    /// Creates the root only when it is null, for example after CleanUpControl has cleared it or
    /// when setMainGuids runs before FFInit.
    /// </summary>
    private void initRootAndTreeStructure()
    {
      if (this._root == null)
      {
        GC.Collect();
        this._root = new ISRRootNode(this.FFApplication, SynchronizationContext.Current, _debugModeBelteRelPath);
        this._root.SelectionKindChanged += this.root_selectionKindChanged;
        this._root.ViewKindChanged += this._root_ViewKindChanged;
        
      }
    }

    /// <summary>
    /// Used by Lisentries to add selection elements to the current ISR selection.
    /// </summary>
    public SelectionApiList SelectionApiList
    {
      get { return this._selectionApiList; }
    }

    /// <summary>
    /// The three Current*Dsn properties have private setters, so within this class only
    /// setMainGuids changes them.
    /// </summary>
    public string CurrentObjektDsn
    {
      get { return this.SelectionApiList.CurrentEstateDsn; }
      private set { this.SelectionApiList.CurrentEstateDsn = value; }
    }

    public string CurrentAnfrageDsn
    {
      get { return this.SelectionApiList.CurrentInquiryDsn; }
      private set { this.SelectionApiList.CurrentInquiryDsn = value; }
    }

    public string CurrentAdressDsn
    {
      get { return this.SelectionApiList.CurrentAddressDsn; }
      private set { this.SelectionApiList.CurrentAddressDsn = value; }
    }

    /// <summary>
    /// Order matters. BeginUpdate comes first, then the old selection nodes are deleted and the
    /// dataset is reset, and the new DSNs are stored before AutoCalculateSelectionKind and
    /// PrepareSelection run. The inner finally balances BeginUpdate even if a step throws.
    /// </summary>
    public void setMainGuids(string strContactDSN, string strInquiryDSN, string strEstateDSn)
    {
      ISRProgressInfoManager.StartProgress(this);
      try
      {
        this.initRootAndTreeStructure();

        this._root.Selection.BeginUpdate();
        this.UseWaitCursor = true;
        try
        {
          this._root.Selection.DeleteChilds();
          this._root.DataSet.Reset();
          GC.Collect();
          this.CurrentAdressDsn = strContactDSN;
          this.CurrentAnfrageDsn = strInquiryDSN;
          this.CurrentObjektDsn = strEstateDSn;
          this._root.AutoCalculateSelectionKind();

          this._root.PrepareSelection();
        }
        finally
        {
          this._root.Selection.EndUpdate();
          this.UseWaitCursor = false;
        }
      }
      finally
      {
        ISRProgressInfoManager.StopProgress();
      }
    }

    /// <summary>
    /// Reports Table while no root exists; the setter dereferences _root and so needs a root.
    /// </summary>
    public int CurrentViewKind
    {
      get
      {
        if (_root == null)
          return (int)ISRViewKind.Table;
        return (int)_root.ViewKind;

      }

      set { _root.ViewKind = (ISRViewKind)value; }
    }

    /// <summary>
    /// Counts the root selection's children directly, not the rows shown by the main area.
    /// </summary>
    public int GetMaxRows
    {
      get { return _root.Selection.ChildsCount; }
    }

    /// <summary>
    /// Reads InquiryDSN, so it returns the same value as GetAnfDSN. Like the other row getters it
    /// goes through the main area and formats the value with FFGuid.
    /// </summary>
    public string GetMainDSN(int row)
    {
      return getSelectionNodeByRow(row).InquiryDSN.FFGuid();
    }

    public string GetAdDSN(int row)
    {
      return getSelectionNodeByRow(row).AddressDSN.FFGuid();
    }

    public string GetObjDSN(int row)
    {
      return getSelectionNodeByRow(row).EstateDSN.FFGuid();
    }

    public string GetAnfDSN(int row)
    {
      return getSelectionNodeByRow(row).InquiryDSN.FFGuid();
    }

    public int GetRating(int row)
    {
      return getSelectionNodeByRow(row).TotalRating;
    }

    /// <summary>
    /// Returns an empty string unless a node exists for the row and its DoOffer flag is true. Any
    /// ISRDocumentType not listed throws.
    /// </summary>
    public string GetDocumentType(int row)
    {
      string strDocumentType = string.Empty;
      ISRSelectionNode node = getSelectionNodeByRow(row);
      if (node != null && node.DoOffer == true)
      {
        switch (node.Document.DocumentType)
        {
          case ISRDocumentType.Nothing:
            strDocumentType = string.Empty;
            break;
          case ISRDocumentType.KurzExpose:
            strDocumentType = "Kurzexposé";
            break;
          case ISRDocumentType.LangExpose:
            strDocumentType = "Langexposé";
            break;
          case ISRDocumentType.Insertion1:
            strDocumentType = "Insertion";
            break;
          case ISRDocumentType.Insertion2:
            strDocumentType = "Insertion2";
            break;
          case ISRDocumentType.Insertion3:
            strDocumentType = "Insertion3";
            break;
          case ISRDocumentType.Insertion4:
            strDocumentType = "Insertion4";
            break;
          default:
            throw new InvalidOperationException("Unknown DocumentType (ISRDocumentType)");
        }
      }

      // The translation also runs when the label is empty, for example when no node is found.
      strDocumentType = this.Root.TranslateString(strDocumentType);
      return strDocumentType;
    }

    public bool BookActOnShortOffer
    {
      get { return _root.Settings.BookActivityOnShortOffer; }
    }

    /// <summary>
    /// Returns true in every case.
    /// </summary>
    public bool GetAllgemeineChecked()
    {
      return true;
    }

    public Int16 SelectionKind()
    {
      return (Int16)_root.SelectionKind;
    }

    public ISRRootNode Root
    {
      get { return _root; }
    }

    /// <summary>
    /// Maps MainArea to the client panel and LeftArea to the left panel; any other value throws.
    /// </summary>
    public IISRSubArea GetArea(ISRAreaControlType areaType)
    {
      IISRSubArea area = null;

      switch (areaType)
      {
        case ISRAreaControlType.MainArea:
          area = getArea(this.pnlMainClient.Controls);
          break;
        case ISRAreaControlType.LeftArea:
          area = getArea(this.pnlMainLeft.Controls);
          break;
        default:
          throw new Exception("unknown areaType in IISRMainControl.GetArea(ISRAreaControlType areaType)");
      }

      return area;
    }

    /// <summary>
    /// The main area updates the options first and the left area second, so where both set the same
    /// option the left value remains.
    /// </summary>
    public ISRSelektionOptions getSelectionOptions()
    {
      ISRSelektionOptions selektionOptions = new ISRSelektionOptions();
      IISRSubArea area = null;

      area = getArea(this.pnlMainClient.Controls);
      if (area != null)
        area.UpdateSelectionOptions(selektionOptions);
      area = getArea(this.pnlMainLeft.Controls);
      if (area != null)
        area.UpdateSelectionOptions(selektionOptions);

      // Overwrites whatever the areas set for Archiv with the user setting MAIN/USEARCHIVE, which
      // defaults to "0".
      selektionOptions.Archiv = _root.FFApplication.CurrentUserGetValue("MAIN", "USEARCHIVE", "0"); //Archiv-Objekte verwenden

      return selektionOptions;
    }

    /// <summary>
    /// Starts and stops its own progress only when forceUpdate is true. When checkAutoExecuteFlag
    /// is set, a present area that is not ready blocks the run, and a missing area blocks nothing.
    /// </summary>
    public void ExecuteSelection(bool forceUpdate, bool checkAutoExecuteFlag)
    {
      if (forceUpdate)
        ISRProgressInfoManager.StartProgress(this);
      try
      {
        bool doExecute = true;

        var selektionOptions = getSelectionOptions();
        if (selektionOptions != null)
        {
          if (checkAutoExecuteFlag)
          {

            IISRSubArea areaLeft = getArea(this.pnlMainLeft.Controls);
            IISRSubArea areaMain = getArea(this.pnlMainClient.Controls);
            if (areaLeft != null && areaLeft.ReadyForAutoExecute() == false)
              doExecute = false;
            // The main area is only asked when the left area has not already blocked the run.
            if (doExecute && areaMain != null && areaMain.ReadyForAutoExecute() == false)
              doExecute = false;

          }
          if (doExecute == true)
          {
            _root.ExecuteSelection(selektionOptions, forceUpdate);
          }

        }
      }
      finally
      {
        if (forceUpdate)
          ISRProgressInfoManager.StopProgress();
      }
    }

    private void ISRMainControl_FFClearForm(object sender, EventArgs e)
    {
    }

    private void ISRMainControl_FFHModus(object sender, FFHModusEventArgs e)
    { }

    private void ISRMainControl_FFModusChanges(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Under _progressLock, aborts and clears any pending progress thread, then marks the control
    /// as loaded. The lockTaken flag ensures Monitor.Exit runs only when the lock was actually
    /// acquired.
    /// </summary>
    private void ISRMainControl_Paint(object sender, PaintEventArgs e)
    {
      bool lockTaken = false;
      try
      {
        Monitor.Enter(_progressLock, ref lockTaken);
        if (_progressThread != null)
        {
          _progressThread.Abort();
          _progressThread = null;
        }
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(_progressLock);
        }
      }
      this.IsLoaded = true;
    }

    private void ISRMainControl_FFBeforeExecuteCommand(object sender, FFExtendedTextCommandEventArgs e)
    {
      // Only commands carrying the parameter "ISR" are checked; the command names are compared
      // after ToUpper, so case does not matter.
      if (e.CommandParameter == "ISR")
      {
        switch (e.TextCommand.ToUpper())
        {
          case "ISR_OFFER_SEND":
          case "HTMLOFFER":
          case "WINWORD":
            // When offering is disabled, the command is answered with "false" and an inquiry save
            // with a new contact starts. The cast throws if the left panel holds an area that is
            // not an InquiryLeftArea.
            if (_root.OfferingEnabled == false)
            {
              _root.showMessageBox("Fehlende Adresse", "Die geöffnete Suchanfrage ist nicht mit einer Adresse verknüpft. Bitte tragen Sie zunächst die entsprechende Adresse ein. Danach können Sie die gewünschten Offerten im Selektionsfenster erstellen.", new string[0]);
              e.ResultText = "false";
              InquiryLeftArea areaLeft = (InquiryLeftArea)getArea(this.pnlMainLeft.Controls);
              InquirySaveController isc = new InquirySaveController(this.Root, InquirySaveType.WithNewContact, areaLeft);
              isc.save();
            }
            break;
          default:
            break;
        }
      }
    }

    /// <summary>
    /// Disables offering only when the selection kind is InqDetail or InqTable, an inquiry is
    /// selected, and its address is missing or not stored. For example, InqTable with an inquiry
    /// and an unsaved address gives false; any other kind gives true.
    /// </summary>
    private void checkInquiryWithoutAD()
    {
      if (Root.SelectionKind == ISRSelectionKind.InqDetail || Root.SelectionKind == ISRSelectionKind.InqTable)
      {
        if (Root.SelectionInquiry != null)
        {
          if (Root.SelectionAddress == null || !Root.SelectionAddress.IsStored)
            _root.OfferingEnabled = false;
          else
            _root.OfferingEnabled = true;
        }
        else
          _root.OfferingEnabled = true;
      }
      else
        _root.OfferingEnabled = true;
    }

    private void ISRMainControl_Enter(object sender, EventArgs e)
    {
    }

    #region FFTextCommand
    /// <summary>
    /// Starts from the current view kind, so only the four view commands change it. Command names
    /// are matched exactly and are case-sensitive.
    /// </summary>
    void ISRMainControl_FFTextCommand(object sender, FFTextCommandEventArgs e)
    {
      ISRViewKind viewKind = _root.ViewKind;
      InquirySaveType inquirySave = InquirySaveType.None;
      ManualSelectionController manualSel = null;

      switch (e.TextCommand)
      {
        case "ISR_VIEW_TABLE":
          viewKind = ISRViewKind.Table;
          break;
        case "ISR_VIEW_DETAILS":
          viewKind = ISRViewKind.Details;
          break;
        case "ISR_VIEW_MOSAIC":
          viewKind = ISRViewKind.Mosaic;
          break;
        case "ISR_VIEW_MAP":
          viewKind = ISRViewKind.Map;
          break;


        case "ISR_INQUIRY_SAVE_AUTO":
          inquirySave = InquirySaveType.Auto;
          break;
        case "ISR_INQUIRY_SAVE_OVERRIDE":
          inquirySave = InquirySaveType.OverrideCurrent;
          break;
        case "ISR_INQUIRY_SAVE_NEW_INQUIRY":
          inquirySave = InquirySaveType.AsNew;
          break;
        case "ISR_INQUIRY_SAVE_NEW_ADRESS":
          inquirySave = InquirySaveType.WithNewContact;
          break;

        case "ISR_ADD_CONTACT":
        // The contact and estate search commands run the same AddFromBySearch call on a fresh
        // controller.
        case "ISR_ADD_CONTACT_BY_SEARCH":
          manualSel = new ManualSelectionController(this, this.Root);
          manualSel.AddFromBySearch();
          break;
        case "ISR_ADD_ESTATE":
        case "ISR_ADD_ESTATE_BY_SEARCH":
          manualSel = new ManualSelectionController(this, this.Root);
          manualSel.AddFromBySearch();
          break;

        case "ISR_ADD_CONTACT_BY_LIST":
          manualSel = new ManualSelectionController(this, this.Root);
          manualSel.AddFromList();
          break;
          
        case "ISR_ADD_ESTATE_BY_LIST":
          manualSel = new ManualSelectionController(this, this.Root);
          manualSel.AddFromList();
          break;

        // The literal includes ";True", and it runs a forced selection that the areas may still
        // veto.
        case "ExecuteSelection;True":
          ExecuteSelection(true, true);
          break;
        case "Del_Lis_Main_Entry":
          this.delLisMainEntry(e.CommandParameter);
          break;
        case "ISR_OPTIONS":
          OpenISROptionsForm();
          break;

      }
      // Assigned only when the value differs, so commands that are not view commands leave
      // ViewKind untouched.
      if (viewKind != _root.ViewKind)
      {
        _root.ViewKind = viewKind;
      }
      // Saving runs after the switch with the left area cast to InquiryLeftArea; that cast throws
      // if the left area is of another type.
      if (inquirySave != InquirySaveType.None)
      {
        InquiryLeftArea areaLeft = (InquiryLeftArea)getArea(this.pnlMainLeft.Controls);
        InquirySaveController isc = new InquirySaveController(this.Root, inquirySave, areaLeft);
        isc.save();
      }

    }

    /// <summary>
    /// Only one command is known; any other command receives an empty ResultText.
    /// </summary>
    private void ISRMainControl_FFExtendetTextCommand(object sender, FFExtendedTextCommandEventArgs e)
    {
      string strResultText = "";
      switch (e.TextCommand)
      {
        case "Get_Lis_Main_Entries_AD_OBJ":
          strResultText = this.getLisMainEntries_AD_OBJ();
          break;
      }
      e.ResultText = strResultText;
    }

    /// <summary>
    /// Emits "NodeID,AddressDSN,EstateDSN|" for each node with a trailing separator, for example
    /// "n1,a1,e1|n2,a2,e2|" for two nodes. An empty selection gives "".
    /// </summary>
    private string getLisMainEntries_AD_OBJ()
    {
      string strResult = "";
      foreach (ISRSelectionNode node in _root.Selection.Childs())
      {
        strResult += node.NodeID + "," + node.AddressDSN + "," + node.EstateDSN + "|";
      }
      return strResult;
    }

    /// <summary>
    /// An empty or null id is ignored and an unknown GUID deletes nothing. Text that is not a GUID
    /// makes the Guid constructor throw FormatException.
    /// </summary>
    private void delLisMainEntry(string NodeID)
    {
      if (!string.IsNullOrEmpty(NodeID))
      {
        INode node = FFNode.GetNode(new Guid(NodeID.ToString()));
        if (node != null)
          node.Delete();
      }
    }
    #endregion

    private void ISRMainControl_Load(object sender, EventArgs e)
    {
      this.IsLoaded = true;
    }

    void ISRMainControl_LocationChanged(object sender, EventArgs e)
    {
      this.IsLoaded = true;
    } 

    #region Tools

    /// <summary>
    /// Does nothing without a root. OK reruns the selection with forceUpdate, and the using block
    /// disposes the form either way.
    /// </summary>
    private void OpenISROptionsForm()
    {
      if (Root != null)
      {
        using (ISROptionsForm isrOptions = new ISROptionsForm(Root))
        {
          if (isrOptions.ShowDialog() == System.Windows.Forms.DialogResult.OK)
          {
            ExecuteSelection(true, true);
          }
        }
      }
    }
    #endregion
    /// <summary>
    /// Disposes the cached areas front to back, then deletes the root's children and drops the root
    /// before the base cleanup. Afterwards, members that dereference _root throw until
    /// initRootAndTreeStructure builds a new root.
    /// </summary>
    public override void CleanUpControl()
    {
      while(_existingAreas.Count > 0)
      {
        ((Control)_existingAreas[0]).Dispose();
        _existingAreas.RemoveAt(0);
      }
      GC.Collect();
      _root.DeleteChilds();
      _root = null;
      base.CleanUpControl();
      GC.Collect();
    }

    /// <summary>
    /// Returns null when the client panel holds no area; an area not derived from
    /// ClientAreaBaseControl makes the cast throw.
    /// </summary>
    private ISRSelectionNode getSelectionNodeByRow(int row)
    {
      ClientAreaBaseControl mainArea = (ClientAreaBaseControl)getArea(this.pnlMainClient.Controls);
      if (mainArea != null)
        return mainArea.getSelectionNodeByRow(row);
      return null;
    }


    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }


    #region Component Designer generierter Code

    /// <summary> 
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.backstageViewButtonItem1 = new DevExpress.XtraBars.Ribbon.BackstageViewButtonItem();
      this.backstageViewTabItem1 = new DevExpress.XtraBars.Ribbon.BackstageViewTabItem();
      this.backstageViewItemSeparator1 = new DevExpress.XtraBars.Ribbon.BackstageViewItemSeparator();
      this.backstageViewTabItem2 = new DevExpress.XtraBars.Ribbon.BackstageViewTabItem();
      this.backstageViewButtonItem2 = new DevExpress.XtraBars.Ribbon.BackstageViewButtonItem();
      this.backstageViewTabItem3 = new DevExpress.XtraBars.Ribbon.BackstageViewTabItem();
      this.backstageViewButtonItem3 = new DevExpress.XtraBars.Ribbon.BackstageViewButtonItem();
      this.backstageViewButtonItem4 = new DevExpress.XtraBars.Ribbon.BackstageViewButtonItem();
      this.backstageViewItemSeparator2 = new DevExpress.XtraBars.Ribbon.BackstageViewItemSeparator();
      this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
      this.pnlMainClient = new System.Windows.Forms.Panel();
      this.pnlMainLeft = new System.Windows.Forms.Panel();
      ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
      this.panelControl1.SuspendLayout();
      this.SuspendLayout();
      // 
      // backstageViewButtonItem1
      // 
      this.backstageViewButtonItem1.Caption = "backstageViewButtonItem1";
      this.backstageViewButtonItem1.Name = "backstageViewButtonItem1";
      // 
      // backstageViewTabItem1
      // 
      this.backstageViewTabItem1.Caption = "backstageViewTabItem1";
      this.backstageViewTabItem1.Name = "backstageViewTabItem1";
      this.backstageViewTabItem1.Selected = false;
      // 
      // backstageViewItemSeparator1
      // 
      this.backstageViewItemSeparator1.Name = "backstageViewItemSeparator1";
      // 
      // backstageViewTabItem2
      // 
      this.backstageViewTabItem2.Caption = "backstageViewTabItem2";
      this.backstageViewTabItem2.Name = "backstageViewTabItem2";
      this.backstageViewTabItem2.Selected = false;
      // 
      // backstageViewButtonItem2
      // 
      this.backstageViewButtonItem2.Caption = "backstageViewButtonItem2";
      this.backstageViewButtonItem2.Name = "backstageViewButtonItem2";
      // 
      // backstageViewTabItem3
      // 
      this.backstageViewTabItem3.Caption = "backstageViewTabItem3";
      this.backstageViewTabItem3.Name = "backstageViewTabItem3";
      this.backstageViewTabItem3.Selected = false;
      // 
      // backstageViewButtonItem3
      // 
      this.backstageViewButtonItem3.Caption = "backstageViewButtonItem3";
      this.backstageViewButtonItem3.Name = "backstageViewButtonItem3";
      // 
      // backstageViewButtonItem4
      // 
      this.backstageViewButtonItem4.Caption = "backstageViewButtonItem4";
      this.backstageViewButtonItem4.Name = "backstageViewButtonItem4";
      // 
      // backstageViewItemSeparator2
      // 
      this.backstageViewItemSeparator2.Name = "backstageViewItemSeparator2";
      // 
      // panelControl1
      // 
      this.panelControl1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
      this.panelControl1.Appearance.Options.UseBackColor = true;
      this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.panelControl1.Controls.Add(this.pnlMainClient);
      this.panelControl1.Controls.Add(this.pnlMainLeft);
      this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelControl1.Location = new System.Drawing.Point(0, 0);
      this.panelControl1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
      this.panelControl1.LookAndFeel.UseDefaultLookAndFeel = false;
      this.panelControl1.Name = "panelControl1";
      this.panelControl1.Padding = new System.Windows.Forms.Padding(1);
      this.panelControl1.Size = new System.Drawing.Size(1043, 614);
      this.panelControl1.TabIndex = 2;
      // 
      // pnlMainClient
      // 
      this.pnlMainClient.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(210)))), ((int)(((byte)(215)))));
      this.pnlMainClient.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlMainClient.Location = new System.Drawing.Point(215, 1);
      this.pnlMainClient.Name = "pnlMainClient";
      this.pnlMainClient.Size = new System.Drawing.Size(827, 612);
      this.pnlMainClient.TabIndex = 2;
      // 
      // pnlMainLeft
      // 
      this.pnlMainLeft.BackColor = System.Drawing.SystemColors.Control;
      this.pnlMainLeft.Dock = System.Windows.Forms.DockStyle.Left;
      this.pnlMainLeft.Location = new System.Drawing.Point(1, 1);
      this.pnlMainLeft.Name = "pnlMainLeft";
      this.pnlMainLeft.Size = new System.Drawing.Size(214, 612);
      this.pnlMainLeft.TabIndex = 1;
      // 
      // ISRMainControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.panelControl1);
      this.BelteRelName = "F_ISR";
      this.BelteRelTag = "|HELPF_ISR";
      this.Name = "ISRMainControl";
      this.Size = new System.Drawing.Size(1043, 614);
      this.Tag = "|HELPF_ISR";
      this.FFHModus += new System.EventHandler<BelteRel.UserOcxBridge.EvArgs.FFHModusEventArgs>(this.ISRMainControl_FFHModus);
      this.FFClearForm += new System.EventHandler<System.EventArgs>(this.ISRMainControl_FFClearForm);
      this.FFFormActivate += new System.EventHandler<System.EventArgs>(this.ISRMainControl_FFFormActivate);
      this.FFInit += new System.EventHandler<System.EventArgs>(this.ISRMainControl_FFInit);
      this.FFModusChanges += new System.EventHandler<System.EventArgs>(this.ISRMainControl_FFModusChanges);
      this.FFTextCommand += new System.EventHandler<BelteRel.UserOcxBridge.EvArgs.FFTextCommandEventArgs>(this.ISRMainControl_FFTextCommand);
      this.FFBeforeExecuteCommand += new System.EventHandler<BelteRel.UserOcxBridge.EvArgs.FFExtendedTextCommandEventArgs>(this.ISRMainControl_FFBeforeExecuteCommand);
      this.FFExtendetTextCommand += new System.EventHandler<BelteRel.UserOcxBridge.EvArgs.FFExtendedTextCommandEventArgs>(this.ISRMainControl_FFExtendetTextCommand);
      this.Load += new System.EventHandler(this.ISRMainControl_Load);
      this.LocationChanged += new System.EventHandler(this.ISRMainControl_LocationChanged);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.ISRMainControl_Paint);
      this.Enter += new System.EventHandler(this.ISRMainControl_Enter);
      ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
      this.panelControl1.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    private System.ComponentModel.IContainer components;
    private DevExpress.XtraBars.Ribbon.BackstageViewButtonItem backstageViewButtonItem1;
    private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem1;
    private DevExpress.XtraBars.Ribbon.BackstageViewItemSeparator backstageViewItemSeparator1;
    private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem2;
    private DevExpress.XtraBars.Ribbon.BackstageViewButtonItem backstageViewButtonItem2;
    private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem3;
    private DevExpress.XtraBars.Ribbon.BackstageViewButtonItem backstageViewButtonItem3;
    private DevExpress.XtraBars.Ribbon.BackstageViewButtonItem backstageViewButtonItem4;
    private DevExpress.XtraBars.Ribbon.BackstageViewItemSeparator backstageViewItemSeparator2;
    private DevExpress.XtraEditors.PanelControl panelControl1;
    /// <summary>
    /// pnlMainClient fills the remaining space and receives the main area; pnlMainLeft is docked
    /// left and receives the left area.
    /// </summary>
    private System.Windows.Forms.Panel pnlMainClient;
    private System.Windows.Forms.Panel pnlMainLeft;

  }
}
