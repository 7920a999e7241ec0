/*
 * Narrows IDataRange to a typed range with T bounds and InRange checks against a T value or
 * another typed range.
 */
namespace BelteRel.Common.RangeManagement.Interfaces.Generics
{
    using BelteRel.Common.ComponentModel.Base;

    public interface IDataRange<T>
        : IDataRange
    {

        T Minimum { get; set; }

        T Maximum { get; set; }

        IRangeCompareResult InRange(
            T value);

        IRangeCompareResult InRange(
            IDataRange<T> rangeToCompare);
    }
}
