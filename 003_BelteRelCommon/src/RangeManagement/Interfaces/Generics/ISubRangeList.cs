/*
 * Adds typed members to ISubRangeList: AddSetting accepts an IRangeSetting<T, U>, and GetSetting
 * returns the setting for an IDataRange<T>.
 */
namespace BelteRel.Common.RangeManagement.Interfaces.Generics
{
    using BelteRel.Common.ComponentModel.Base;
    using System.Windows.Forms;

    /// <summary>
    /// Interface to access one type
    /// </summary>
    public interface ISubRangeList<T, U>
        : ISubRangeList
    {
        void AddSetting(
            IRangeSetting<T, U> setting);

        IRangeSetting<T, U> GetSetting(
            IDataRange<T> range);
    }
}
