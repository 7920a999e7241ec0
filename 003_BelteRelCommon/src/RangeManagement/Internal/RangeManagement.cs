/*
 * Holds the registered sub-range lists and finds the one whose full range best contains a value or
 * a range. Adding and clearing lists happen under _threadLock, and SubRangeLists returns a copied
 * array. A lookup tests every list's FullRange with DataRange.InRange and keeps the list with the
 * smallest Variance.
 */
using System;
using System.Collections.Generic;
using BelteRel.Common.ComponentModel.Base;
using BelteRel.Common.RangeManagement.Interfaces;
using BelteRel.Common.RangeManagement.Interfaces.Generics;
using BelteRel.Common.RangeManagement.Internal;
using BelteRel.Common.RangeManagement.Internal.Generics;

namespace BelteRel.Common.RangeManagement.Internal
{
    internal class RangeManagement : IRangeManagement
    {
        private object _threadLock = new object();
        private List<ISubRangeList> _settingsList = new List<ISubRangeList>();

        void IRangeManagement.ResetRanges()
        {
            lock (_threadLock)
            {
                _settingsList.Clear();                
            }
        }

        void IRangeManagement.AddSubRangeList(ISubRangeList settings)
        {
            lock (_threadLock)
            {
                _settingsList.Add(settings);
            }
        }

        ISubRangeList IRangeManagement.FindSubRangeList(IDataRange range)
        {
            List<Tuple<ISubRangeList, IRangeCompareResult>> foundHitList = new List<Tuple<ISubRangeList, IRangeCompareResult>>();
            // FullRange is computed for every list and throws InvalidOperationException when a
            // list is empty or holds a setting without a maximum; that exception leaves this
            // method.
            foreach (ISubRangeList settings in _settingsList)
            {
                IRangeCompareResult compareResult = settings.FullRange.InRange(range);
                if (compareResult.IsInRange)
                {
                    foundHitList.Add(new Tuple<ISubRangeList, IRangeCompareResult>(settings, compareResult));
                }
            }
            ISubRangeList foundSettings = null;
            IRangeCompareResult lastCompareResult = null;
            foreach (var hit in foundHitList)
            {
                // The strict comparison keeps the first of equal candidates. Lists covering 0..100
                // and 0..20 with the range 5..10 give variances 95 and 15, so the 0..20 list wins;
                // null is returned when no list contains the range.
                if ((lastCompareResult == null) || (lastCompareResult.Variance > hit.Item2.Variance))
                {
                    foundSettings = hit.Item1;
                    lastCompareResult = hit.Item2;
                }
            }
            return foundSettings;
        }

        ISubRangeList IRangeManagement.FindSubRangeList(object currentValue)
        {
            // The value is wrapped as the range value..value. InRange needs the target minimum to
            // lie below a list's maximum, so a value equal to the maximum, such as 100 for a
            // 0..100 list, finds no list.
            return (this as IRangeManagement).FindSubRangeList(new DataRange(currentValue, currentValue));
        }

        ISubRangeList[] IRangeManagement.SubRangeLists
        {
            get
            {
                return _settingsList.ToArray();
            }
        }

        #region Generics
        ISubRangeList<T, U> IRangeManagement.FindSubRangeList<T, U>(T currentValue)
        {
            throw new NotSupportedException();
        }
        #endregion //Generics
    }
}
