using BelteRel.ISR.MainModule.DataSet.Generic;
using BelteRel.DAL;
using BelteRel.DAL.Dao;
using BelteRel.DataObjects.Enum;
using System;
using BelteRel.DataObjects.CRM;
namespace BelteRel.ISR.MainModule.DataSet.ContactTypes
{
	/// <summary>
	/// Node für einen ContactType im ISR.
	/// </summary>
	public class DSContactType : DSDataNode<DSContactTypeList, ContactType>
	{
		/// <summary>
		/// Untranslated caption, the same text the Email case below passes to TranslateString.
		/// </summary>
		public static string DefaultPreferredContactTypeCaption = "E-Mail";

		/// <summary>
		/// Bevorzugte Kontaktart (1 = Telefon, 2 = E-Mail, 3 = Brief, 4 = Fax).
		/// </summary>
		public PreferredContactType PreferredContactType 
		{
			get { return GetValue(() => PreferredContactType); }
			private set { SetValue(() => PreferredContactType, value); }
		}

		/// <summary>
		/// Bevorzugte Kontaktart als String.
		/// </summary>
		public string PreferredContactTypeCaption
		{
			// Maps the enum to a German text key and then translates it. Any value outside the
			// four known kinds, for example one read from the database, makes the getter throw
			// instead of returning a caption.
			get 
			{
				string context;
				switch (PreferredContactType)
				{
					case PreferredContactType.EMail:
						context = "E-Mail";
						break;
					case PreferredContactType.Fax:
						context = "Fax";
						break;
					case PreferredContactType.Letter:
						context = "Brief";
						break;
					case PreferredContactType.Telephone:
						context = "Telefon";
						break;
					default:
						throw new InvalidOperationException("Ungültige Kontaktart aus Datenbank erhalten");
				}

				return TranslateString(context);
			}
		}

		/// <summary>
		/// Gibt an, ob der Kontakt von einem Anrufer angerufen werden kann.
		/// </summary>
		public bool AllowedTelephone
		{
			get { return GetValue(() => AllowedTelephone); }
			private set { SetValue(() => AllowedTelephone, value); }
		}

		/// <summary>
		/// Gibt an, ob der Kontakt eine E-Mail erhalten darf.
		/// </summary>
		public bool AllowedEMail
		{
			get { return GetValue(() => AllowedEMail); }
			private set { SetValue(() => AllowedEMail, value); }
		}

		/// <summary>
		/// Gibt an, ob der Kontakt einen Brief erhalten darf.
		/// </summary>
		public bool AllowedLetter
		{
			get { return GetValue(() => AllowedLetter); }
			private set { SetValue(() => AllowedLetter, value); }
		}

		/// <summary>
		/// Gibt an, ob der Kontakt ein Fax erhalten darf.
		/// </summary>
		public bool AllowedFax
		{
			get { return GetValue(() => AllowedFax); }
			private set { SetValue(() => AllowedFax, value); }
		}

		/// <summary>
		/// Contact types are only read through this node; saving throws.
		/// </summary>
		protected internal override void SaveToDataObject(ContactType dtaObj)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Only place the private setters are called, so all five values always come from the last
		/// loaded ContactType.
		/// </summary>
		protected internal override void LoadFromDataObject(ContactType dtaObj)
		{
			PreferredContactType = dtaObj.Preferred;
			AllowedTelephone = dtaObj.AllowedTelephone;
			AllowedEMail = dtaObj.AllowedEMail;
			AllowedLetter = dtaObj.AllowedLetter;
			AllowedFax = dtaObj.AllowedFax;
		}

		protected internal override IDao GetDaoInstance(DaoFactory daoFactory)
		{
			return daoFactory.GetContactTypeDao();
		}
	}
}
