using BelteRel.Common.ComponentModel.Base;
using BelteRel.Common.ComponentModel.Interfaces;
using BelteRel.ISR.Common.ComponentModel.Base;
using BelteRel.ISR.Common.ComponentModel.Interfaces;
using BelteRel.ISR.Common.Definitions.Base;
using BelteRel.ISR.Common.Definitions.Interfaces;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.Common.Meta.Model;
using BelteRel.ISR.Common.Meta.Serializer;
using BelteRel.ISR.Common.Meta.ViewModel;
using BelteRel.ISR.MainModule.ComponentModel.Attributes;
using BelteRel.ISR.MainModule.DataSet.Interfaces;
using System;

namespace BelteRel.ISR.MainModule.Interfaces
{
    /// <summary>
    /// Creates the sub-areas and resolves which area class to use.
    /// </summary>
    public interface IISRSubAreaManager : IRepoItem
    {
        IISRSubArea[] CreateAreas(IISRMainControl control, ISRRootNode rootNode);

        /// <summary>
        /// The area class depends on the selection kind and the view kind together, not on the area
        /// type alone.
        /// </summary>
        Type GetAreaType(ISRAreaControlType areaType, ISRSelectionKind selectionKind, ISRViewKind viewKind);
    }
}
