using System.Collections.Generic;
using BelteRel.ISR.MainModule.DataSet.Characteristics;
using BelteRel.ISR.MainModule.DataSet.Generic;
using BelteRel.DAL;
using BelteRel.DAL.Dao;
using BelteRel.DataObjects.CRM;
using System;
namespace BelteRel.ISR.MainModule.DataSet.Users
{
	/// <summary>
	/// DataNode für einen User im ISR.
	/// </summary>
	public class DSUser : DSDataNode<DSUserList, User>
	{
		#region Fields

		/// <summary>
		/// Rebuilt on every load from the DSN list of the user data object; holds only
		/// characteristics that resolved to a node.
		/// </summary>
		private List<DSUserCharacteristic> _StandardCharacteristicList = new List<DSUserCharacteristic>();

		#endregion
	
        protected override void OnAdd()
        {
            base.OnAdd();
        }

		#region Properties

		/// <summary>
		/// Voller Name des Benutzers.
		/// </summary>
		public string Name
		{
			get { return GetValue(() => Name); }
			private set { SetValue(() => Name, value); }
		}

		/// <summary>
		/// Login-Name des Benutzers.
		/// </summary>
		public string LoginName
		{
			get { return GetValue(() => LoginName); }
			private set { SetValue(() => LoginName, value); }
		}

		/// <summary>
		/// Gibt an, ob der Benutzer aktiv ist.
		/// </summary>
		public bool IsActive
		{
			get { return GetValue(() => IsActive); }
			private set { SetValue(() => IsActive, value); }
		}

		/// <summary>
		/// Gibt an, ob der Benutzer Administratorrechte hat.
		/// </summary>
		public bool IsAdministrator
		{
			get { return GetValue(() => IsAdministrator); }
			private set { SetValue(() => IsAdministrator, value); }
		}

		/// <summary>
		/// DSN der Adresse des Benutzers.
		/// </summary>
		public Guid AddressDsn
		{
			get { return GetValue(() => AddressDsn); }
			private set { SetValue(() => AddressDsn, value); }
		}

		/// <summary>
		/// Profil des Benutzers.
		/// </summary>
		public string Profile
		{
			get { return GetValue(() => Profile); }
			private set { SetValue(() => Profile, value); }
		}

		/// <summary>
		/// Telefonnummer im Büro des Benutzers.
		/// </summary>
		public string PhoneNumberOffice
		{
			get { return GetValue(() => PhoneNumberOffice); }
			private set { SetValue(() => PhoneNumberOffice, value); }
		}

		/// <summary>
		/// Telefonnummer des Mobiltelefons des Benutzers.
		/// </summary>
		public string PhoneNumberCellPhone
		{
			get { return GetValue(() => PhoneNumberCellPhone); }
			private set { SetValue(() => PhoneNumberCellPhone, value); }
		}

		/// <summary>
		/// Die Faxnummer des Benutzers.
		/// </summary>
		public string Telefax
		{
			get { return GetValue(() => Telefax); }
			private set { SetValue(() => Telefax, value); }
		}

		/// <summary>
		/// Die E-Mail-Adresse des Benutzers.
		/// </summary>
		public string Email
		{
			get { return GetValue(() => Email); }
			private set { SetValue(() => Email, value); }
		}
	
		/// <summary>
		/// Die Position des Benutzers (im Unternehmen).
		/// </summary>
		public string Position
		{
			get { return GetValue(() => Position); }
			private set { SetValue(() => Position, value); }
		}

		/// <summary>
		/// Die ID des Benutzers aus der DB.
		/// </summary>
		public string Id
		{
			get { return GetValue(() => Id); }
			private set { SetValue(() => Id, value); }
		}

		/// <summary>
		/// Standardmerkmale des Benutzers.
		/// </summary>
		public DSUserCharacteristic[] StandardCharacteristics
		{
			// Returns a copy, so callers cannot add to or remove from the internal list.
			get { return _StandardCharacteristicList.ToArray(); }
		}

		#endregion
		
		/// <summary>
		/// Users are only read through this node; saving throws.
		/// </summary>
		protected internal override void SaveToDataObject(User dtaObj)
		{
			throw new NotImplementedException();
		}

		protected internal override void LoadFromDataObject(User dtaObj)
		{
			Name = dtaObj.Name;
			LoginName = dtaObj.LoginName;
			IsActive = dtaObj.IsActive;
			IsAdministrator = dtaObj.IsAdministrator;
			AddressDsn = dtaObj.AddressDsn;
			Profile = dtaObj.Profile;
			PhoneNumberOffice = dtaObj.PhoneNumberOffice;
			PhoneNumberCellPhone = dtaObj.PhoneNumberCellPhone;
			Telefax = dtaObj.Telefax;
			Email = dtaObj.Email;
			Position = dtaObj.Position;
			Id = dtaObj.Id;

			// Cleared first so a reload does not append the previous characteristics a second
			// time.
			_StandardCharacteristicList.Clear();

			DSCharacteristic characteristic;
			// DSNs with no node in the characteristics list are skipped. Example: three DSNs, one
			// of them unknown, give two entries in StandardCharacteristics.
			foreach (var dsn in dtaObj.StandardCharacteristicDsnList)
			{
				// Each lookup goes through the characteristics list of the dataset reached via
				// Root().
				characteristic = Root().DataSet.Characteristics.GetDataNode(dsn);
				if (characteristic != null)
				{
					// Each entry wraps the characteristic together with this user as its owner.
					_StandardCharacteristicList.Add(new DSUserCharacteristic(this, characteristic));
				}
			}
		}
		
		protected internal override IDao GetDaoInstance(DaoFactory daoFactory)
		{
			return daoFactory.GetUserDao();
		}
	}
}
