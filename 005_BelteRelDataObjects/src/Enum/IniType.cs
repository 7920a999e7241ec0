using System;

namespace BelteRel.DataObjects.Enum
{
	/// <summary>
	/// Selected Ini Settings type
	/// </summary>
	public enum IniType
	{
		/// <summary>
		/// Implicit values, so Global is 0 and User is 1.
		/// </summary>
		Global,
		User
	}
}
