namespace BelteRel.Solution.Classic.Library
{
    public static class Constants
    {
        /// <summary>
        /// Field types by their FLDART.TYP code.
        /// </summary>
        public enum fieldType { Option = 0, Currency = 1, NumberDecimal = 2, DateTime = 5, Address = 7 }
    }
}
