/*
 * Declares the parts list detail view: the presenter sets its PartsList, toggles edit mode, grid
 * editing and save buttons, closes it and raises its contextual item changed event.
 */
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Partslist
{
    public interface IPartsListDetailView: IView
    {
        PartsList PartsList { get; set; }
        void CheckEditModeButton(bool value);
        void EnableGridEditMode(bool enable);
        void EnableEditModeButton(bool enable);
        void EnableSaveButtons(bool enable);
        void Close();
        void InvokeContextualItemChangedEvent();
    }
}
