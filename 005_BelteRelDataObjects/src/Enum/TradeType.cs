using System;

namespace BelteRel.DataObjects.Enum
{
	/// <summary>
	/// Selected TradeType
	/// </summary>
	public enum TradeType
	{
		/// <summary>
		/// PurchaseRent is a separate value, not a combination of the flags Purchase and Rent.
		/// </summary>
		Purchase = 0,
		Rent	 = 1,
		PurchaseRent = 2
	}
}
