using System;

namespace BelteRel.DataObjects.Enum
{
	/// <summary>
	/// Phone type used in address classes
	/// </summary>
	public enum PhoneType
	{
		/// <summary>
		/// Implicit values from 0 to 7, so inserting a member here shifts every later number.
		/// </summary>
		Office,
		Secretariat,
		Mobile,
		Private,
		Office2,
		Private2,
		Car,
		Pager
	}
}
