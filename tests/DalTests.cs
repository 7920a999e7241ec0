/*
 * Runs each data-access object from DaoFactory against a test database through save, load, filter
 * and delete. Every test creates its own rows and gives them unique names or GUIDs, so tests that
 * share the one database do not see each other's data. Field types and property assistants are
 * inserted straight into tables with TestDatabase.Insert, and other rows go in through the DAOs.
 * Reads are then checked either through the DAOs or with raw SQL. Most tests end by deleting their
 * rows and checking that a lookup then returns an object whose DSN is Guid.Empty rather than null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BelteRel.DAL;
using BelteRel.DataObjects.CRM;
using BelteRel.DataObjects.Enum;
using Xunit;

namespace BelteRel.Tests
{
    /// <summary>The jobs of the data-access layer (004) through DaoFactory against the SQL Server stand-in.</summary>
    public class DalTests
    {
        /// <summary>
        /// Static, so the root is made once and shared by all tests, while xUnit builds a new
        /// instance and a new factory for each test.
        /// </summary>
        private static readonly string Root = TestDatabase.MakeRoot();
        private readonly DaoFactory _factory = new DaoFactory(Root);

        /// <summary>A field type shown in the estate window (rooms, options 3 and 4) and one shown in the inquiry and selection windows.</summary>
        private static (Guid rooms, Guid price, string priceName) FieldTypes()
        {
            // The random suffix keeps each field type name unique across calls, so
            // GetFieldTypeByName later matches only the price row inserted here.
            string name = Guid.NewGuid().ToString("N");
            var rooms = TestDatabase.Insert("FLDART", "Kürzel, TYP, AKTIV, OBJ, ANF, SORTIERUNG", "Zimmer" + name, 0, true, true, false, "1");
            // The rooms type gets two option rows, with values "3" and then "4", and later
            // assertions expect them in that order.
            TestDatabase.Insert("FLDARTOP", "FLDART_DSN, WERT", rooms, "3");
            TestDatabase.Insert("FLDARTOP", "FLDART_DSN, WERT", rooms, "4");
            // The trailing "1" for rooms and "2" for price set the sort order that the property
            // assistant details are read back in.
            var price = TestDatabase.Insert("FLDART", "Kürzel, TYP, AKTIV, OBJ, ANF, SELEKTION, SELEKTIONSRELEVANT, SORTIERUNG", "Preis" + name, 2, true, false, true, true, true, "2");
            return (rooms, price, "Preis" + name);
        }

        [Fact]
        public void AnEstateIsSavedLoadedAndDeletedWithItsDetailRows()
        {
            var fieldTypes = FieldTypes();
            var option = _factory.GetFieldTypeOptionDao().GetByFieldTypeDsn(fieldTypes.rooms)[0];
            var estates = _factory.GetEstateDao();
            var dets = _factory.GetEstateDetDao();
            var estate = estates.Save(new Estate { Title = "Villa am See", Latitude = 49.5f, IsActive = true, EART = 1 });
            dets.Save(new List<EstateDet> { new EstateDet { EstateDsn = estate.DSN, FieldTypeDsn = fieldTypes.rooms, FieldTypeOptionDsn = option.DSN, Input = "3", LinkDsn = Guid.NewGuid() } });

            var loaded = estates.GetById(estate.DSN);
            // Comparing tuples checks all four values in one assertion and shows them together
            // when it fails.
            Assert.Equal(("Villa am See", 49.5f, true, 1), (loaded.Title, loaded.Latitude, loaded.IsActive, loaded.EART));
            // The Id is never set by the test, so the save must produce it, and it is always ten
            // characters long.
            Assert.Equal(10, loaded.Id.Length);
            var det = Assert.Single(dets.GetAllDetailsById(estate.DSN, Guid.Empty));
            Assert.Equal("3", det.Input);
            Assert.Equal("3", Assert.Single(dets.GetDetByFieldTypeDsn(estate.DSN, fieldTypes.rooms)).FieldTypeOption.Value);
            Assert.Equal(FieldTypeType.Option, Assert.Single(dets.GetLinkDetByEstate(estate.DSN)).FieldType);

            dets.Delete(new List<EstateDet> { det });
            estates.Delete(loaded);
            Assert.Empty(dets.GetAllDetailsById(estate.DSN, Guid.Empty));
            // A lookup of a deleted row returns an object with an empty DSN rather than null.
            Assert.Equal(Guid.Empty, estates.GetById(estate.DSN).DSN);
        }

        [Fact]
        public void AnInquiryIsSavedLoadedAndDeletedWithItsDetailsAndCharacteristics()
        {
            var fieldTypes = FieldTypes();
            var inquiries = _factory.GetInquiryDao();
            var dets = _factory.GetInquiryDetDao();
            var characteristics = _factory.GetInquiryCharacteristicDao();
            var inquiry = inquiries.Save(new Inquiry { Identifier = "AN 1", Active = true, TradeType = TradeType.Rent, Priority = 2 });
            dets.Save(new List<InquiryDet> { new InquiryDet { InquiryDsn = inquiry.DSN, FieldTypeDsn = fieldTypes.price, FromNumber = 500, ToNumber = 900, IsMustField = true, Quantifier = 7 } });
            // The first eight hex digits of the inquiry DSN make the characteristic name unique
            // for each run.
            var tag = _factory.GetCharacteristicDao().Save(new Characteristic { Name = "Suche" + inquiry.DSN.ToString("N").Substring(0, 8) });
            characteristics.Save(new InquiryCharacteristic { LinkDSN = inquiry.DSN, CharacteristicDSN = tag.DSN });

            var loaded = inquiries.GetById(inquiry.DSN);
            Assert.Equal(("AN 1", TradeType.Rent, 2, true), (loaded.Identifier, loaded.TradeType, loaded.Priority, loaded.Active));
            var det = Assert.Single(dets.GetAllDetailsById(inquiry.DSN, Guid.Empty));
            // The numbers are written as double literals because FromNumber and ToNumber are
            // compared as doubles in the tuple.
            Assert.Equal((500d, 900d, true, 7), (det.FromNumber, det.ToNumber, det.IsMustField, det.Quantifier));
            var link = Assert.Single(characteristics.GetByInquiryDSN(inquiry.DSN));
            Assert.Equal(tag.DSN, link.CharacteristicDSN);

            characteristics.Delete(link);
            dets.Delete(new List<InquiryDet> { det });
            inquiries.Delete(loaded);
            Assert.Empty(characteristics.GetByInquiryDSN(inquiry.DSN));
            Assert.Empty(dets.GetAllDetailsById(inquiry.DSN, Guid.Empty));
            Assert.Equal(Guid.Empty, inquiries.GetById(inquiry.DSN).DSN);
        }

        [Fact]
        public void AnAddressIsSavedLoadedAndDeletedAndTheSalutationsComeFromTheBasicSettings()
        {
            var addresses = _factory.GetAddressDao();
            const string phones = "0621\t123456\tBüro\r\n\t\t\r\n0171\t98765\t";
            var address = addresses.Save(new Address { Name = "Muster, Anna", LastName = "Muster", Company = "Muster GmbH", City = "Mannheim", PhoneNumbers = PhoneNumbers.Parse(phones) });

            var loaded = addresses.GetById(address.DSN);
            Assert.Equal(("Muster, Anna", "Muster GmbH", "Mannheim", phones), (loaded.Name, loaded.Company, loaded.City, loaded.PhoneNumbers.ToObvaLixString()));
            Assert.Equal(10, loaded.Identifier.Length);
            // These three salutations must come from the settings data, because the test saves
            // none of them itself.
            Assert.Equal(new[] { "Herr", "Frau", "Firma" }, addresses.GetSalutationList());

            addresses.Delete(loaded);
            Assert.Equal(Guid.Empty, addresses.GetById(address.DSN).DSN);

            // Another factory keeps its objects to itself, so this factory's rollback undoes the save.
            new DaoFactory(Root).GetAddressDao();
            // The transaction number returned here has to be passed back to RollbackTransaction or
            // CommitTransaction.
            int transaction = _factory.BeginTransaction();
            var rolledBack = _factory.GetAddressDao().Save(new Address { Name = "Zurück" });
            _factory.RollbackTransaction(transaction);
            // After the rollback the saved DSN no longer finds a row, so the save took part in the
            // transaction.
            Assert.Equal(Guid.Empty, _factory.GetAddressDao().GetById(rolledBack.DSN).DSN);
        }

        [Fact]
        public void AUserIsFoundByLoginNameWithThePasswordStoredEncryptedAndReadDecrypted()
        {
            var users = _factory.GetUserDao();
            string login = "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var tag = Guid.NewGuid();
            var user = users.Save(new User { Name = "Anna Muster", LoginName = login, PasswordDecrypted = "GEHEIM42", IsActive = true, StandardCharacteristicDsnList = { tag } });
            // The raw column value is read with SQL, skipping the DAO, to show that the plain
            // password is not what is stored.
            Assert.NotEqual("GEHEIM42", TestDatabase.Rows("SELECT PAßWORT FROM BEN WHERE DSN = @p0", user.DSN)[0][0]);

            var loaded = users.GetByLoginName(login);
            Assert.Equal((user.DSN, "Anna Muster", "GEHEIM42", true), (loaded.DSN, loaded.Name, loaded.PasswordDecrypted, loaded.IsActive));
            // The list of standard characteristic DSNs is saved with the user and read back with
            // the same single GUID.
            Assert.Equal(new[] { tag }, loaded.StandardCharacteristicDsnList);

            users.Delete(loaded);
            Assert.Equal(Guid.Empty, users.GetByLoginName(login).DSN);
        }

        [Fact]
        public void FieldTypesAndTheirOptionsAreFilteredByWindow()
        {
            var fieldTypes = FieldTypes();
            var types = _factory.GetFieldTypeDao();
            var options = _factory.GetFieldTypeOptionDao();

            // In both calls the nine flags pick which windows a field type must belong to. The
            // first call keeps rooms and leaves out price, and the second call, which sets the
            // third and seventh flags, does the reverse.
            var estateWindow = types.GetFilteredFieldTypes(true, true, false, false, false, false, false, false, false).Select(t => t.DSN).ToList();
            var selection = types.GetFilteredFieldTypes(true, false, true, false, false, false, true, false, false).Select(t => t.DSN).ToList();
            Assert.Contains(fieldTypes.rooms, estateWindow);
            Assert.DoesNotContain(fieldTypes.price, estateWindow);
            Assert.Contains(fieldTypes.price, selection);
            Assert.DoesNotContain(fieldTypes.rooms, selection);
            Assert.Equal((fieldTypes.price, FieldTypeType.Number), (types.GetFieldTypeByName(fieldTypes.priceName).DSN, types.GetFieldTypeByName(fieldTypes.priceName).Type));
            Assert.Equal(new[] { "3", "4" }, options.GetByFieldTypeDsn(fieldTypes.rooms).Select(o => o.Value));
            // Both rooms options pass the estate window filter. Under the third flag alone, none
            // of them pass.
            Assert.Equal(2, options.GetFilteredFieldTypeOptions(true, true, false, false, false, false, false, false, false).Count(o => o.FieldTypeDSN == fieldTypes.rooms));
            Assert.DoesNotContain(options.GetFilteredFieldTypeOptions(false, false, true, false, false, false, false, false, false), o => o.FieldTypeDSN == fieldTypes.rooms);
        }

        [Fact]
        public void APropertyAssistantIsReadWithItsWindowsDetailsAndOptionFilter()
        {
            var fieldTypes = FieldTypes();
            var assistant = TestDatabase.Insert("EMSK", "NAME, EART, OBJEKT, INTERESSENT, Verträge, AKTEN, AKT", "Wohnung", 1, true, false, true, false, true);
            var roomsDet = TestDatabase.Insert("EMSKDet", "EMSK_DSN, FLDART_DSN, QUICKSEL_ENABLED, FLDARTOP_FILTER", assistant, fieldTypes.rooms, true, "FLDARTOP.WERT <> '4'");
            var priceDet = TestDatabase.Insert("EMSKDet", "EMSK_DSN, FLDART_DSN, QUICKSEL_ENABLED, PFLICHTFELD", assistant, fieldTypes.price, false, true);

            var loaded = _factory.GetPropertyAssistDao().GetById(assistant);
            Assert.Equal(("Wohnung", 1, true, false, true, false, true), (loaded.Name, loaded.EART, loaded.ShowWindowEstate, loaded.ShowWindowInquiry, loaded.ShowWindowContracts, loaded.ShowWindowDocuments, loaded.ShowWindowActivities));
            var dets = _factory.GetPropertyAssistDetDao();
            // The details come back in the field type sort order, rooms ("1") before price ("2"),
            // which is also the order they were inserted in.
            Assert.Equal(new[] { roomsDet, priceDet }, dets.GetAllDetailsByIdOrderedByFieldTypeSortOrder(assistant).Select(d => d.DSN));
            // Index 1 is the price detail, the only one inserted with the mandatory column set.
            Assert.True(dets.GetAllDetailsByIdOrderedByFieldTypeSortOrder(assistant)[1].MandatoryField);
            // Only the rooms detail was inserted with quick select enabled.
            Assert.Equal(roomsDet, Assert.Single(dets.GetDetByPropertyAssistDSNAndWithQuickSelEnabled(assistant)).DSN);
            Assert.Equal(new[] { "3" }, _factory.GetFieldTypeOptionDao().GetByPropertyAssistDSNFieldTypeDSNFilteredByOPFilter(assistant, fieldTypes.rooms).Select(o => o.Value));
        }

        [Fact]
        public void IniValuesAreKeptPerUserAndGlobally()
        {
            var ini = _factory.GetIniDao();
            Guid user = Guid.NewGuid(), other = Guid.NewGuid();
            Assert.True(ini.SetIniValue(IniType.Global, "DalTests", "Theme", user, "blue"));
            Assert.True(ini.SetIniValue(IniType.User, "DalTests", "Theme", user, "green"));

            Assert.Equal("green", ini.GetIniValue(IniType.User, "DalTests", "Theme", user));
            // A user value for another user comes back as an empty string; it does not fall back
            // to the global "blue".
            Assert.Equal("", ini.GetIniValue(IniType.User, "DalTests", "Theme", other));
            Assert.Equal("blue", ini.GetIniValue(IniType.Global, "DalTests", "Theme", other));
            Assert.True(ini.SetIniValue(IniType.User, "DalTests", "Theme", user, ""));
            Assert.Equal("", ini.GetIniValue(IniType.User, "DalTests", "Theme", user));
            Assert.Equal("blue", ini.GetIniValue(IniType.Global, "DalTests", "Theme", user));
        }

        [Fact]
        public void CharacteristicsAreFoundByNameAndByUser()
        {
            var characteristics = _factory.GetCharacteristicDao();
            string name = "Tag" + Guid.NewGuid().ToString("N").Substring(0, 8), login = "u" + name;
            // Only this characteristic has a login name and is available for activities, so the
            // two user and activity lookups below return it and leave out the plain one.
            var own = characteristics.Save(new Characteristic { Name = name, Abbreviation = "VIP", IsActive = true, IsAvailableForAktivities = true, BackColor = Color.Red, UserName = login });
            var plain = characteristics.Save(new Characteristic { Name = name + "x" });

            var byName = characteristics.GetByName(name);
            // Colors are compared through ToArgb because System.Drawing's Color equality also
            // compares the color's name, which a color read back from storage may lack.
            Assert.Equal((own.DSN, "VIP", Color.Red.ToArgb()), (byName.DSN, byName.Abbreviation, byName.BackColor.ToArgb()));
            Assert.Equal(own.DSN, characteristics.GetCharacteristicByUserLoginName(login).DSN);
            Assert.Contains(own.DSN, characteristics.GetAllUserCharacteristics().Select(c => c.DSN));
            Assert.DoesNotContain(plain.DSN, characteristics.GetAllUserCharacteristics().Select(c => c.DSN));
            Assert.Contains(own.DSN, characteristics.GetAllCharacteristicsForActivity().Select(c => c.DSN));
            Assert.DoesNotContain(plain.DSN, characteristics.GetAllCharacteristicsForActivity().Select(c => c.DSN));
        }

        [Fact]
        public void AnInnerRollbackMakesTheOuterCommitRollBack()
        {
            var addresses = _factory.GetAddressDao();
            // In the first round the inner and outer transactions both commit, so the inner save
            // is still there after the outer commit.
            int outer = _factory.BeginTransaction();
            var kept = addresses.Save(new Address { Name = "Outer" });
            int inner = _factory.BeginTransaction();
            var committed = addresses.Save(new Address { Name = "Inner" });
            _factory.CommitTransaction(inner);
            _factory.CommitTransaction(outer);
            Assert.Equal("Inner", addresses.GetById(committed.DSN).Name);

            // In the second round the inner transaction rolls back. The later outer commit then
            // also undoes the outer save, so lost is gone, while kept from the first round stays.
            outer = _factory.BeginTransaction();
            var lost = addresses.Save(new Address { Name = "Outer" });
            inner = _factory.BeginTransaction();
            addresses.Save(new Address { Name = "Inner" });
            _factory.RollbackTransaction(inner);
            _factory.CommitTransaction(outer);
            Assert.Equal(Guid.Empty, addresses.GetById(lost.DSN).DSN);
            Assert.Equal("Outer", addresses.GetById(kept.DSN).Name);
        }

        [Fact]
        public void ActivitiesAreFilteredByTheirAccessControlList()
        {
            Guid user = Guid.NewGuid(), estate = Guid.NewGuid(), type = Guid.NewGuid();
            // The group's member list contains the test user as its second entry, so an activity
            // limited to this group must be visible to that user.
            var group = TestDatabase.Insert("Gruppen", "GruppenName, Mitglieder", "Makler", "U{" + Guid.NewGuid() + "};U{" + user + "}");
            var activities = _factory.GetActivityDao();
            foreach (var acl in new[] { null, "G{1}R", "U{" + user + "}", "G{" + group + "}", "U{" + Guid.NewGuid() + "}", "G{" + Guid.NewGuid() + "}" })
                activities.Save(new Activity { ActivityTypeDSN = type, EstateDSN = estate, Subject = acl ?? "open", AuthorityDescription = acl });
            activities.Save(new Activity { ActivityTypeDSN = Guid.NewGuid(), EstateDSN = estate, Subject = "other type" });

            var seen = activities.GetAllByLinkType(estate, ActivityLinkType.Estate, user, type).Select(a => a.Subject);
            // Both sides are sorted before comparing because the order of the returned activities
            // is not checked.
            Assert.Equal(new[] { "open", "G{1}R", "U{" + user + "}", "G{" + group + "}" }.OrderBy(s => s), seen.OrderBy(s => s));
        }
    }
}
