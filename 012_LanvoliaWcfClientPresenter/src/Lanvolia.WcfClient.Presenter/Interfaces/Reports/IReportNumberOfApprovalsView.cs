/*
 * Declares the view for the number-of-approvals report. It has no date range. The pushed results
 * and the read-back selections both use DeviceWithApprovementCountInformation, and bool setters
 * control the copy button, ribbon groups and busy state.
 */
using System.Collections.Generic;

using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Reports
{
    public interface IReportNumberOfApprovalsView : IView
    {
        List<DeviceWithApprovementCountInformation> Devices { set; }
        List<Manufacturer> Manufacturers { set; }
        List<DeviceWithApprovementCountInformation> SelectedDevices { get; }
        void EnableRunEvaluation(bool enable);
        List<int> GetSelectedManufacturer();
        void SetSelectedNode(string nodeName, NodeType nodeType);
        void SetCopyButton(bool enable);
        void SetAllManufacturersCheckbox();
        void SetEnabledStateOfRibbonGroups(bool enable);
        void SetBusyText(string busyMessage);
        void SetBusyState(bool isBusy);
    }
}
