/*
 * Enumerates its IRangeSetting items, takes new ones through AddSetting, and exposes Minimum,
 * Maximum and FullRange.
 */
namespace BelteRel.Common.RangeManagement.Interfaces
{
    using System.Collections;
    using System.Collections.Generic;

    using BelteRel.Common.ComponentModel.Base;
    using System.Windows.Forms;

    public interface ISubRangeList : IEnumerable<IRangeSetting>
    {
        void AddSetting(
            IRangeSetting setting);

        object Minimum { get; }

        object Maximum { get; }

        IDataRange FullRange { get; }

    }
}
