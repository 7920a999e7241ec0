/*
 * Reads and writes addresses in the ad table for the generic DAO base class, which drives queries
 * and saves through the overridden members. Reading copies columns one to one, except Telefon,
 * which is parsed into a PhoneNumbers object. Writing stamps the object with the current time and
 * the current user from the shared transaction manager. It also assigns a new identifier when none
 * is set and serializes the phone numbers back into one string.
 */
using System;
using BelteRel.DataObjects.CRM;
using System.Data;
using System.Data.SqlClient;
using BelteRel.DAL.MSSQL.Generics;
using System.Data.Common;
using BelteRel.DAL.Dao;
using BelteRel.DAL.MSSQL.ObvaLix;

namespace BelteRel.DAL.MSSQL
{
    internal class AddressDao : GenericDao<Address>, IAddressDao
    {
        internal AddressDao(TransactionManager transactionManager) : base(transactionManager) { }

        /// <summary>
        /// Wraps the salutations that TableStd.GetSalutation reads through the same transaction
        /// manager in a SalutationList.
        /// </summary>
        public SalutationList GetSalutationList()
        {
            return new SalutationList(TableStd.GetSalutation(_transactionManager));
        }

        internal override string GetTableName()
        {
            return "ad";
        }

        internal override DbCommand GetCommandForGetById(Guid dsn)
        {
            SqlCommand cmd = new SqlCommand("SELECT * FROM ad WHERE dsn=@DSN Order By dsn");
            cmd.Parameters.Add("DSN", SqlDbType.UniqueIdentifier);
            cmd.Parameters["DSN"].Value = dsn;

            return cmd;
        }

        internal override DbCommand GetCommandForGetAll()
        {
            // IDX_Name is the column mapped to LastName, so lists sort by last name and then by
            // Name.
            SqlCommand cmd = new SqlCommand("SELECT * FROM ad Order By IDX_Name, Name");

            return cmd;
        }

        /// <summary>
        /// Column mapping: ANGELEGT and NEU_BEN_DSN hold the creation time and creating user
        /// (Owned, OwnerDSN), while TOUCH and ÄN_BEN_DSN hold the last change (Modified,
        /// Modifier_DSN).
        /// </summary>
        internal override Address MapToDataObject(DataRow row, Address dataObject)
        {
            dataObject.DSN = DataMapper.MapToGuid(row["Dsn"]);
            dataObject.Identifier = DataMapper.MapToString(row["Kennung"]);
            dataObject.Modifier_DSN = DataMapper.MapToGuid(row["ÄN_BEN_DSN"]);
            dataObject.Modified = DataMapper.MapToDateTime(row["TOUCH"]);
            dataObject.Owned = DataMapper.MapToDateTime(row["ANGELEGT"]);
            dataObject.OwnerDSN = DataMapper.MapToGuid(row["NEU_BEN_DSN"]);
            dataObject.Street = DataMapper.MapToString(row["Straße"]);
            dataObject.City = DataMapper.MapToString(row["Ort"]);
            dataObject.Company = DataMapper.MapToString(row["Firma"]);
            dataObject.Name = DataMapper.MapToString(row["Name"]);
            dataObject.CountryPostalCode = DataMapper.MapToString(row["LAND_PLZ"]);
            dataObject.LastName = DataMapper.MapToString(row["IDX_NAME"]);
            // Telefon stores all numbers in one string. Parse splits it here, and MapToDatabase
            // writes it back with ToObvaLixString, so the two formats must stay compatible for a
            // round trip.
            dataObject.PhoneNumbers = PhoneNumbers.Parse(DataMapper.MapToString(row["Telefon"]));
            dataObject.Extra = DataMapper.MapToString(row["Extra"]);
            dataObject.Fax = DataMapper.MapToString(row["Fax"]);
            dataObject.Salutation = DataMapper.MapToString(row["Anrede"]);
            dataObject.SalutationShort = DataMapper.MapToString(row["Anredekurz"]);
            dataObject.StandardOpening = DataMapper.MapToString(row["Briefanrede"]);
            dataObject.Email = DataMapper.MapToString(row["Email"]);
            dataObject.AdditionalEmail = DataMapper.MapToString(row["WeitEmail"]);
            dataObject.Website = DataMapper.MapToString(row["Internet"]);
            dataObject.Country = DataMapper.MapToString(row["Land"]);
            dataObject.Note = DataMapper.MapToString(row["Notiz"]);
            dataObject.ACL = DataMapper.MapToString(row["ACL"]);

            return dataObject;
        }

        /// <summary>
        /// This changes the passed object as well as the row. Modified and Modifier_DSN are
        /// overwritten before mapping, so after the save the caller's object shows the new time and
        /// user.
        /// </summary>
        internal override void MapToDatabase(Address dataObject, DataRow row)
        {
            dataObject.Modified = DateTime.Now;
            dataObject.Modifier_DSN = _transactionManager.CurrentUserDSN;

            // An identifier is drawn only when it is null or empty, from SeekNextKennungAd with
            // the prefix that TableStd supplies, so an existing identifier is never replaced.
            if (string.IsNullOrEmpty(dataObject.Identifier))
            {
                dataObject.Identifier = BelteRelDatabase.SeekNextKennungAd(TableStd.GetAddressIdPrefix(_transactionManager), _transactionManager);
            }

            // The DSN is written as given; no key is created here.
            row["DSN"] = DataMapper.Map(dataObject.DSN);
            row["Kennung"] = DataMapper.Map(dataObject.Identifier);
            row["ÄN_Ben_DSN"] = DataMapper.Map(dataObject.Modifier_DSN);
            row["Touch"] = DataMapper.Map(dataObject.Modified);
            row["ANGELEGT"] = DataMapper.Map(dataObject.Owned);
            row["NEU_BEN_DSN"] = DataMapper.Map(dataObject.OwnerDSN);
            row["Straße"] = DataMapper.Map(dataObject.Street);
            row["Ort"] = DataMapper.Map(dataObject.City);
            row["Firma"] = DataMapper.Map(dataObject.Company);
            row["Name"] = DataMapper.Map(dataObject.Name);
            row["LAND_PLZ"] = DataMapper.Map(dataObject.CountryPostalCode);
            row["IDX_NAME"] = DataMapper.Map(dataObject.LastName);
            // PhoneNumbers must not be null, because calling ToObvaLixString on null throws a
            // NullReferenceException.
            row["Telefon"] = DataMapper.Map(dataObject.PhoneNumbers.ToObvaLixString());
            row["Extra"] = DataMapper.MapToString(dataObject.Extra);
            row["Fax"] = DataMapper.MapToString(dataObject.Fax);
            // Idx_Firma receives the same company name as Firma, and MapToDataObject does not read
            // it back.
            row["Idx_Firma"] = DataMapper.Map(dataObject.Company);
            row["Anrede"] = DataMapper.MapToString(dataObject.Salutation);
            row["Anredekurz"] = DataMapper.MapToString(dataObject.SalutationShort);
            row["Briefanrede"] = DataMapper.MapToString(dataObject.StandardOpening);
            row["Email"] = DataMapper.Map(dataObject.Email);
            row["WeitEmail"] = DataMapper.Map(dataObject.AdditionalEmail);
            row["Internet"] = DataMapper.Map(dataObject.Website);
            row["Land"] = DataMapper.Map(dataObject.Country);
            row["Notiz"] = DataMapper.Map(dataObject.Note);
            row["ACL"] = DataMapper.Map(dataObject.ACL);
        }
    }
}
