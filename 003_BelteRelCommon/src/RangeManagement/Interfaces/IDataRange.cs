/*
 * Describes an untyped range with object Minimum and Maximum, flags telling whether each bound is
 * set, and an Input string. InRange checks a value or another range and returns an
 * IRangeCompareResult. It raises property changes and declares its own Clone returning IDataRange.
 */
namespace BelteRel.Common.RangeManagement.Interfaces
{
    using System;

    using BelteRel.Common.ComponentModel.Base;
    using System.Windows.Forms;

    using System.ComponentModel;

    public interface IDataRange : ICloneable, INotifyPropertyChanged
    {
        string Input { get; set; }

        bool MinimumIsSet { get; set; }
        object Minimum { get; set; }

        bool MaximumIsSet { get; set; }
        object Maximum { get; set; }

        bool IsEmpty { get; }

        IRangeCompareResult InRange(
            object value);

        IRangeCompareResult InRange(
            IDataRange rangeToCompare);

        /// <summary>
        /// This hides ICloneable.Clone with a typed return, so callers get an IDataRange without
        /// casting.
        /// </summary>
        IDataRange Clone();
    }
}
