/*
 * Declares the view for the locked-devices report. It has a nullable date range, set-only device
 * and manufacturer lists, and a readable selection and manufacturer filter. Bool setters control
 * buttons, ribbon groups and the busy state.
 */
using System;
using System.Collections.Generic;

using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Reports
{
    public interface IReportLockedDevicesView : IView
    {
        DateTime? DateFrom { get; set; }
        DateTime? DateTo { get; set; }
        List<ComposedDevice> Devices { set; }
        List<Manufacturer> Manufacturers { set; }
        List<ComposedDevice> SelectedDevices { get; }
        void EnableRunEvaluation(bool enable);
        List<int> GetSelectedManufacturer();
        /// <summary>
        /// Takes only a name string, while SetSelectedNode also takes a NodeType.
        /// </summary>
        void SetSelectedOem(string oemName);
        void EnableCopyButton(bool enable);
        void SetSelectedNode(string nodeName, NodeType nodeType);
        void SetAllManufacturersCheckbox();
        void SetEnabledStateOfRibbonGroups(bool enable);
        void SetBusyText(string busyMessage);
        void SetBusyState(bool isBusy);
    }
}
