/*
 * Declares no members of its own beyond those of IRepoItem.
 */
using BelteRel.Common.ComponentModel.Base;

namespace BelteRel.ISR.MainModule.DataSet.Interfaces
{
    public interface IDSTools : IRepoItem
    {
    }
}
