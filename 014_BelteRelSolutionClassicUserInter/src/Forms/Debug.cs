/*
 * Sends debug text from Print to each output switched on by the static flags: the debug print
 * channel, a DebugForm window or a log file. The window and the log writer are single static
 * instances, each created on first use. With the defaults, only the debug print channel is on.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace BelteRel.Solution.Classic.UserInterface.Forms
{
  public class Debug
  {
    //Normal
    static private bool _bDebugInDebugPrint = true;
    static private bool _bDebugInForm = false;
    static private bool _bDebugInLog = false;
    static private string _sDebugInLogName = "";
    static private StreamWriter _swLog = null;

    //Erweitert
    static private DebugForm m_oDebuging;

    #region <properties>
    static public bool DebugInDebugPrint
    {
      get { return _bDebugInDebugPrint; }
      set { _bDebugInDebugPrint = value; }
    }

    static public bool DebugInForm
    {
      get { return _bDebugInForm; }
      set { _bDebugInForm = value; }
    }

    static public bool DebugInLog
    {
      get { return _bDebugInLog; }
      set { _bDebugInLog = value; }
    }

    static public string DebugInLogName
    {
      get { return _sDebugInLogName; }
      set { _sDebugInLogName = value; }
    }
    #endregion

    /// <summary>
    /// Gibt Debugprint aus
    /// </summary>
    /// <param name="sDebugText">Text</param>
    static public void Print(string sDebugText)
    {
      if (_bDebugInDebugPrint)
      {
        doDebugInDebugPrint(sDebugText);
      }
      if (_bDebugInForm)
      {
        doDebugInForm(sDebugText);
      }
      if (_bDebugInLog)
      {
        doDebugInLog(sDebugText);
      }
    }

    /// <summary>
    /// Drops the window reference so that the next form output creates a new window.
    /// </summary>
    static public void Hide()
    {
      if (m_oDebuging != null)
      {
        m_oDebuging.Hide();
        m_oDebuging.Close();
        m_oDebuging = null;
      }
    }

    static private void doDebugInDebugPrint(string sDebugText)
    {
    }
    
    static private void doDebugInForm(string sDebugText)
    {
      // If the user has closed the window, the old instance is cleared so that a fresh one is
      // opened below.
      if (m_oDebuging != null && m_oDebuging.IsClosed)
      {
        Hide();
      }

      if (m_oDebuging == null)
      {
        m_oDebuging = new DebugForm();
        m_oDebuging.Show();
      }
      // Each entry gets a timestamp and is placed above the older text, so the newest line is
      // always at the top.
      m_oDebuging.txtText.Text = System.DateTime.Now.ToString()
          + " " + sDebugText + "\r\n" + m_oDebuging.txtText.Text;
      m_oDebuging.Refresh();
    }

    static private void doDebugInLog(string sDebugText)
    {
      // With no name set, the log goes next to the executable, named after the product with a .log
      // extension.
      if (_sDebugInLogName == null | _sDebugInLogName == "")
      {
        _sDebugInLogName = Application.StartupPath.ToString() + "\\" + Application.ProductName + ".log";
      }
      // The writer opens once in append mode as UTF-16, and AutoFlush writes every line
      // immediately. Changing DebugInLogName later does not move an open writer to the new file.
      if (_swLog == null)
      {
        _swLog = new StreamWriter(_sDebugInLogName, true, Encoding.Unicode);
        _swLog.AutoFlush = true;
      }
      _swLog.WriteLine(sDebugText);
    }
  }
}
