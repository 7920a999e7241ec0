// Stand-in for a pane of the host application (F_OBJ, F_AD, F_ANF, F_AKT, F_ISR ...): it prints
// what it is asked to find and show, and holds its result list LIS_MAIN with the rows of the settings.
using System;
using System.Collections.Generic;
using System.Linq;
using ADODB;

namespace BelteRelHost
{
    public partial class Pane
    {
        private readonly string name;
        private PaneList list;
        private string where;
        private object findDsn = DBNull.Value;

        internal Pane(string name)
        {
            this.name = name;
        }

        /// <summary>The DSN of the pane's current record; null before one is found.</summary>
        public string DSN { get; private set; }
        public PaneControl Control { get; } = new PaneControl();

        public PaneList Controls(string controlName)
        {
            if (!Host.Same(controlName, "LIS_MAIN")) throw new ArgumentException("Pane " + name + " has no control " + controlName);
            // The rows of the settings are read when the list is first asked for.
            return list ?? (list = new PaneList(name));
        }

        public void Find(string where)
        {
            Console.WriteLine(name + " Find: " + where);
            this.where = where;
            findDsn = DBNull.Value;
        }

        public void FindDsn(string dsn)
        {
            Console.WriteLine(name + " FindDsn: " + dsn);
            where = "DSN = @p0";
            findDsn = dsn;
        }

        /// <summary>Brings the pane to the front with the records found last in its table (F_OBJ: OBJ ...).</summary>
        public void Show()
        {
            Host.ActivePane = name;
            var dsns = new List<string>();
            if (where != null)
            {
                Recordset records = Host.GetRecordset("SELECT DSN FROM " + name.Substring(name.IndexOf('_') + 1) + " WHERE " + where, findDsn);
                for (; !records.EOF; records.MoveNext()) dsns.Add((string)records.Fields["DSN"].Value);
                DSN = dsns.FirstOrDefault();
            }
            Console.WriteLine(name + " Show: " + string.Join(", ", dsns));
        }
    }

    /// <summary>The control a pane hosts: a .NET control (NetControl) or none.</summary>
    public partial class PaneControl
    {
        public bool IsNetControl => NetControl != null;
        /// <summary>The control's window, which tells the same.</summary>
        public PaneControl fen => this;
    }

    /// <summary>
    /// A pane's result grid: rows and columns count from 1; Row and Col select the cell that Text
    /// reads; Action 5 deletes the selected row, moving the rows below up, and leaves MaxRows as it is.
    /// </summary>
    public partial class PaneList
    {
        private readonly List<string[]> rows = new List<string[]>();

        internal PaneList(string pane)
        {
            for (int i = 1; Host.IniGet(pane, "Row" + i, null, Host.SettingsFile) is string row; i++) rows.Add(row.Split(';'));
        }

        public int Row { get; set; }
        public int Col { get; set; }

        public int MaxRows
        {
            get { return rows.Count; }
            set
            {
                while (rows.Count > value) rows.RemoveAt(rows.Count - 1);
                while (rows.Count < value) rows.Add(new string[0]);
            }
        }

        public string Text => Row >= 1 && Row <= rows.Count && Col >= 1 && Col <= rows[Row - 1].Length ? rows[Row - 1][Col - 1] : "";

        public int Action
        {
            set
            {
                if (value != 5 || Row < 1 || Row > rows.Count) return;
                rows.RemoveAt(Row - 1);
                rows.Add(new string[0]);
            }
        }
    }
}
