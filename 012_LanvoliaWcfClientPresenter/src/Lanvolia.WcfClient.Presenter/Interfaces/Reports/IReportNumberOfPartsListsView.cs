/*
 * Declares the view for the number-of-parts-lists report. It has a read/write nullable date range,
 * per-node statistics pushed through SetPartsListStatistics, and the node set as a Node object. It
 * has no selection or copy members.
 */
using System;
using System.Collections.Generic;

using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Reports
{
    public interface IReportNumberOfPartsListsView : IView
    {
        DateTime? DateFrom { get; set; }
        DateTime? DateTo { get; set; }
        void SetPartsListStatistics(List<PartsListStatisticsPerNodeInformation> value);
        void SetSelectedNode(Node node);
        void SetEnabledStateOfRibbonGroups(bool enable);
        void SetBusyText(string busyMessage);
        void SetBusyState(bool isBusy);
    }
}
