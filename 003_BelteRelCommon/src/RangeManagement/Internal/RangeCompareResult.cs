/*
 * Immutable pair returned by DataRange.InRange. It holds whether the tested value or range fits,
 * and the Variance, which is smaller for a tighter fit and which RangeManagement uses to pick the
 * best sub-range list.
 */
using BelteRel.Common.RangeManagement.Interfaces;

namespace BelteRel.Common.RangeManagement.Internal
{
    internal struct RangeCompareResult : IRangeCompareResult
    {
        private bool _isInRange;
        private double _variance;

        public RangeCompareResult(bool isInRange, double variance)
        {
            _isInRange = isInRange;
            _variance = variance;
        }

        bool IRangeCompareResult.IsInRange
        {
            get
            {
                return _isInRange;
            }
        }

        double IRangeCompareResult.Variance
        {
            get
            {
                return _variance;
            }
        }
    }        
}
