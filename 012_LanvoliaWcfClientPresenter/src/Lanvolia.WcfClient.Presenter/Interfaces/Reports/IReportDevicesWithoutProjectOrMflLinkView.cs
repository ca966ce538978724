/*
 * Declares the view for the devices-without-project-or-Mfl-link report. Its shape matches the
 * chapter-link report view, except that the copy button is switched by EnableCopyDevicesButton
 * rather than SetCopyDevicesButton.
 */
using System.Collections.Generic;

using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Reports
{
    public interface IReportDevicesWithoutProjectOrMflLinkView : IView
    {
        List<ComposedDevice> Devices { set; }
        List<Manufacturer> Manufacturers { set; }
        List<ComposedDevice> SelectedDevices { get; }
        void EnableRunEvaluation(bool enable);
        List<int> GetSelectedManufacturer();
        void EnableCopyDevicesButton(bool enable);
        void SetSelectedNode(string nodeName, NodeType nodeType);
        void SetAllManufacturersCheckbox();
        void SetEnabledStateOfRibbonGroups(bool enable);
        void SetBusyText(string busyMessage);
        void SetBusyState(bool isBusy);
    }
}
