using System;

namespace BelteRel.DataObjects.CRM
{
    /// <summary>
    /// The phone numbers of an address as column ad.Telefon holds them: one line per number, the
    /// line's position giving its PhoneType, each line area code, number and comment split by tabs.
    /// </summary>
    public class PhoneNumbers
    {
        private string[] _lines;

        public static PhoneNumbers Parse(string obvaLixString)
        {
            return new PhoneNumbers { _lines = (obvaLixString ?? "").Replace("\r", "").Split(new[] { '\n' }, StringSplitOptions.None) };
        }

        public string ToObvaLixString()
        {
            return string.Join("\r\n", _lines);
        }
    }
}
