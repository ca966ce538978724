/*
 * View contract for the device class grid: the list with a read-only single selection, button
 * toggles, navigation to a class, a refresh, a yes or no deletion prompt keyed by name, and a
 * message built from a DeviceClassUsage.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers
{
    #region

    #endregion

    public interface IManufacturerDeviceClassesView : IView
    {
        IList<DeviceClass> DeviceClasses { get; set; }

        DeviceClass SelectedDeviceClass { get; }

        void EnableAddDeviceClassButton(bool enable);

        void CheckEditModeButton(bool value);

        void EnableDeleteDeviceClassButton(bool enable);

        void EnableEditModeButton(bool value);

        void MoveToDeviceClass(DeviceClass deviceClass);

        bool AskIfDeviceClassShouldReallyBeDeleted(string deviceClassName);

        void EnableDeviceClassDetailsButton(bool enable);

        void ShowDeviceClassIsStillInUseMessage(DeviceClassUsage deviceClassUsage);

        void RefreshDeviceClassesGrid();
    }
}
