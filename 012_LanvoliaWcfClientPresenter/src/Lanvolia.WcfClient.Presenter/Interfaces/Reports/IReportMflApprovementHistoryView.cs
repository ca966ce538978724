/*
 * Declares the view for the Mfl approvement history report. The presenter writes
 * NodeDeviceLinkHistoryActionEntryForNode entries through the set-only History property and reads
 * the chosen ones back as a List of the same type. It also has a nullable date range and a
 * manufacturer filter.
 */
using System;
using System.Collections.Generic;

using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Reports
{
    public interface IReportMflApprovementHistoryView : IView
    {
        DateTime? DateFrom { get; set; }
        DateTime? DateTo { get; set; }
        IList<NodeDeviceLinkHistoryActionEntryForNode> History { set; }
        List<Manufacturer> Manufacturers { set; }
        List<NodeDeviceLinkHistoryActionEntryForNode> SelectedDevices { get; }
        void EnableRunEvaluation(bool enable);
        List<int> GetSelectedManufacturer();
        void SetCopyButton(bool enable);
        void SetSelectedNode(string nodeName, NodeType nodeType);
        void SetAllManufacturersCheckbox();
        void SetEnabledStateOfRibbonGroups(bool enable);
        void SetBusyText(string busyMessage);
        void SetBusyState(bool isBusy);
    }
}
