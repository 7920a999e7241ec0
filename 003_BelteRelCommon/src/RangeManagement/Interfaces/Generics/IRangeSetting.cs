/*
 * Re-declares Range and StepSize as typed, read-only members that hide the untyped, settable base
 * ones.
 */
namespace BelteRel.Common.RangeManagement.Interfaces.Generics
{
    using System;

    using BelteRel.Common.ComponentModel.Base;
    using System.Windows.Forms;

    public interface IRangeSetting<T, U>
        : IRangeSetting
    {
        new IDataRange<T> Range { get; }

        new U StepSize { get; }

    }
}
