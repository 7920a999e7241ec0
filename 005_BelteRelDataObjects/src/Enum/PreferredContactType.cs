using System;

namespace BelteRel.DataObjects.Enum
{
	/// <summary>
	/// Selected PreferredContactType
	/// </summary>
	public enum PreferredContactType
	{
		/// <summary>
		/// No member has the value 0, so an unset field matches no contact type.
		/// </summary>
		Telephone = 1,
		EMail = 2,
		Letter = 3,
		Fax = 4
	}
}
