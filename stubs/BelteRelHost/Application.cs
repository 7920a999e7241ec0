// Stand-in for the host application's object BelteRel.Application and the objects it hands out
// (Util, DbIni, Blob, LanguagePack): the members the callers reach, over the state in Host.
using System;
using System.IO;
using System.Runtime.InteropServices;
using ADODB;
using BelteRel.Solution.Classic.Interop;

namespace BelteRelHost
{
    [ProgId("BelteRel.Application")]
    public partial class Application
    {
        public bool IsLoggedIn => Host.User != "";
        public Util Util => new Util();
        public DbIni DbIni => new DbIni();
        public Blob Blob => new Blob();
        public LanguagePack LanguagePack => new LanguagePack();

        /// <summary>The root folder, without a closing backslash: callers append "\sub".</summary>
        public string Folder() => Host.Root;

        public Recordset CurrentUserRS() => Host.CurrentUserRS();
        public Recordset GetRecordset(string sql) => Host.GetRecordset(sql);
        public void UpdateRecordset(Recordset recordset) => Host.UpdateRecordset(recordset);

        public string ActivePaneName() => Host.ActivePane;
        public Pane Panes(string name) => Host.Pane(name);
    }

    public partial class Util
    {
        public string IniGet(string section, string key, string defaultValue, string file) => Host.IniGet(section, key, defaultValue, file);
        public void IniWrite(string section, string key, string value, string file) => Host.IniWrite(section, key, value, file);
        public string Decrypt(string value, object key) => CodingStringBelteRel.DeCryptString(value, Convert.ToInt64(key));
        public string GetTempPath() => Path.GetTempPath();
    }

    /// <summary>The host's language pack; its language: Classic.cs.</summary>
    public partial class LanguagePack
    {
        public string TranslateStringUnicode(string text) => Translate(text);
    }

    /// <summary>The database-held ini; the jobs so far only fetch it.</summary>
    public partial class DbIni { }

    /// <summary>The document store; the jobs so far only fetch it.</summary>
    public partial class Blob { }
}
