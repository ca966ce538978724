/*
 * View listing device classes, with the chosen subset read-only and an OK toggle.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface ISelectDeviceClassesView : IView
    {
        IList<DeviceClass> DeviceClasses { get; set; }
        IList<DeviceClass> SelectedDeviceClasses { get; }

        void SetOkButton(bool enable);
    }
}
