/*
 * Contract for the device navigation presenter, which reacts to the selected NavigationItem and
 * either opens detail shells or jumps to node structures, parts lists and approved devices.
 */
using Lanvolia.WcfClient.Common.Entities.Navigation;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface IDeviceNavigationPresenter : IPresenter<IDeviceNavigationView>
    {
        void NavigateTo();

        void NavigateToApprovedDeviceInNodeStructure();

        void SelectedNavigationItemChanged(NavigationItem selectedItem);

        void ShowDeviceDetailShell();

        void NavigateToPartslist();

        void ShowNodeDetailShell();

        void ShowPartslistDetailShell();

        void ShowDetailShellForSelectedEntity(NavigationItem selectedItem);

        void RefreshNavigationItems();

        /// <summary>
        /// Returns the current OEM id as an int.
        /// </summary>
        int GetCurrentOemId();
    }
}
