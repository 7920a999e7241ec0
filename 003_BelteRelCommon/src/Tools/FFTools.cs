using System;

namespace BelteRel.Common.Tools
{
    public static class FFTools
    {
        /// <summary>
        /// The Guid as the host writes it: braced and upper case.
        /// </summary>
        public static string FFGuid(this Guid guid)
        {
            return guid.ToString("B").ToUpper();
        }
    }

    public class ArraySizeRegion
    {
        public ArraySizeRegion(int step)
        {
            Step = step;
        }

        public int Step { get; private set; }
    }

    public static class ArrayTools
    {
        /// <summary>
        /// The step by which an array of this length grows: 4 up to 16 items, then half its length.
        /// </summary>
        public static ArraySizeRegion GetSizeRegion(int length)
        {
            return new ArraySizeRegion(length < 16 ? 4 : length / 2);
        }
    }
}
