/*
 * Declares the view for showing parts-list items. The presenter reads the selected parts lists and
 * the two display-mode queries, and pushes items and a single parts list through set-only
 * properties.
 */
using System.Collections.Generic;

using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Partslist
{
    public interface IShowItemsForPartsListView : IView
    {
        List<PartsList> SelectedPartsList { get; }
        List<PartsListItem> PartslistItems { set; }
        PartsList Partslist { set; }
        bool IsInPartsListRepresentationMode();
        bool IsInResolvedDisplayMode();
        void Close();
        void ClearPartslistItems();
    }
}
