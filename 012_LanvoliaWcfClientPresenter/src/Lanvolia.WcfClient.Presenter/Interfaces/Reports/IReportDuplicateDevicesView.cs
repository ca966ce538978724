/*
 * Declares the view for the duplicate-devices report. Manufacturers is get/set here rather than
 * set-only. SetIgnoreEmptyArticleNumbers is a control that no other view here declares.
 */
using System.Collections.Generic;

using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Reports
{
    public interface IReportDuplicateDevicesView : IView
    {
        List<ComposedDevice> Devices { set; }
        List<Manufacturer> Manufacturers { get; set; }
        List<ComposedDevice> SelectedDevices { get; }
        void EnableRunEvaluation(bool enable);
        List<int> GetSelectedManufacturer();
        void EnableCopyButton(bool enable);
        void SetSelectedNode(string nodeName, NodeType nodeType);
        void EnableSelectOemButton(bool enable);
        void SetAllManufacturersCheckbox();
        void SetIgnoreEmptyArticleNumbers();
        void SetEnabledStateOfRibbonGroups(bool enable);
        void SetBusyState(bool isBusy);
        void SetBusyText(string busyMessage);
    }
}
