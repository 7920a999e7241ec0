using BelteRel.Solution.Classic.Interop;
using BelteRel.Solution.Classic.Interop.Utilities;
using Xunit;

namespace BelteRel.Tests
{
    public class InteropTests
    {
        [Fact]
        public void CryptStringIsUndoneByDeCryptStringWithTheSameKey()
        {
            var secret = "Geheim 123!";

            var crypted = CodingStringBelteRel.CryptString(secret);

            Assert.NotEqual(secret, crypted);
            Assert.Equal(secret, CodingStringBelteRel.DeCryptString(crypted));
            Assert.Equal(secret, CodingStringBelteRel.DeCryptString(CodingStringBelteRel.CryptString(secret, 4711), 4711));
            Assert.NotEqual(secret, CodingStringBelteRel.DeCryptString(crypted, 4711));
        }

        [Fact]
        public void PhoneNumbersReadsEachLineIntoTheSlotOfItsType()
        {
            var phones = new PhoneNumbers("0711\t123456\tBüro\r\n\r\n0043 1\t555\tHandy", "CH");

            var office = phones.GetPhoneNumberItem(PhoneNumbers.PhoneType.Office);
            Assert.Equal("+41(711)", office.Prefix);
            Assert.Equal("123456", office.Number);
            Assert.Equal("Büro", office.Description);
            Assert.Equal("+43(1)", phones.GetPhoneNumberItem(PhoneNumbers.PhoneType.CellPhone).Prefix);
            Assert.Equal("", phones.GetPhoneNumberItem(PhoneNumbers.PhoneType.OfficeSecretary).Prefix);
            Assert.Null(phones.GetPhoneNumberItem(PhoneNumbers.PhoneType.Home));

            Assert.Equal("+41(711)\t123456\tBüro\r\n\t\t\r\n+43(1)\t555\tHandy\r\n\r\n\r\n\r\n\r\n\r\n", phones.ToString());
            Assert.Equal("+41(711) 123456 Büro\r\n+43(1) 555 Handy", phones.ToPhoneNoteString());
        }

        [Fact]
        public void PhoneNumbersFTSplitsCountryPrefixAndNumber()
        {
            var phones = new PhoneNumbers("+49 (0711)\t12345\tFax\n07111234567", "DEU", true);

            var first = phones.GetPhoneNumberItem(PhoneNumbers.PhoneType.Office);
            Assert.Equal("+49", first.CountryCode);
            Assert.Equal("711", first.Prefix);
            Assert.Equal("12345", first.Number);
            var second = phones.GetPhoneNumberItem(PhoneNumbers.PhoneType.OfficeSecretary);
            Assert.Equal("+49", second.CountryCode);
            Assert.Equal("711", second.Prefix);
            Assert.Equal("1234567", second.Number);
            Assert.Equal("+49 (711)\t12345\tFax\r\n\r\n+49 (711)\t1234567\t", phones.ToPhoneNoteStringFT());
        }

        [Fact]
        public void PhoneNumberUsesGermanyWithoutACountry()
        {
            var phone = new PhoneNumber("030/1234/Zentrale");

            Assert.Equal("+49(30)", phone.Prefix);
            Assert.Equal("1234", phone.Number);
            Assert.Equal("Zentrale", phone.Description);
            Assert.Equal("+49(30) 1234 Zentrale", phone.ToString());
            Assert.Equal("+49(123)", new PhoneNumber("123\t45").Prefix);
        }
    }
}
