/*
 * Registers the range management factory under IRMFactory: GetRepoItem creates an RMFactory on its
 * first call and returns that same instance on every later call to this object.
 */
using BelteRel.Common.ComponentModel.Base;
using BelteRel.Common.RangeManagement.Interfaces;

namespace BelteRel.Common.RangeManagement.Internal
{
    internal class RMFactoryRegInfo : IRegInfo
    {
        #region ServiceLocatorPattern
        private IRepoItem _repoItem;

        IRepoItem IRegInfo.GetRepoItem()
        {
            if (_repoItem == null)
            {
                _repoItem = new RMFactory();
            }
            return _repoItem;
        }
        #endregion //ServiceLocatorIRegInfo

        #region IRegInfo
        System.Type IRegInfo.RepoItemType
        {
            get
            {
                return typeof(IRMFactory);
            }
        }
        #endregion //IRegInfo
    }
}
