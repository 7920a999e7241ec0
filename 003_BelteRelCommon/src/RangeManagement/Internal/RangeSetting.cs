/*
 * Plain holder for one setting's range, step size and owning sub-range list, reachable only
 * through IRangeSetting; all three start null until assigned.
 */
using BelteRel.Common.RangeManagement.Interfaces;

namespace BelteRel.Common.RangeManagement.Internal
{
    internal class RangeSetting : IRangeSetting
    {
        #region Constructor
        public RangeSetting()
        {
        }
        #endregion //Constructor


        #region IRangeSetting
        IDataRange IRangeSetting.Range
        {
            get;
            set;
        }

        object IRangeSetting.StepSize
        {
            get;
            set;
        }

        ISubRangeList IRangeSetting.SubRangeList
        {
            get;
            set;
        }
        #endregion //IRangeSetting
    }
}
