/*
 * Supplies an empty IDSTools implementation and its registration object. DSToolsRegInfo creates
 * the DSTools instance on the first GetRepoItem call, returns that same instance afterwards, and
 * reports IDSTools as its type.
 */
using BelteRel.Common.ComponentModel;
using BelteRel.Common.ComponentModel.Base;
using BelteRel.Common.Data;
using BelteRel.Common.Nodes;
using BelteRel.Common.Nodes.Interfaces;
using BelteRel.ISR.MainModule.DataSet.Interfaces;
using System;
using System.Data.SqlClient;

namespace BelteRel.ISR.MainModule.DataSet.Internal
{
    internal class DSTools : IDSTools, IRepoItem
    {
    }

    internal class DSToolsRegInfo : IRegInfo
    {
        private IDSTools _repoItem;

        IRepoItem IRegInfo.GetRepoItem()
        {
            if (_repoItem == null)
                _repoItem = new DSTools();

            return _repoItem;
        }

        Type IRegInfo.RepoItemType
        {
            get { return typeof(IDSTools); }
        }
    }
}
