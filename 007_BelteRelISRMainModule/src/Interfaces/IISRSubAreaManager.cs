/*
 * Creates the sub-areas for a main control and root node. GetAreaType maps an area type, selection
 * kind and view kind to a Type.
 */
using BelteRel.Common.ComponentModel.Base;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.MainModule.DataSet.Interfaces;
using System;

namespace BelteRel.ISR.MainModule.Interfaces
{
    public interface IISRSubAreaManager : IRepoItem
    {
        IISRSubArea[] CreateAreas(IISRMainControl control, ISRRootNode rootNode);

        Type GetAreaType(ISRAreaControlType areaType, ISRSelectionKind selectionKind, ISRViewKind viewKind);
    }
}
