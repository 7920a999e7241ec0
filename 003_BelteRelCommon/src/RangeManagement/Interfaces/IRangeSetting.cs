/*
 * Pairs an untyped data range with a step size and a reference to an ISubRangeList, all three
 * settable.
 */
namespace BelteRel.Common.RangeManagement.Interfaces
{
    using System;

    using BelteRel.Common.ComponentModel.Base;
    using System.Windows.Forms;

    public interface IRangeSetting
    {
        ISubRangeList SubRangeList { get; set; }

        IDataRange Range { get; set; }

        object StepSize { get; set; }

    }
}
