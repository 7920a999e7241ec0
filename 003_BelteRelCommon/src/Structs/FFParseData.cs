namespace BelteRel.Common.Structs
{
    /// <summary>
    /// A parsed input: the text as entered, its from/to parts and their numbers.
    /// </summary>
    public struct FFParseData
    {
        public FFParseData(string input, string fromInput, string toInput, double fromNumber, double toNumber)
        {
            Input = input;
            FromInput = fromInput;
            ToInput = toInput;
            FromNumber = fromNumber;
            ToNumber = toNumber;
        }

        public string Input { get; private set; }
        public string FromInput { get; private set; }
        public string ToInput { get; private set; }
        public double FromNumber { get; private set; }
        public double ToNumber { get; private set; }
    }
}
