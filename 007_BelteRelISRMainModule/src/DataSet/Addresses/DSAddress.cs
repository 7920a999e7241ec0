/*
 * Wraps one address record as a data-set node: property values go through the base node's
 * GetValue/SetValue store and are filled from, or written back to, an Address data object through
 * the base class's Load/Save hooks. Changes to name, company, postal code or city rebuild two
 * display captions. When the node is added with no characteristics yet, it copies the current
 * user's standard characteristics into its own list. Save stores the address first, then stamps
 * each of those characteristics with this node's NodeID and saves them. Access checks use the
 * creator and ACL unless a setting turns them off.
 */
using BelteRel.Common.Enums;
using BelteRel.DAL;
using BelteRel.DAL.Dao;
using BelteRel.DataObjects.CRM;
using BelteRel.ISR.MainModule.DataSet.ContactTypes;
using BelteRel.ISR.MainModule.DataSet.Generic;
using BelteRel.ISR.MainModule.DataSet.Users;
using System;
using System.Collections.Generic;
using Address = BelteRel.DataObjects.CRM.Address;
using StringTools = BelteRel.Common.Tools.StringTools;

namespace BelteRel.ISR.MainModule.DataSet.Addresses
{
   public class DSAddress : DSDataNode<DSAddressList, Address>
   {
      /// <summary>
      /// Characteristics attached to this address; they are filled from the current user's defaults
      /// in OnAdd and saved after the address itself in Save.
      /// </summary>
      List<DSAddressCharacteristic> _addressCharacteristicList = new List<DSAddressCharacteristic>();

      /// <summary>
      /// Looks up the current user's node by the DSN in the root settings and creates one address
      /// characteristic per standard characteristic of that user, each bound to this address.
      /// </summary>
      void addDefaultAddressCharacteristics()
      {
         DSUser dsUser = DataSet.Users.GetDataNode(Root().Settings.CurrentUserDsn);
         foreach (var currUserCharacteristic in dsUser.StandardCharacteristics)
         {
            var newAddressCharacteristic = new DSAddressCharacteristic(this, currUserCharacteristic.Characteristic);
            _addressCharacteristicList.Add(newAddressCharacteristic);
         }
      }

      public string Title
      {
         get
         {
            // A null Identifier yields an empty string instead of null, and surrounding whitespace
            // is removed.
            return (Identifier ?? "").Trim();
         }
      }

      public Guid AddressDSN
      {
         get
         {
            return NodeID;
         }
      }

      public string Name
      {
         get
         {
            return GetValue(() => this.Name);
         }
         private set
         {
            // Captions are rebuilt only when SetValue returns true; City, Company and
            // CountryPostalCode follow the same pattern, while LastName and FirstName never touch
            // the captions.
            if(SetValue(() => this.Name, value))
            {
               updateCaptionProperties();
            }
         }
      }

      public string LastName
      {
         get
         {
            return GetValue(() => this.LastName);
         }
         private set
         {
            SetValue(() => this.LastName, value);
         }
      }

      public string FirstName
      {
         get
         {
            return GetValue(() => this.FirstName);
         }
         private set
         {
            SetValue(() => this.FirstName, value);
         }
      }

      public string Company
      {
         get
         {
            return GetValue(() => this.Company);
         }
         private set
         {
            if(SetValue(() => this.Company, value))
            {
               updateCaptionProperties();
            }
         }
      }

      public string City
      {
         get
         {
            return GetValue(() => this.City);
         }
         set
         {
            if(SetValue(() => City, value))
            {
               updateCaptionProperties();
            }
         }
      }

      public string CountryPostalCode
      {
         get
         {
            return GetValue(() => this.CountryPostalCode);
         }
         set
         {
            if (SetValue(() => this.CountryPostalCode, value))
            {
               updateCaptionProperties();
            }
         }
      }

      public string Identifier
      {
         get
         {
            return GetValue(() => this.Identifier);
         }
         internal set
         {
            SetValue(() => this.Identifier, value);
         }
      }

      public string ACL
      {
         get
         {
            return GetValue(() => this.ACL);
         }
         internal set
         {
            SetValue(() => this.ACL, value);
         }
      }

      public Guid OwnerDSN
      {
         get
         {
            return GetValue(() => this.OwnerDSN);
         }
         set
         {
            SetValue(() => this.OwnerDSN, value);
         }
      }

      public string NameCompanyCaption
      {
         get
         {
            return GetValue(() => this.NameCompanyCaption);
         }
         private set
         {
            SetValue(() => this.NameCompanyCaption, value);
         }
      }

      public string PostalCodeCityCaption
      {
         get
         {
            return GetValue(() => this.PostalCodeCityCaption);
         }
         private set
         {
            SetValue(() => this.PostalCodeCityCaption, value);
         }
      }

      public string Street
      {
         get
         {
            return GetValue(() => Street);
         }
         internal set
         {
            SetValue(() => Street, value);
         }
      }

      public DateTime Modified
      {
         get
         {
            return GetValue(() => Modified);
         }
         internal set
         {
            SetValue(() => Modified, value);
         }
      }

      public Guid Modifier
      {
         get
         {
            return GetValue(() => Modifier);
         }
         internal set
         {
            SetValue(() => Modifier, value);
         }
      }

      public DateTime Created
      {
         get
         {
            return GetValue(() => Created);
         }
         internal set
         {
            SetValue(() => Created, value);
         }
      }

      public Guid Creater
      {
         get
         {
            return GetValue(() => Creater);
         }
         internal set
         {
            SetValue(() => Creater, value);
         }
      }

      public DSContactType PreferredContactType
      {
         get
         {
            // Looked up again on every read and never cached, so each access goes to the
            // contact-type list.
            DSContactType dsContactType = DataSet.ContactTypes.GetByAddressDSN(NodeID);
            return dsContactType;
         }
      }

      public string PreferredContactTypeCaption
      {
         get
         {
            // With no preferred contact type for this address, the shared default caption is
            // shown.
            if(PreferredContactType == null)
            {
               return DSContactType.DefaultPreferredContactTypeCaption;
            }
            return PreferredContactType.PreferredContactTypeCaption;
         }
      }

      /// <summary>
      /// Both captions depend only on Company, Name, CountryPostalCode and City, so these are the
      /// only setters that call this. Special characters are stripped from the name caption only,
      /// not from the postal-code caption.
      /// </summary>
      void updateCaptionProperties()
      {
         NameCompanyCaption = StringTools.RemoveSpecialChars(StringTools.ConcatinateStrings(", ", Company, Name));
         PostalCodeCityCaption = StringTools.ConcatinateStrings(" ", CountryPostalCode, City);
      }

      protected override void OnAdd()
      {
         base.OnAdd();
         // The count check keeps a repeated add from appending the user's defaults a second time.
         if (_addressCharacteristicList.Count == 0)
         {
            addDefaultAddressCharacteristics();
         }
      }

      protected internal override IDao GetDaoInstance(DaoFactory daoFactory)
      {
         return daoFactory.GetAddressDao();
      }

      /// <summary>
      /// Values go through the property setters, so the caption update runs here as well. The data
      /// object's Owned and OwnerDSN fill Created and Creater, which SaveToDataObject writes back
      /// to the same two fields.
      /// </summary>
      protected internal override void LoadFromDataObject(Address dtaObj)
      {
         Name = dtaObj.Name;
         LastName = dtaObj.LastName;
         FirstName = dtaObj.FirstName;
         Company = dtaObj.Company;
         Identifier = dtaObj.Identifier;
         ACL = dtaObj.ACL;
         City = dtaObj.City;
         CountryPostalCode = dtaObj.CountryPostalCode;
         Street = dtaObj.Street;
         Created = dtaObj.Owned;
         Creater = dtaObj.OwnerDSN;
         Modifier = dtaObj.Modifier_DSN;
         Modified = dtaObj.Modified;
      }

      protected internal override void SaveToDataObject(Address dtaObj)
      {
         // EndUpdate sits in a finally block so it runs even if copying a value throws.
         BeginUpdate();
         try
         {
            // The node's NodeID becomes the data object's DSN, so the record keeps this node's
            // key.
            dtaObj.DSN = NodeID;
            dtaObj.Name = Name;
            dtaObj.LastName = LastName;
            dtaObj.FirstName = FirstName;
            dtaObj.Company = Company;
            dtaObj.Identifier = Identifier;
            dtaObj.ACL = ACL;
            dtaObj.City = City;
            dtaObj.CountryPostalCode = CountryPostalCode;
            dtaObj.Street = Street;
            dtaObj.Modifier_DSN = Modifier;
            dtaObj.Modified = Modified;
            dtaObj.OwnerDSN = Creater;
            dtaObj.Owned = Created;
         }
         finally
         {
            EndUpdate();
         }
      }

      protected internal override bool IsAuthorized(FFAuthorizationType authType)
      {
         // Either setting grants every kind of access without consulting the application's
         // permission check.
         if (Root().Settings.NonePermissionEntriesShow || Root().Settings.RunWithoutBelteRel)
         {
            return true;
         }
         // Access is decided by the record's creator and its ACL string for the requested type;
         // the last argument is passed as an empty string.
         return Root().FFApplication.CurrentUserIsAuthorized(Creater, ACL, authType, "");
      }

      public override void Save()
      {
         // The address is saved before its characteristics, so they are written after it.
         base.Save();
         // Every characteristic gets the address's NodeID before any of them is saved, so each is
         // stored against this address.
         foreach (var dsCharacteristic in _addressCharacteristicList)
         {
            dsCharacteristic.UpdateAddressDSN(NodeID);
         }
         foreach (var dsCharacteristic in _addressCharacteristicList)
         {
            dsCharacteristic.Save();
         }
      }
   }
}
