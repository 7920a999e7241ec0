using System;
using System.Linq;

namespace BelteRel.Common.Tools
{
    public static class StringTools
    {
        /// <summary>
        /// The texts that are not empty, joined by separator: (", ", "Acme", "") gives "Acme".
        /// </summary>
        public static string ConcatinateStrings(string separator, string first, string second)
        {
            return String.Join(separator, new[] { first, second }.Where(text => !String.IsNullOrEmpty(text)));
        }

        /// <summary>
        /// The text without control characters such as line breaks and tabs.
        /// </summary>
        public static string RemoveSpecialChars(string text)
        {
            return new string((text ?? "").Where(c => !Char.IsControl(c)).ToArray());
        }

        /// <summary>
        /// The text cut to length characters, the last three being "..." when it was longer.
        /// </summary>
        public static string shortString(string text, int length)
        {
            return text == null || text.Length <= length ? text : text.Substring(0, length - 3) + "...";
        }
    }
}
