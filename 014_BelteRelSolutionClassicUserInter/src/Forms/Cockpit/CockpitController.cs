/*
 * Runs a full-screen style cockpit that cycles through the pages of a layout on a CockpitMain
 * form. Run stores the form and layout, Init wires the timers and key handler, initialises and
 * loads every page, shows the first page, and then ShowCockpit blocks in the message loop. After
 * that, the page timer calls SwitchPage and the data timer calls LoadData. PageShown and PageLast
 * hold list indexes, with -1 meaning no page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace BelteRel.Solution.Classic.UserInterface.Forms.Cockpit
{
  public class CockpitController
  {
    #region private Variablen

    private CockpitMain _form = null;
    private CockpitLayout _layout = null;
    private DateTime _lastUpdate;
    private int _pageShown = -1;
    private int _pageLast = -1;

    #endregion private Variablen

    public CockpitController()
    {
      // Starting at -1 makes the first SwitchPage move to page 0 and skip both the screenshot and
      // the removal of a previous page.
      PageLast = -1;
      PageShown = -1;
    }

    #region Properties

    public CockpitMain Form
    {
      get { return _form; }
      set { _form = value; }
    }

    public CockpitLayout Layout
    {
      get { return _layout; }
      set { _layout = value; }
    }

    public int PageShown
    {
      get { return _pageShown; }
      set { _pageShown = value; }
    }

    public int PageLast
    {
      get { return _pageLast; }
      set { _pageLast = value; }
    }

    public DateTime LastUpdate
    {
      get { return _lastUpdate; }
      set { _lastUpdate = value; }
    }

    #endregion Properties

    public void Run(CockpitMain cockpit, CockpitLayout layout)
    {
      Form = cockpit;
      Layout = layout;
      // Init must run before ShowCockpit, because Application.Run does not return until the form
      // is closed.
      Init();
      ShowCockpit();
    }

    #region private Funktionen

    internal void Init()
    {
      // Timer weisen Eventhandler zu
      Form.dataLoadTimer.Tick += new System.EventHandler(dataLoadTimer_Tick);
      Form.pageTimer.Tick += new System.EventHandler(pageTimer_Tick);
      Form.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Form_KeyPress);

      // Initialisieren der einzelnen Seiten
      InitUserControls();

      // Layout einlesen und vorbereiten
      Layout.SetLayoutToForm(Form);

      // Daten laden
      LoadData();

      // The data is already loaded at this point, so the first page appears with a valid
      // last-update time.
      SwitchPage();

      // Timer starten
      if (Layout.DataLoadTime == 0)
      {
        Form.dataLoadTimer.Enabled = false;
      }
      else
      {
        Form.dataLoadTimer.Interval = Layout.DataLoadTime * 1000;
        Form.dataLoadTimer.Enabled = true;
        Form.dataLoadTimer.Start();
      }

      if (Layout.ShowTimePage == 0)
      {
        Form.pageTimer.Enabled = false;
      }
      else
      {
        Form.pageTimer.Interval = Layout.ShowTimePage * 1000;
        Form.pageTimer.Enabled = true;
        Form.pageTimer.Start();
      }
    }

    internal void ShowCockpit()
    {
      Application.EnableVisualStyles();
      Application.Run(Form);
    }

    internal void SwitchPage()
    {
      // The screen area under the form is captured before the page changes, so the picture shows
      // the outgoing page and is saved under that page's PagePicName as a PNG. A failed save does
      // not stop the switch.
      if ((Layout.PicturePath != string.Empty) && (Layout.SavePic))
      {
        Bitmap picture = new Bitmap(Form.Width, Form.Height);
        Graphics graph = Graphics.FromImage(picture);
        graph.CopyFromScreen(Form.Left, Form.Top, 0, 0, new Size(Form.Width, Form.Height),
          CopyPixelOperation.SourceCopy);
        graph.Dispose();
        if (PageShown > -1)
        {
          try
          {
            picture.Save(Layout.PicturePath + @"\" + Layout.PageList[PageShown].PagePicName, ImageFormat.Png);
          }
          catch
          {
          }
        }
        picture.Dispose();
      }

      // The index wraps around. With three pages, 2 becomes 3, which equals Count, so it is reset
      // to 0.
      PageLast = PageShown;
      PageShown = PageShown + 1;
      if (PageShown == Layout.PageList.Count)
      {
        PageShown = 0;
      }

      if (PageLast >= 0)
      {
        Form.tableMain.Controls.Remove(Layout.PageList[PageLast]);
      }
      if (Layout.PageList.Count > 0)
      {
        // The page goes into column 0, row 1 of tableMain and is then looked up by its Name to
        // fill the cell and be made visible.
        Form.tableMain.Controls.Add(Layout.PageList[PageShown], 0, 1);
        Form.tableMain.Controls[Layout.PageList[PageShown].Name].Dock = DockStyle.Fill;
        Form.tableMain.Controls[Layout.PageList[PageShown].Name].Visible = true;

        Form.lLastUpdate.Text = LastUpdate.ToShortDateString() + @" " + LastUpdate.ToShortTimeString();
        Form.Focus();
      }
    }

    internal void InitUserControls()
    {
      foreach (CockpitPage page in Layout.PageList)
      {
        page.Init();
      }
    }

    internal void LoadData()
    {
      // LastUpdate is set only after every page has loaded, so the label shows when the last
      // complete load finished.
      Splash.SplashShow(@"Bitte Warten", "Daten werden geladen" + "\r\n" + "Dies kann einige Zeit in Anspruch nehmen");
      foreach (CockpitPage page in Layout.PageList)
      {
        page.LoadData();
      }
      LastUpdate = System.DateTime.Now;
      Splash.SplashFree();
    }

    internal void keyAction(string key)
    {
      // Keys are compared in upper case, so 'p' and 'P' both work.
      if (key.ToUpper() == @"P")
      {
        if (Form.pageTimer.Enabled)
        {
          Form.pageTimer.Stop();
        }
        else
        {
          Form.pageTimer.Start();
        }
      }
      else if (key.ToUpper() == @"C")
      {
        // The timer is stopped so that a tick cannot switch again right after the manual switch.
        // It is restarted only if it was running before, which gives the new page a full interval.
        bool pageTimerRunning = Form.pageTimer.Enabled;
        Form.pageTimer.Stop();
        SwitchPage();
        if (pageTimerRunning)
        {
          Form.pageTimer.Start();
        }
      }
      else if ((key.ToUpper() == @"X") || (key.ToUpper() == @"Q"))
      {
        // Closing the form ends the Application.Run loop started in ShowCockpit.
        Form.Visible = false;
        Form.Close();
      }
      else if (key.ToUpper() == @"D")
      {
        LoadData();
      }
      else if (key.ToUpper() == @"B")
      {
        // Toggles between a borderless window and a sizable one.
        if (Form.FormBorderStyle == FormBorderStyle.None)
        {
          Form.FormBorderStyle = FormBorderStyle.Sizable;
        }
        else
        {
          Form.FormBorderStyle = FormBorderStyle.None;
        }
      }
    }

    #endregion private Funktionen

    #region Events

    private void pageTimer_Tick(object sender, EventArgs e)
    {
      SwitchPage();
    }

    private void dataLoadTimer_Tick(object sender, EventArgs e)
    {
      LoadData();
    }

    private void Form_KeyPress(object sender, KeyPressEventArgs e)
    {
      keyAction(e.KeyChar.ToString());
    }

    #endregion Events
  }
}
