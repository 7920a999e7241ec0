/*
 * Implements IRMFactory by creating the concrete range management objects: RangeSettings for
 * sub-range lists, plain or typed RangeSetting instances, and plain or typed DataRange instances.
 */
using BelteRel.Common.ComponentModel.Base;
using BelteRel.Common.RangeManagement;
using BelteRel.Common.RangeManagement.Generics;
using BelteRel.Common.RangeManagement.Interfaces;
using BelteRel.Common.RangeManagement.Interfaces.Generics;
using BelteRel.Common.RangeManagement.Internal.Generics;

namespace BelteRel.Common.RangeManagement.Internal
{

    /// <summary>
    /// AFactory für alle RangeManagementSupportClasses InterfaceObjects
    /// </summary>
    internal class RMFactory : IRMFactory
    {
        #region FactoryPattern
        private IDataRange CreateDataRange(object minimum, object maximum)
        {
            return new DataRange();
        }
        #endregion //FactoryPattern

        #region IRMFactory

        ISubRangeList IRMFactory.CreateSubRangeList()
        {
            return new RangeSettings();
        }

        IRangeSetting IRMFactory.CreateSetting()
        {
            return new RangeSetting();
        }

        IRangeSetting<T, U> IRMFactory.CreateSetting<T, U>(T minRange, T maxRange, U steps)
        {
            return new RangeSetting<T, U>(minRange, maxRange, steps);
        }

        IDataRange IRMFactory.CreateDataRange(object minimum, object maximum)
        {
            // Goes through the DataRange constructor, so a minimum of zero or below is marked as
            // not set, and a null or UnlimitedValueString maximum becomes unlimited.
            return new DataRange(minimum, maximum);
        }

        IDataRange<T> IRMFactory.CreateDataRange<T>(T minimum, T maximum)
        {
            return new BelteRel.Common.RangeManagement.Generics.DataRange<T>(minimum, maximum);
        }

        #endregion //IRMFactory
    }
}
