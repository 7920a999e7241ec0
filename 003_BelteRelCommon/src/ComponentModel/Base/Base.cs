using System;

namespace BelteRel.Common.ComponentModel.Base
{
    /// <summary>
    /// An item the registry hands out.
    /// </summary>
    public interface IRepoItem { }

    /// <summary>
    /// Registers one item: FFRegistry finds each implementing class and keys it by RepoItemType.
    /// </summary>
    public interface IRegInfo
    {
        IRepoItem GetRepoItem();
        Type RepoItemType { get; }
    }
}
