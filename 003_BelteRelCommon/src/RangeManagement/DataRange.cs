using System;
using System.ComponentModel;
using BelteRel.Common.RangeManagement.Generics;
using BelteRel.Common.RangeManagement.Interfaces;
using BelteRel.Common.RangeManagement.Interfaces.Generics;
using BelteRel.Common.RangeManagement.Internal;

namespace BelteRel.Common.RangeManagement
{
    public class DataRange : IDataRange
    {
        #region ConstVar
        /// <summary>
        /// Einheitlicher ValueString für unendliche Grenzen
        /// </summary>
        public const string UnlimitedValueString = @"1E+100";
        #endregion //ConstVar
               

        #region StatValuesAndOperations
        /// <summary>
        /// repräsentiert einen leeren Range
        /// </summary>
        public static DataRange Empty {  get { return new DataRange(); } }
        #endregion //StatValuesAndOperations

        #region SelfImplementedPropChanged
        private PropertyChangedEventHandler _propertyChanged;
        #endregion //SelfImplementedPropChanged

        #region MemberVar
        private object _minimum;
        private object _maximum;
        private string _input;
        private bool _minimumIsSet;
        private bool _maximumIsSet;
        /// <summary>
        /// Stays true for the parameterless constructor. Any constructor call with bounds, or any
        /// change to Minimum or Maximum, clears it, and nothing sets it back.
        /// </summary>
        private bool _isEmpty = true;
        #endregion //MemberVar


        #region CtorsDtor
        public DataRange(object minimum, object maximum, string input = "")
	    {
            Minimum = minimum;            
            if( (minimum != null) && (Convert.ToDouble(minimum) > 0))
            {
                MinimumIsSet = true;                
            }
            else
            {
                MinimumIsSet = false;                
            }

            // A null maximum, or one whose ToString() equals UnlimitedValueString, is stored as
            // null with MaximumIsSet false; InRange reads a null Maximum as double.MaxValue.
            if ((maximum != null) && (maximum.ToString() != UnlimitedValueString))
            {
                Maximum = maximum;
                MaximumIsSet = true;
            }
            else
            {
                Maximum = null;
                MaximumIsSet = false;
            }

            Input = input;
            // This is set explicitly because the Minimum and Maximum setters clear the flag only
            // on change. With a null minimum and an unlimited maximum neither value differs from
            // the initial null, so the flag would otherwise stay true.
            _isEmpty = false;

		}

        /// <summary>
        /// Standard Ctor, der einen leeren Range erstellt
        /// </summary>
        public DataRange()
        {
        }
        #endregion //CtorsDtor


        #region PropertyChangeSupport
        private void notifyPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so an unsubscribe on another thread between
            // the null check and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler changeHandler = _propertyChanged;
            if (changeHandler != null)
            {
                changeHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion //PropChanged

        #region IDataRange
        #region Props
        #region Input
        protected string Input
        {
            get
            {
                return _input;
            }
            set
            {
                if (value != _input)
                {
                    _input = value;                    
                    notifyPropertyChanged("Input");
                }
            }
        }
        #endregion //Input

        #region Minimum
        protected object Minimum
        {
            get
            {
                return _minimum;
            }
            set
            {
                // object != compares references, so an equal number in a new box still counts as a
                // change and raises PropertyChanged.
                if (value != _minimum)
                {
                    _minimum = value;
                    _isEmpty = false;
                    notifyPropertyChanged("Minimum");
                }
            }
        }
        #endregion //Minimum

        #region MinimumIsSet
        protected bool MinimumIsSet
        {
            get
            {
                return _minimumIsSet;
            }
            set
            {
                if (value != _minimumIsSet)
                {
                    _minimumIsSet = value;                    
                    notifyPropertyChanged("MinimumIsSet");
                }
            }
        }
        #endregion //MinimumIsSet

        #region Maximum
        protected object Maximum
        {
            get
            {
                return _maximum;
            }
            set
            {
                if (value != _maximum)
                {
                    _maximum = value;
                    _isEmpty = false;
                    notifyPropertyChanged("Maximum");
                }
            }
        }
        #endregion //Maximum

        #region MaximumIsSet
        protected bool MaximumIsSet
        {
            get
            {
                return _maximumIsSet;
            }
            set
            {
                if (value != _maximumIsSet)
                {
                    _maximumIsSet = value;                    
                    notifyPropertyChanged("MaximumIsSet");
                }
            }
        }
        #endregion //MaximumIsSet
        #endregion //Props

        #region Methods
        /// <summary>
        /// Tests one value against both bounds, with both ends included; a null Minimum converts to
        /// 0 and a null Maximum stands for double.MaxValue. Variance is the distance to the upper
        /// bound: range 10..20 and value 15 give in range with variance 5, and a value outside the
        /// range gives variance 0.
        /// </summary>
        protected IRangeCompareResult InRange(object value)
        {
            bool isInRange = false;
            double variance = 0.0d;
            double dVal = Convert.ToDouble(value);
            double dMin = Convert.ToDouble(Minimum);
            double dMax = double.MaxValue;
            if (Maximum != null)
            {
                dMax = Convert.ToDouble(Maximum);
            }
            isInRange = (dVal >= dMin) && (dVal <= dMax);
            if (isInRange)
            {
                variance = dMax - dVal;
            }
            return new RangeCompareResult(isInRange, variance);
        }

        /// <summary>
        /// Tests whether rangeToCompare lies inside this range. Its minimum must be at least this
        /// minimum and strictly below this maximum, and its maximum must not exceed this maximum
        /// unless it is unlimited. Variance adds the slack at both ends: this 0..100 and a target
        /// of 10..20 give (10-0)+(100-20)=90. Because of the strict check, a target that starts
        /// exactly at this maximum, such as 100..100, is not inside.
        /// </summary>
        protected IRangeCompareResult InRange(IDataRange rangeToCompare)
        {
            bool isInRange = true;
            double variance = 0.0d;
            double dMin = Convert.ToDouble(Minimum);
            double dMax = double.MaxValue;
            if (Maximum != null)
            {
                dMax = Convert.ToDouble(Maximum);
            }
            double dTargetRangMin = Convert.ToDouble(rangeToCompare.Minimum);
            double dTargetRangMax = double.MaxValue;
            if (rangeToCompare.Maximum != null)
            {
                dTargetRangMax = Convert.ToDouble(rangeToCompare.Maximum);
            }

            isInRange = (dTargetRangMin >= dMin) && (dTargetRangMin < dMax) && ((dTargetRangMax <= dMax) || (dTargetRangMax == double.MaxValue));
            if (isInRange)
            {
                variance = (dTargetRangMin - dMin) + (dMax - dTargetRangMax);
            }
            return new RangeCompareResult(isInRange, variance);
        }

        #endregion //Methods
        #endregion //IDataRange

        #region IDataRangeExplicitImplementation
        string IDataRange.Input
        {
            get
            {
                return Input;
            }

            set
            {
                Input = value;
            }
        }

        object IDataRange.Minimum
        {
            get
            {
                return Minimum;
            }
            set
            {
                Minimum = value;
            }
        }

        bool IDataRange.MinimumIsSet
        {
            get
            {
                return MinimumIsSet;
            }
            set
            {
                MinimumIsSet = value;
            }
        }

        object IDataRange.Maximum
        {
            get
            {
                return Maximum;
            }
            set
            {
                Maximum = value;
            }
        }

        bool IDataRange.MaximumIsSet
        {
            get
            {
                return MaximumIsSet;
            }
            set
            {
                MaximumIsSet = value;
            }
        }

        /// <summary>
        /// True only for a range built with the parameterless constructor whose bounds were never
        /// changed.
        /// </summary>
        bool IDataRange.IsEmpty
        {
            get
            {
                return _isEmpty;
            }
        }

        IRangeCompareResult IDataRange.InRange(object value)
        {
            return InRange(value);
        }

        IRangeCompareResult IDataRange.InRange(IDataRange rangeToCompare)
        {
            return InRange(rangeToCompare);
        }
        #endregion

        #region ClonableSupport
        /// <summary>
        /// Copies go through the two-argument constructor, so MinimumIsSet and MaximumIsSet are
        /// recomputed from the bounds and Input starts as an empty string.
        /// </summary>
        public IDataRange Clone()
        {
            if (!_isEmpty)
            {
                return new DataRange(Minimum, Maximum);
            }
            else
            {
                return new DataRange();
            }
        }

        object ICloneable.Clone()
        {
            if (!_isEmpty)
            {
                return new DataRange(Minimum, Maximum);
            }
            else
            {
                return new DataRange();
            }
        }
        #endregion //ClonableSupport

        #region SelfImplementedPropChanged
        /// <summary>
        /// Subscribers can only be added through INotifyPropertyChanged; notifyPropertyChanged
        /// raises the event to them.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                _propertyChanged += value;
            }
            remove
            {
                _propertyChanged -= value;
            }
        }
        #endregion //SelfImplementedPropChanged
    }
}
