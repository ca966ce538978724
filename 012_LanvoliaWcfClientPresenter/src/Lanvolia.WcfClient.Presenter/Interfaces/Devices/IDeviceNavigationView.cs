/*
 * Declares the device navigation view: a tree of NavigationItems for one Device, the current
 * selection as an item and as ids, toggles for the navigation and detail buttons, and a
 * DeviceRelationRequest filter that can be set and also read back.
 */
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Navigation;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface IDeviceNavigationView : Interfaces.General.IView
    {
        int DeviceId { get; }

        NavigationItemList NavigationItems { get; set; }

        int SelectedItemId { get; }

        int SelectedDeviceId { get; }

        Device Device { get; set; }

        NavigationItem SelectedItem { get; }

        void SetNavigateToNodeButton(bool enable);

        void SetDetailButtonEnabled(bool enable);

        void SetNavigateToApprovedDeviceButton(bool enable);

        void SetNavigateToPartsListButton(bool enable);

        void ExpandItems();

        void SetNavigationItemFilter(DeviceRelationRequest deviceRelationFilter);

        DeviceRelationRequest GetNavigationFilter();
    }
}
