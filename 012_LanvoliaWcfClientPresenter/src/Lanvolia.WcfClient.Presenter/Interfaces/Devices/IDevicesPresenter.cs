/*
 * Defines the main devices presenter, typed to IDevicesView. It covers searching by ID string,
 * manufacturer, free text over chosen columns, or for all devices. It also handles selection
 * changes, edit mode, copy, drag start and saving documents for the selected devices.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface IDevicesPresenter : IPresenter<IDevicesView>
    {
        void ChangeEditMode(bool enable);
        /// <summary>
        /// The IDs come in as one string. showInNewWindow, which every search method here also
        /// takes, chooses whether results open in a separate window.
        /// </summary>
        void SearchByLanvoliaId(string lanvoliaIds, bool showInNewWindow);
        void SelectedDeviceRowChanged(Device device);
        void ShowAllDevices(bool showInNewWindow);
        void SearchDevicesByManufacturer(Manufacturer manufacturer, bool showInNewWindow);
        void CopySelectedDevices();
        void StartDragDropAction();
        bool HasUserBetaFeaturePermissions();
        /// <summary>
        /// deviceColumns limits the free-text search to the listed columns.
        /// </summary>
        void SearchByText(string text, List<DeviceColumn> deviceColumns, bool showInNewWindow);
        void SaveDocumentsForSelectedDevices();
        void SetContextualElement(Device contextualElement);
    }
}
