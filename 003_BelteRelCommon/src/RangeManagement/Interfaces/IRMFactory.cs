/*
 * Creates range management objects. Settings and data ranges come in untyped and generic
 * overloads, while sub-range lists come only untyped.
 */
namespace BelteRel.Common.RangeManagement.Interfaces
{
    using BelteRel.Common.ComponentModel.Base;
    using System.Windows.Forms;
    using BelteRel.Common.RangeManagement.Interfaces.Generics;

    public interface IRMFactory : IRepoItem
    {
        ISubRangeList CreateSubRangeList();

        IRangeSetting CreateSetting();

        /// <summary>
        /// The generic CreateSetting takes the range bounds and the step size directly instead of a
        /// prepared IDataRange.
        /// </summary>
        IRangeSetting<T, U> CreateSetting<T, U>(T minRange, T maxRange, U steps);

        IDataRange CreateDataRange(
         object minimum,
         object maximum);

        IDataRange<T> CreateDataRange<T>(
         T minimum,
         T maximum);
    }
}
