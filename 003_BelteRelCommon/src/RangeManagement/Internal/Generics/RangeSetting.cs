/*
 * Typed range setting. The constructor converts both bounds to double, stores them in a new
 * non-generic DataRange and keeps the step size as an object. Its explicit Range and StepSize
 * members replace those of the base RangeSetting for IRangeSetting, while SubRangeList is still
 * served by the base.
 */
using BelteRel.Common.RangeManagement.Generics;
using BelteRel.Common.RangeManagement.Interfaces;
using BelteRel.Common.RangeManagement.Interfaces.Generics;
using System;
using BelteRel.Common.RangeManagement;

namespace BelteRel.Common.RangeManagement.Internal.Generics
{
    internal class RangeSetting<T,U> : RangeSetting, IRangeSetting<T,U>
    {
        #region MemberVar
        private object _stepSize;
        private IDataRange _range;
        #endregion //MemberVar

        #region Ctors
        public RangeSetting(T minVal, T maxVal, U stepSize)
	    {
            IDataRange range = new DataRange();
            // Setting the bounds through IDataRange clears the range's empty flag but leaves
            // MinimumIsSet and MaximumIsSet false, and the stored bounds are boxed doubles
            // whatever T is.
            range.Minimum = Convert.ToDouble(minVal);
            range.Maximum = Convert.ToDouble(maxVal);
            _range = range;
            _stepSize = stepSize;
		}
        #endregion //Ctors

        #region IRangeSetting
        object IRangeSetting.StepSize
        {
            get
            {
                return _stepSize;
            }

            set
            {
                _stepSize = value;
            }
        }
        #endregion //IRangeSetting

        #region IRangeSetting<T,U>
        IDataRange<T> IRangeSetting<T, U>.Range
        {
            get
            {
                return (IDataRange<T>)_range;
            }
        }

        U IRangeSetting<T,U>.StepSize
        {
            get
            {
                // Unboxes to U, so a step size assigned through IRangeSetting.StepSize must be
                // exactly a U or this getter throws InvalidCastException.
                return (U)_stepSize;
            }
        }

        IDataRange IRangeSetting.Range
        {
            get
            {
                return _range;
            }

            set
            {
                _range = value;
            }
        }
        #endregion //IRangeSetting<T,U>
    }
}
