/*
 * Holds an array of ISubRangeList items that can be reset, added to, and searched by an IDataRange
 * or a current value.
 */
namespace BelteRel.Common.RangeManagement.Interfaces
{
    using BelteRel.Common.ComponentModel.Base;
    using System.Windows.Forms;
    using BelteRel.Common.RangeManagement.Interfaces.Generics;

    public interface IRangeManagement : IRepoItem
    {
        void ResetRanges();

        void AddSubRangeList(
            ISubRangeList subRangeList);

        ISubRangeList FindSubRangeList(
            IDataRange range);

        ISubRangeList FindSubRangeList(
            object currentValue);

        /// <summary>
        /// The generic search takes a typed current value and returns the typed list, sparing a
        /// cast from the object overload.
        /// </summary>
        ISubRangeList<T, U> FindSubRangeList<T, U>(
            T currentValue);

        ISubRangeList[] SubRangeLists { get; }

    }
}
