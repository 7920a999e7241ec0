/*
 * Registers range management under IRangeManagement: GetRepoItem creates a RangeManagement on its
 * first call and returns that instance afterwards, so every caller using the same object shares
 * one set of sub-range lists.
 */
using BelteRel.Common.ComponentModel.Base;
using BelteRel.Common.RangeManagement.Interfaces;
using BelteRel.Common.RangeManagement.Interfaces.Generics;
using BelteRel.Common.RangeManagement.Internal;
using BelteRel.Common.RangeManagement.Internal.Generics;

namespace BelteRel.Common.RangeManagement.Internal
{
    internal class RangeManagementRegInfo : IRegInfo
    {
        #region ServiceLocatorPattern
        private IRepoItem _repoItem;

        IRepoItem IRegInfo.GetRepoItem()
        {
            if (_repoItem == null)
            {
                _repoItem = new RangeManagement();
            }
            return _repoItem;
        }
        #endregion //ServiceLocatorIRegInfo

        #region IRegInfo
        System.Type IRegInfo.RepoItemType
        {
            get
            {
                return typeof(IRangeManagement);
            }
        }
        #endregion //IRegInfo
    }
}
