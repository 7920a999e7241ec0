using BelteRel.ISR.MainModule.DataSet.Generic;
using BelteRel.DataObjects.CRM;
using System;
using BelteRel.DAL.Dao;
namespace BelteRel.ISR.MainModule.DataSet.ContactTypes
{
	/// <summary>
	/// DataListNode für alle Kontaktarten eines ISR.
	/// </summary>
	public class DSContactTypeList : DSDataList<DSContactType>
	{
		/// <summary>
		/// Contact types are not loaded as a whole table; each one is fetched by address when asked
		/// for.
		/// </summary>
		protected internal override bool FullTableRefresh()
		{
			return false;
		}

		#region Public methods

		/// <summary>
		/// Lädt die dem Kontakt zugeordnete Kontaktart zum Adressknoten. 
		/// </summary>
		/// <param name="addressDSN">DSN der Adresse.</param>
		/// <returns>DSNode zur Kontaktart des Kontakts. Falls der Kontakt keine Kontaktart besitzt, wird null zurückgegeben.</returns>
		internal DSContactType GetByAddressDSN(Guid addressDSN)
		{
			// Stays null when the address has no contact type.
			DSContactType result = null;

			//Daten aus DB holen (und im DAL-Objektcache ablegen)
			IContactTypeDao contactTypeDao = DataSet.DaoFactory.GetContactTypeDao();

			ContactType contactType = contactTypeDao.GetByAddressDsn(addressDSN);

			// A record with an empty DSN is treated the same as no record.
			if (contactType != null && contactType.DSN != Guid.Empty)
			{
				//Hier sollen null-weite Knoten regeneriert werden, um einen Datenbankzugriff zu sparen. 
				result = GetDataNode(contactType.DSN, true, true) as DSContactType;
			}
			return result;
		}

		#endregion
	}
}
