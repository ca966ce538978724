/*
 * Presenter for choosing several CAD devices. It searches by ID, by free text over columns, or for
 * all devices, applies the selection with OK, restores the original node, and supports drag and
 * copy. DeviceIsApproved checks a single entry.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface ISelectCadDevicesPresenter : IPresenter<ISelectCadDevicesView>
    {
        void CancelButtonClicked();
        void OkButtonClicked();
        void SearchByLanvoliaId();
        void SearchDevices();
        void SelectedDeviceChanged();
        void ShowAllDevices();
        /// <summary>
        /// deviceColumns restricts the free-text search to the listed columns.
        /// </summary>
        void FreeTextSearch(string text,List<DeviceColumn> deviceColumns);
        void SelectMflOrProject();
        void RestoreOriginalNode();
        void ApplySelectedDevices();
        void StartDragDropAction();
        void CopySelectedDevices();
        bool DeviceIsApproved(ComposedDevice device);
    }
}
