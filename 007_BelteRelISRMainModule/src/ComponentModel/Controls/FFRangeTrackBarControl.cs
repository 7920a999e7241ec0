/*
 * A range track bar whose integer thumb positions stand for double values taken from an outer list
 * of stepped sub-ranges. setOuterRange builds the position-to-value table, setInnerRange turns an
 * IDataRange into thumb positions, and convertToDataRange turns positions back into a DataRange.
 * An outer range has to be assigned before any inner range, or setInnerRange throws. While the
 * thumbs move, InnerRangeChange carries each intermediate range, and InnerRangeChanged fires on
 * mouse-up once the range differs from the last one reported. IsEditValueChanged tracks whether
 * the last reported range differs from the original one.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using BelteRel.Common.RangeManagement;
using BelteRel.Common.RangeManagement.Interfaces;
using System.Collections.Generic;
using BelteRel.Common.EvArgs;

#endregion

namespace BelteRel.ISR.MainModule.ComponentModel.Controls
{
    public class FFRangeTrackBarControl : RangeTrackBarControl, INotifyPropertyChanged
    {
        #region Constructor
        /// <summary>
        /// Wires the mouse-up commit and the per-edit notification.
        /// </summary>
        public FFRangeTrackBarControl()
        {
            InitializeComponent();
            MouseUp += mouseUp;
            EditValueChanged += editValueChanged;
        }
#endregion

        #region Member
        /// <summary>
        /// Maps thumb position to value: positions start at 1, and the highest position holds
        /// double.MaxValue as an open upper end.
        /// </summary>
        private readonly Dictionary<int, double> _matchDict = new Dictionary<int, double>();
        
        /// <summary>
        /// The range most recently assigned or committed on mouse-up; mouseUp compares against it
        /// so that unchanged releases raise nothing.
        /// </summary>
        private IDataRange _lastNotifiedValue;
        
        /// <summary>
        /// The baseline that IsEditValueChanged and ResetInnerRangeToOrg refer to; it stays null
        /// until a range is set with the original flag.
        /// </summary>
        private IDataRange _orgValue;

        private ISubRangeList _outerRange;
        
        private IDataRange _innerRange;
        
        /// <summary>
        /// When an inner bound falls between table values, the thumb snaps to the next higher
        /// position and the exact bound is kept here, so converting back at that same position
        /// returns the exact value instead of the table value.
        /// </summary>
        private int _fixedMinIndex = -1;
        
        private object _fixedMinValue;
        
        private int _fixedMaxIndex = -1;
        
        private object _fixedMaxValue;

        private IContainer components;

        #endregion

        #region Event Handling

        private void editValueChanged(object sender, System.EventArgs e)
        {
            // Until an original range exists, edits raise no InnerRangeChange.
            if (_orgValue == null)
                return;
            
            updateIsEditValueChangedProperty();

            var tbr = (TrackBarRange)EditValue;
            var tempDataRage = convertToDataRange(tbr);
            notifyInnerRangeChange(tempDataRage);
        } 
        
        private void mouseUp(object sender, MouseEventArgs e)
        {
            var tbr = (TrackBarRange)EditValue;
            var tempDataRage = convertToDataRange(tbr);
            if (_lastNotifiedValue != null && tempDataRage != null)
            {
                // Equals comes from the IDataRange implementation, so the comparison goes by its
                // rules, not by reference.
                if (!tempDataRage.Equals(_lastNotifiedValue))
                {
                    _lastNotifiedValue = tempDataRage;
                    IsEditValueChanged = true;
                    _innerRange = tempDataRage;
                    _lastNotifiedValue = tempDataRage;
                    notifyInnerRangeChanged();
                }
            }
        }
        private void notifyPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed after the null check cannot cause
            // a null call.
            var temp = PropertyChanged;
            if (temp != null)
            {
                temp(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Helper Methods

        private IDataRange convertToDataRange(TrackBarRange tbr)
        {
            var min = tbr.Minimum;
            var max = tbr.Maximum;
            // A position not in the table, such as 0 before an outer range exists, yields 0.
            var minValue = 0.0;
            var maxValue = 0.0;

            if (_matchDict.ContainsKey(min))
            {
                // A stored exact value is used only while the thumb still sits at the position it
                // was snapped to.
                if (_fixedMinValue != null && _fixedMinIndex == min)
                {
                    minValue = Convert.ToDouble(_fixedMinValue);
                }
                else
                {
                    minValue = _matchDict[min];
                }
            }
            if (_matchDict.ContainsKey(max))
            {
                if (_fixedMaxValue != null && _fixedMaxIndex == max)
                {
                    maxValue = Convert.ToDouble(_fixedMaxValue);
                }
                else
                {
                    maxValue = _matchDict[max];
                }
            }                        
            if (_matchDict.ContainsKey(min))
            {
                // The last position is the double.MaxValue sentinel, so a minimum placed there
                // takes the previous value; with the table {1:0, 2:5, 3:10, 4:MaxValue}, minimum 4
                // gives 10.
                if (_matchDict.Count == min)
                {
                    minValue = _matchDict[min - 1];
                }
            }
            // Keeps the result ordered, for example when the fixed minimum exceeds the maximum's
            // table value.
            if (minValue > maxValue)
            {
                minValue = maxValue;
            }

            //Unendlichkeit auf Max setzen
            if (_innerRange != null)
            {
                // An inner range without a maximum stays open-ended while the upper thumb is on
                // the sentinel position, so a null maximum is returned rather than
                // double.MaxValue.
                if (!_innerRange.MaximumIsSet)
                {
                    if (tbr.Maximum == _matchDict.Count)
                    {
                        return new DataRange(minValue, null, "");
                    }
                }
            }
                        
            return new DataRange(minValue, maxValue, "");
        }
        /// <summary>
        /// Rebuilds the table from scratch; any inner range set earlier still refers to old
        /// positions until it is set again.
        /// </summary>
        private void setOuterRange(ISubRangeList outerRange)
        {
            _matchDict.Clear();
            // With a null outer range, the bar keeps this placeholder range of 0 to 1 and an empty
            // table.
            Properties.Minimum = 0;
            Properties.Maximum = 1;
            _outerRange = outerRange;
            if (outerRange != null)
            {
                int i = 1;
                double from = -1;
                double to = -1;
                foreach (IRangeSetting item in outerRange)
                {
                    // -1 means no value has been taken yet, so only the first setting's minimum is
                    // added; later settings keep stepping from where the previous one stopped.
                    if (from == -1)
                    {
                        from = Convert.ToDouble(item.Range.Minimum);
                        _matchDict.Add(i, from);
                        i++;
                    }
                    // For a setting with minimum 0, maximum 10 and step 5, this adds 5 and 10 at
                    // positions 2 and 3 and stops when 15 would exceed 10.
                    while (true)
                    {
                        to = from + Convert.ToDouble(item.StepSize);
                        if (to > Convert.ToDouble(item.Range.Maximum))
                            break;
                        from = to;
                        _matchDict.Add(i, from);
                        i++;
                    }
                }
                // After that example, the sentinel goes to position 4 and the bar spans 1 to 4.
                _matchDict.Add(i, double.MaxValue);
                i++;
                Properties.Minimum = 1;
                Properties.Maximum = i - 1;
            }
        }
        private void setInnerRange(IDataRange innerRange, bool updateOrgValue)
        {                        
            if (innerRange == null)
                return;
            _lastNotifiedValue = innerRange;
            if (updateOrgValue)
            {
                _orgValue = innerRange;
            }
            // The flag is updated here, before the outer range is checked below.
            updateIsEditValueChangedProperty();
            
            if (_outerRange == null)
            {
                throw new InvalidOperationException("setInnerRange(IDataRange innerRange) without outerRange");
            }

            _innerRange = innerRange;
            int minIndex = -1;
            int maxIndex = -1;
            double max = Convert.ToDouble(innerRange.Maximum);
            double min = Convert.ToDouble(innerRange.Minimum);
            // Looks for the first entry that equals or exceeds each bound; the maximum is searched
            // only once a minimum position has been found, which can happen in the same iteration.
            foreach (var keyPair in this._matchDict)
            {
                if (minIndex == -1)
                {
                    if (keyPair.Value.Equals(min))
                    {
                        minIndex = keyPair.Key;
                        _fixedMinIndex = -1;
                        _fixedMinValue = null;
                    }
                    else if (keyPair.Value > min)
                    {
                        minIndex = keyPair.Key;
                        _fixedMinIndex = minIndex;
                        _fixedMinValue = min;
                    }
                }

                if (maxIndex == -1 && minIndex > -1)
                {
                    // A missing maximum puts the upper thumb on the sentinel position, the table's
                    // highest key.
                    if (innerRange.Maximum == null)
                    {
                        maxIndex = _matchDict.Count;
                    }
                    else
                    {
                        // A maximum of 0 always maps to the first position.
                        if (max == 0)
                        {
                            maxIndex = 1;
                        }
                        else if (keyPair.Value.Equals(max))
                        {
                            maxIndex = keyPair.Key;
                            _fixedMaxIndex = -1;
                            _fixedMaxValue = null;
                        }
                        else if (keyPair.Value > max)
                        {
                            maxIndex = keyPair.Key;
                            _fixedMaxIndex = maxIndex;
                            _fixedMaxValue = max;
                        }
                    }
                }
            }
            var tbr = new TrackBarRange();
            if (minIndex > -1)
            {
                tbr.Minimum = minIndex;
            }
            if (maxIndex > -1)
            {
                tbr.Maximum = maxIndex;
            }            
            // Assigning EditValue raises editValueChanged, so an InnerRangeChange follows once an
            // original range exists.
            EditValue = tbr;
        }
        private void notifyInnerRangeChanged()
        {
            var evCall = InnerRangeChanged;
            if (evCall != null)
            {
                evCall(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Unlike notifyInnerRangeChanged, this carries the range itself in the event arguments.
        /// </summary>
        private void notifyInnerRangeChange(IDataRange range)
        {
            var evCall = InnerRangeChange;
            if (evCall != null)
            {
                evCall(this, new FFDataRangeEventArgs(range));
            }
        }
        #endregion

        #region Overrides
        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();

            // The flag only means something relative to an original range, so it is left alone
            // until one exists.
            if (_orgValue == null)
                return;

            updateIsEditValueChangedProperty();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Public Methodes
        /// <summary>
        /// Goes through the InnerRange setter, so the original stays the same and
        /// IsEditValueChanged drops back to false.
        /// </summary>
        public void ResetInnerRangeToOrg()
        {
            if (_orgValue == null)
            {
                throw new InvalidOperationException("ResetToOrg -> _orgValue=null");
            }
            InnerRange = _orgValue;
        }
#endregion

        #region IsEditValueChanged

        private bool _IsEditValueChanged;

        /// <summary>
        /// The flag is false when nothing has been reported yet or when the last reported range
        /// equals the original; otherwise it is true.
        /// </summary>
        private void updateIsEditValueChangedProperty()
        {
            if (_lastNotifiedValue == null)
            {
                IsEditValueChanged = false;
                return;
            }

            var a = _lastNotifiedValue;
            var b = _orgValue;
            if (a.Equals(b))
            {
                IsEditValueChanged = false;
                return;
            }
            IsEditValueChanged = true;
                                    
        }

        #endregion

        #region Properties
        public ISubRangeList OuterRange
        {
            get { return _outerRange; }
            set
            {
                setOuterRange(value);
            }
        }
        /// <summary>
        /// The setter always also makes the given range the new original.
        /// </summary>
        public IDataRange InnerRange
        {
            get { return _innerRange; }
            set
            {
                setInnerRange(value,true);
            }
        }
        /// <summary>
        /// if (!setAsOrgValue) InnerRange is only changed
        /// </summary>
        /// <param name="innerRange"></param>
        /// <param name="setAsOrgValue"></param>
        public void SetInnerRange(IDataRange innerRange,bool setAsOrgValue)
        {
            setInnerRange(innerRange, setAsOrgValue);
        }
        
        public bool IsEditValueChanged
        {
            get
            {
                return _IsEditValueChanged;
            }
            // PropertyChanged is raised only when the value really flips.
            private set
            {
                if (_IsEditValueChanged != value)
                {
                    _IsEditValueChanged = value;
                    notifyPropertyChanged("IsEditValueChanged");
                }
            }
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised on mouse-up when the released range differs from the last reported one.
        /// </summary>
        public event EventHandler<EventArgs> InnerRangeChanged;
        /// <summary>
        /// Raised for each edit value change once an original range exists, including the change
        /// made by setInnerRange.
        /// </summary>
        public event EventHandler<FFDataRangeEventArgs> InnerRangeChange;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
