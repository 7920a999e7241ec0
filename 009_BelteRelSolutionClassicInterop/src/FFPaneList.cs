namespace BelteRel.Solution.Classic.Interop
{
	/// <summary>
	/// Wraps the pane's result list, the grid LIS_MAIN. Rows and columns count from 1; Col and Row
	/// select the cell that Text reads, and Action 5 deletes the selected row.
	/// </summary>
	public class FFPaneList
	{
		private object m_oFFPane;

		public FFPaneList(object oFFPane)
		{
			m_oFFPane = oFFPane;
		}

		private dynamic Get_oList()
		{
			return ((dynamic)m_oFFPane).Controls("LIS_MAIN");
		}

		public int MaxRows
		{
			get { return (int)Get_oList().MaxRows; }
			set { Get_oList().MaxRows = value; }
		}

		public int Row
		{
			set { Get_oList().Row = value; }
		}

		public int Col
		{
			set { Get_oList().Col = value; }
		}

		public string Text
		{
			get { return (string)Get_oList().Text; }
		}

		public int Action
		{
			set { Get_oList().Action = value; }
		}
	}
}
