using System;
using System.Xml.Serialization;

namespace BelteRel.DataObjects
{
	/// <summary>
	/// Business objects with primary key.
	/// </summary>
	public interface IPrimaryKey
	{
		/// <summary>
		/// Guid primary key shared by all business objects.
		/// </summary>
		Guid DSN { get; set; }
	}
}
