/*
 * Declares a presenter bound to IShowItemsForPartsListView. It loads items, reacts to filter
 * changes, opens a detail view and closes its view.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Partslist
{
    public interface IShowItemsForPartsListPresenter : IPresenter<IShowItemsForPartsListView>, IBasePresenter<IShowItemsForPartsListView>
    {
        void GetPartsListItems();
        void CloseView();
        void FilterSelectionChanged();
        void ShowPartsListDetailView();
    }
}
