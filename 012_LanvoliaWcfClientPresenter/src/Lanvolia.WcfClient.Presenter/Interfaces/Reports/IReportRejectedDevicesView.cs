/*
 * Declares the view for the rejected-devices report. Its date range is get-only here, so the
 * presenter can read it but not set it. The result is one RequestDeviceTaskSummary object rather
 * than a device list.
 */
using System;
using System.Collections.Generic;

using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Reports
{
    public interface IReportRejectedDevicesView: IView
    {
        DateTime? DateFrom { get; }
        DateTime? DateTo { get; }
        RequestDeviceTaskSummary Summary { set; }
        List<Manufacturer> Manufacturers { set; }
        void SetSelectedNode(string nodeName, NodeType nodeType);
        List<int> GetSelectedManufacturer();
        void EnableRunEvaluation(bool enable);
        void SetAllManufacturersCheckbox();
        void SetEnabledStateOfRibbonGroups(bool enable);
        void SetBusyText(string busyMessage);
        void SetBusyState(bool isBusy);
    }
}
