using System;
using BelteRel.Common.ComponentModel.Base;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.MainModule.Interfaces;

namespace BelteRel.ISR.MainModule.Controls.Internal
{
    /// <summary>
    /// Maps the selection kind and view to the area classes: an estate gets the estate areas;
    /// an inquiry, an address or no selection at all get the inquiry filter on the left and the
    /// table, details, mosaic or map view in the main area. Other kinds have no areas.
    /// </summary>
    internal class ISRSubAreaManager : IISRSubAreaManager, IRepoItem
    {
        public Type GetAreaType(ISRAreaControlType areaType, ISRSelectionKind selectionKind, ISRViewKind viewKind)
        {
            switch (selectionKind)
            {
                case ISRSelectionKind.Estate:
                    return areaType == ISRAreaControlType.LeftArea ? typeof(EstateLeftArea) : typeof(EstateClientArea);

                case ISRSelectionKind.Inquiry:
                case ISRSelectionKind.Address:
                case ISRSelectionKind.NoSelection:
                    if (areaType == ISRAreaControlType.LeftArea)
                        return typeof(InquiryLeftArea);
                    switch (viewKind)
                    {
                        case ISRViewKind.Details:
                            return typeof(InquiryClientDetailArea);
                        case ISRViewKind.Mosaic:
                            return typeof(InquiryClientMosaicArea);
                        case ISRViewKind.Map:
                            return typeof(InquiryClientMapArea);
                        default:
                            return typeof(InquiryClientArea);
                    }

                default:
                    return null;
            }
        }

        /// <summary>
        /// The left area first, then the main area; null when the kind has no areas.
        /// </summary>
        public IISRSubArea[] CreateAreas(IISRMainControl control, ISRRootNode rootNode)
        {
            var leftType = GetAreaType(ISRAreaControlType.LeftArea, rootNode.SelectionKind, rootNode.ViewKind);
            var mainType = GetAreaType(ISRAreaControlType.MainArea, rootNode.SelectionKind, rootNode.ViewKind);
            if (leftType == null || mainType == null)
                return null;

            var areas = new[] { (IISRSubArea)Activator.CreateInstance(leftType), (IISRSubArea)Activator.CreateInstance(mainType) };
            foreach (var area in areas)
                area.Initialize(control, rootNode);
            return areas;
        }
    }

    internal class ISRSubAreaManagerRegInfo : IRegInfo
    {
        private IISRSubAreaManager _repoItem;

        IRepoItem IRegInfo.GetRepoItem()
        {
            if (_repoItem == null)
                _repoItem = new ISRSubAreaManager();

            return _repoItem;
        }

        Type IRegInfo.RepoItemType
        {
            get { return typeof(IISRSubAreaManager); }
        }
    }
}
