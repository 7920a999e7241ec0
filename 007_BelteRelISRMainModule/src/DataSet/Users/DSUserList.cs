using BelteRel.ISR.MainModule.DataSet.Generic;
using BelteRel.DataObjects.CRM;
namespace BelteRel.ISR.MainModule.DataSet.Users
{
	/// <summary>
	/// DataListNode für alle Benutzer.
	/// </summary>
	public class DSUserList : DSDataList<DSUser>
	{
		/// <summary>
		/// The whole user table is refreshed at once, not node by node.
		/// </summary>
		protected internal override bool FullTableRefresh()
		{
			return true;
		}
	}
}
