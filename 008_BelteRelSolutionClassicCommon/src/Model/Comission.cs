using System;
using System.Collections.Generic;
using System.Text;
using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Common.Model;

namespace BelteRel.Solution.Classic.Common.Model
{
	#region Class Comission
	
	/// <summary>
	/// Commission values, all kept as strings. Each ObvaLix attribute pairs a field with a stored
	/// column name, a type and, where given, a maximum length.
	/// </summary>
	public class Comission
	{
		#region Public Members
		
		[System.Xml.Serialization.XmlAttribute("InclVAT")]
		[ObvaLix("Provision inkl. MWST", "string")]
		public string InclVAT;
		[ObvaLix("PROV_ANB", "string", 20)]
		public string Prospect;
		[ObvaLix("PROV_Int", "string", 20)]
		public string Supplier;
		[ObvaLix("PROV_Quelle", "string", 20)]
		public string Source;
		[ObvaLix("PROV_Eigene", "string", 20)]
		public string Own;
		[ObvaLix("PROV_Partner", "string", 20)]
		public string Partner;
		[ObvaLix("PROV_MITARBEITER", "string", 20)]
		public string Employee;
		
		#endregion
	}
	#endregion

	#region Class Description

	/// <summary>
	/// Free-text sections of a property, each mapped to a text column.
	/// </summary>
	public class Description
	{
		#region Public Members

		[ObvaLix("TextObjekt", "text")]
		public string Estate;
		[ObvaLix("TextLage", "text")]
		public string Situation;
		[ObvaLix("TextFrei", "text")]
		public string Free;
		[ObvaLix("TextErschliessung", "text")]
		public string Development;
		[ObvaLix("TextBebaubarkeit", "text")]
		public string DevelopmentPotential;
		[ObvaLix("TextAusstattung", "text")]
		public string Equipment;
		[ObvaLix("TextExtra1", "text")]
		public string Extra1;
		[ObvaLix("TextExtra2", "text")]
		public string Extra2;
		[ObvaLix("TextExtra3", "text")]
		public string Extra3;
		[ObvaLix("TextExtra4", "text")]
		public string Extra4;

		#endregion
	}
	#endregion

	#region Class Details
	
	/// <summary>
	/// List of details. Add does not check for duplicates; Set updates an existing entry with the
	/// same type and name.
	/// </summary>
	public class Details : System.Collections.Generic.List<Detail>
	{
		#region Public Members

		/// <summary>
		/// Schnelles Anlegen eines Details
		/// </summary>
		/// <param name="name">Name des Details</param>
		/// <param name="value">Wert des Deatils</param>
		/// <param name="LinkId">LinkId des Details</param>
		/// <param name="maxLength">Maximale Textlänge des Details</param>
		/// <param name="must">Pflichtfeld (must/could)</param>
		/// <param name="quantifier">Hoch-/Klein-Schreibung (lowercase/uppercase/half)</param>
		/// <returns></returns>
		public Detail Add(string name, string value, string LinkId, int maxLength, string must, string quantifier)
		{
			// Type stays null, so FindItem without a type name will find this entry.
			Detail d = new Detail();
			d.Name = name;
			d.Value = value;
			d.LinkId = LinkId;
			d.MaxLength = maxLength;
			d.Must = must;
			d.Quantifier = quantifier;

			this.Add(d);

			return d;
		}

		/// <summary>
		/// Detail in die Detailliste einfügen oder wenn es bereits existiert, aktualisieren
		/// </summary>
		/// <param name="name">Name</param>
		/// <param name="value">Wert</param>
		/// <param name="LinkId">LinkId</param>
		/// <param name="maxLength">Maximale Länge</param>
		/// <param name="must">Pflichtfeld (must/could)</param>
		/// <param name="quantifier">Hoch-/Kleinschreibung (lowercase/uppercase/half)</param>
		/// <returns></returns>
		public Detail Set(string name, string value, string LinkId, int maxLength, string must, string quantifier)
		{
			// A null type name makes Set look only among untyped details.
			return this.Set(null, name, value, LinkId, maxLength, must, quantifier);
		}

		/// <summary>
		/// Detail in die Detailliste einfügen oder wenn es bereits existiert, aktualisieren
		/// </summary>
		/// <param name="name">Name</param>
		/// <param name="value">Wert</param>
		/// <param name="LinkId">LinkId</param>
		/// <param name="maxLength">Maximale Länge</param>
		/// <param name="must">Pflichtfeld (must/could)</param>
		/// <param name="quantifier">Hoch-/Kleinschreibung (lowercase/uppercase/half)</param>
		/// <returns></returns>
		public Detail Set(string typeName, string name, string value, string LinkId, int maxLength, string must, string quantifier)
		{
			// When a match is found, every field is overwritten, including LinkId, Must and
			// Quantifier.
			Detail d = this.FindItem(typeName, name);

			if (d == null)
			{
				d = new Detail();
				this.Add(d);
			}

			d.Type = typeName;
			d.Name = name;
			d.Value = value;
			d.LinkId = LinkId;
			d.MaxLength = maxLength;
			d.Must = must;
			d.Quantifier = quantifier;

			return d;
		}

		/// <summary>
		/// Detail suchen
		/// </summary>
		/// <param name="name">Name des gesuchten Details</param>
		/// <returns></returns>
		public Detail FindItem(string name)
		{
			return this.FindItem(null, name);
		}

		/// <summary>
		/// Detail suchen
		/// </summary>
		/// <param name="name">Name des gesuchten Details</param>
		/// <returns></returns>
		public Detail FindItem(string typeName, string name)
		{
			// An empty type name matches only details whose Type is null or empty; a typed detail
			// with the same name is never returned here.
			if (string.IsNullOrEmpty(typeName))
			{
				foreach (Detail d in this)
                {
                    // Names are compared case-insensitively with ToUpper. A detail with a null
                    // Name, or a null name argument, throws here.
                    if (d.Name.ToUpper() == name.ToUpper() && string.IsNullOrEmpty(d.Type))
						return d;
				}
			}
			else
			{
				foreach (Detail d in this)
				{
					if (d.Name.ToUpper() == name.ToUpper() && d.Type != null && d.Type.ToUpper() == typeName.ToUpper())
						return d;
				}
			}

			return null;
		}

		/// <summary>
		/// Detail entfernen
		/// </summary>
		/// <param name="name">Name des zu löschenden Details</param>
		/// <returns>Value des gelöschten Elements</returns>
		public string Remove(string name)
		{
			// Looks only among untyped details and removes the first match. Returns null when
			// nothing was found.
			string value = null;
			Detail d = this.FindItem(name);

			if (d != null)
			{
				value = d.Value;
				this.Remove(d);
			}

			return value;
		}


		/// <summary>
		/// Detail entfernen
		/// </summary>
		/// <param name="name">Name des zu löschenden Details</param>
		/// <returns>Value des gelöschten Elements</returns>
		public bool Remove(string name, string value)
		{
			Detail d = this.FindItem(name);
			// Removes only when the value matches case-insensitively. A matched detail with a null
			// Value throws here.
			if (d != null && d.Value.ToUpper() == value.ToUpper())
			{
				this.Remove(d);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Detail Wert finden
		/// </summary>
		/// <param name="name">Name des Details</param>
		/// <returns></returns>
		public string Find(string name)
		{
			// Returns null when no untyped detail has this name, so callers cannot tell a missing
			// detail from one whose stored Value is null.
			string value = null;
			Detail d = this.FindItem(name);

			if (d != null)
			{
				value = d.Value;
			}

			return value;
		}

		/// <summary>
		/// String mit allen Details ausgeben
		/// </summary>
		/// <returns>Details als string</returns>
		public string Dump()
		{
			// Each entry starts with a line break, so the text begins with an empty line when the
			// list is not empty.
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			foreach (Detail d in this)
			{
				sb.AppendLine();
				if (!string.IsNullOrEmpty(d.Type))
				{
					sb.Append("Type(" + d.Type + "): ");
				}
				sb.Append(d.Name + " = " + d.Value + " (" + d.MaxLength + ")");
			}

			return sb.ToString();
		}
		#endregion
	}
	#endregion

	#region Class Detail
    
	public class Detail
	{
		#region Public Members

		[System.Xml.Serialization.XmlAttribute("Type")]
		public string Type;
		[System.Xml.Serialization.XmlAttribute("Name")]
		public string Name;
		[System.Xml.Serialization.XmlAttribute("Value")]
		public string Value;
		[System.Xml.Serialization.XmlAttribute("LinkId")]
		public string LinkId;
		[System.Xml.Serialization.XmlAttribute("Must")]
		public string Must;
		[System.Xml.Serialization.XmlAttribute("Quantifier")]
		public string Quantifier;
		/// <summary>
		/// Not serialized; after reading from XML it is 0 until Add or Set assigns it.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public int MaxLength;

		#endregion
	}
	#endregion

	#region Class Enquiries
	
	public class Enquiries : System.Collections.Generic.List<Enquiry>
	{
		#region Public Members
		
		
		#endregion
	}
	#endregion

	#region Class Enquiry
	
	/// <summary>
	/// Enquiry fields are kept as strings; the second ObvaLix argument names the stored type, such as
	/// int, bool or DateTime.
	/// </summary>
	public class Enquiry
	{
		#region Public Members

		[ObvaLix("Touch", "DateTime")]
		public string Touch;
		[ObvaLix("EART", "eart")]
		public string TradeType;
		[ObvaLix("EnquiryCategory", "emsk")]
		public string EnquiryCategory;
		[ObvaLix("Abteilung", "int")]
		public string Department;
		[ObvaLix("Aktiv", "bool")]
		public string Enabled;
		[ObvaLix("FArchiv", "int")]
		public string ArchiveState;
		[ObvaLix("Priorität", "int")]
		public string Priority;
		[ObvaLix("Notiz", "text")]
		public string Notice;
		[ObvaLix("Manuell", "string", 255)]
		public string Title;
		[ObvaLix("Prospectheadline", "string", 200)]
		public string Prospectheadline;
		[ObvaLix("Transfer", "bool")]
		public string Transfer;

		public EnquiryId Id = new EnquiryId();
		public Details Details = new Details();

		/// <summary>
		/// Each item in the Characteristics list is written as a "Characteristic" element.
		/// </summary>
		[System.Xml.Serialization.XmlArrayItem(ElementName = "Characteristic")]
		public Characteristics Characteristics = new Characteristics();

		#endregion
	}
	#endregion

	#region Class Estates

	public class Estates : System.Collections.Generic.List<Estate>
	{
		#region Public Members

		#endregion
	}
	#endregion
}
