/*
 * Field value kinds numbered 0 to 7 and then 10; values 8 and 9 have no member.
 */
using System;

namespace BelteRel.DataObjects.Enum
{
	/// <summary>
	/// Selected FieldTypeType
	/// </summary>
	public enum FieldTypeType
	{
		Option = 0,
		Currency = 1,
		Number = 2,
		Text = 3,
		YesNo = 4,
		Date = 5,
		CountryZipCode = 6,
		Address = 7,
		Project = 10,
	}
}
