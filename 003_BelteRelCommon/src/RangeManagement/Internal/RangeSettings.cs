/*
 * Sub-range list that keeps range settings in insertion order, and adding a setting makes this
 * list its owner. Minimum and Maximum scan all settings for the lowest lower bound and the highest
 * upper bound. FullRange turns the two into a new DataRange, which RangeManagement compares
 * against queried ranges.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BelteRel.Common.RangeManagement.Interfaces;

namespace BelteRel.Common.RangeManagement.Internal
{
    internal class RangeSettings : ISubRangeList
    {
        private List<IRangeSetting> _settings = new List<IRangeSetting>();

        void ISubRangeList.AddSetting(IRangeSetting setting)
        {
            // The back reference is set before the add. A setting already owned by another list is
            // repointed to this one, and adding the same setting twice keeps both entries.
            setting.SubRangeList = this;
            _settings.Add(setting);
        }
        
        object ISubRangeList.Minimum
        {
            get
            {
                object minVal = null;
                foreach (IRangeSetting setting in _settings)
                {
                    if ( minVal != null )
                    {
                        // All lower bounds must share one runtime type, for example all boxed
                        // doubles; mixing int and double throws here instead of comparing.
                        if (minVal.GetType() != setting.Range.Minimum.GetType())
                        {
                            throw new Exception("RangeSetting.Minimum Typen nicht vergleichbar");
                        }
                        if ((setting.Range.Minimum as IComparable).CompareTo(minVal) == -1)
                        {
                            minVal = setting.Range.Minimum;
                        }                        
                    }
                    else
                    {
                        minVal = setting.Range.Minimum;
                    }
                }
                return minVal;
            }
        }

        object ISubRangeList.Maximum
        {
            get
            {
                object maxVal = null;
                foreach (IRangeSetting setting in _settings)
                {
                    if (setting.Range.Maximum == null)
                    {
                        // Any setting without an upper bound makes the whole list unbounded, so
                        // null is returned at once and FullRange then throws.
                        return null;
                    }
                    if (maxVal != null)
                    {
                        if (maxVal.GetType() != setting.Range.Minimum.GetType())
                        {
                            throw new Exception("RangeSetting.Minimum Typen nicht vergleichbar");
                        }
                        // A null maximum, meaning unlimited, is returned before this comparison.
                        if ((setting.Range.Maximum as IComparable).CompareTo(maxVal) == 1)
                        {
                            maxVal = setting.Range.Maximum;
                        }
                    }
                    else
                    {
                        maxVal = setting.Range.Maximum;
                    }
                }
                return maxVal;
            }
        }
        #region ClloectionInterface
        IEnumerator<IRangeSetting> IEnumerable<IRangeSetting>.GetEnumerator()
        {
            return _settings.GetEnumerator() as IEnumerator<IRangeSetting>;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _settings.GetEnumerator();
        }  
        #endregion //ClloectionInterface

        IDataRange ISubRangeList.FullRange
        {
            get
            {
                var minVal = ((ISubRangeList)this).Minimum;
                var maxVal = ((ISubRangeList)this).Maximum;

                // Settings 0..5 and 10..20 give the full range 0..20, so the gap 5..10 still
                // counts as covered. An empty list gives null bounds and ends in the exception
                // below.
                if ((minVal != null) && (maxVal != null))
                {
                    return new DataRange(minVal, maxVal);
                }
                else
                {
                    throw new InvalidOperationException("RangeSettings.FullRange Minimal or Maximal is null");
                }
            }
        }
    }
}
