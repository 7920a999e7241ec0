/*
 * Plain data holder for two strings and a date, set either together through the three-argument
 * constructor or one by one through the properties.
 */
using System;

namespace BelteRel.Solution.Classic.UserInterface.Controls
{
  public class ArchivObject
  {
    #region private variables
    private string _dsn;
    private string _aktDsn;
    private DateTime _date;
    #endregion private variables

    #region constructor/destructor

    /// <summary>
    /// Leaves both strings null and the date at DateTime.MinValue until the properties are set.
    /// </summary>
    public ArchivObject()
    {
    }

    public ArchivObject(string dsn, string aktDsn, DateTime date)
    {
      _dsn = dsn;
      _aktDsn = aktDsn;
      _date = date;
    }

    #endregion constructor/destructor

    #region Properties

    public string Dsn
    {
      get
      {
        return _dsn;
      }
      set
      {
        _dsn = value;
      }
    }

    public string AktDsn
    {
      get
      {
        return _aktDsn;
      }
      set
      {
        _aktDsn = value;
      }
    }

    public DateTime Date
    {
      get
      {
        return _date;
      }
      set
      {
        _date = value;
      }
    }

    #endregion Properties
  }
}
