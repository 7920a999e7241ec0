/*
 * Wraps a late-bound spreadsheet control object and exposes its grid size, selection, active cell,
 * cell coordinates and text as typed properties, each passing straight through to that object at
 * run time.
 */
namespace BelteRel.UserOcxBridge.Adapters
{
    public class FFFpSpreadAdapter
    {
        /// <summary>
        /// Members are resolved only when accessed, so a missing or renamed member fails at that
        /// access, not at compile time.
        /// </summary>
        private readonly dynamic _oleFpSpread;

        /// <summary>
        /// Unlike the other properties, any failure here is swallowed and reported as zero rows.
        /// </summary>
        public int MaxRows { get { try { return _oleFpSpread.MaxRows; } catch { return 0; } } }
        public int MaxCols { get { return _oleFpSpread.MaxCols; } }
        public int SelectionCount { get { return _oleFpSpread.SelectionCount; } }
        public int ActiveRow { get { return _oleFpSpread.ActiveRow; } }
        public int ActiveCol { get { return _oleFpSpread.ActiveCol; } }
        public bool IsBlockSelected { get { return _oleFpSpread.IsBlockSelected; } }
        public int Col { get { return _oleFpSpread.Col; } set { _oleFpSpread.Col = value; } }
        public int Col2 { get { return _oleFpSpread.Col2; } set { _oleFpSpread.Col2 = value; } }
        public int Row { get { return _oleFpSpread.Row; } set { _oleFpSpread.Row = value; } }
        public int Row2 { get { return _oleFpSpread.Row2; } set { _oleFpSpread.Row2 = value; } }
        public string Text { get { return _oleFpSpread.Text; } set { _oleFpSpread.Text = value; } }

        /// <summary>
        /// The object is stored unchecked; a null only fails on the first property access.
        /// </summary>
        public FFFpSpreadAdapter(object spread) { _oleFpSpread = spread; }
    }
}
