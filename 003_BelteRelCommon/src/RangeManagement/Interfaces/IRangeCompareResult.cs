/*
 * Carries the outcome of an InRange check: whether it is inside, plus a double Variance.
 */
namespace BelteRel.Common.RangeManagement.Interfaces
{
    using BelteRel.Common.ComponentModel.Base;
    using System.Windows.Forms;

    public interface IRangeCompareResult
    {
        bool IsInRange { get; }

        double Variance { get; }

    }
}
