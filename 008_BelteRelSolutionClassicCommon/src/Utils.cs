using System;
using System.Globalization;

using BelteRel.DAL.MSSQL.ObvaLix;

namespace BelteRel.Solution.Classic.Common
{
    public static class Utils
    {
        public static string chiffre(string a, int maschnr) => FFCryptConverter.chiffre(a, maschnr);

        /// <summary>
        /// A field value as text; null and DBNull give "".
        /// </summary>
        public static string ToSafeString(object obj) => Convert.ToString(obj);

        public static string k(object obj) => ToSafeString(obj);

        public static int ToSafeInt(object obj) => int.TryParse(ToSafeString(obj), out int i) ? i : 0;

        /// <summary>
        /// True when the text reads as a number in the current culture ("7", "1,5"); "" and "a" are not.
        /// </summary>
        public static bool IsNumeric(string value) => double.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out _);
    }
}
