/*
 * Declares the export view. The presenter reads a nullable date range and two bool options, pushes
 * PartsListItemWithPartsListAndNode rows, and sets the node as a Node object instead of a name and
 * type.
 */
using System;
using System.Collections.Generic;

using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Reports
{
    public interface IReportExportAllPartsListItemsView : IView
    {
        DateTime? DateFrom { get; set; }
        DateTime? DateTo { get; set; }
        bool IsInPartsListRepresentationMode { get; }
        bool ResolvePartsListItems { get; }
        List<PartsListItemWithPartsListAndNode> PartsListItems { set; }
        void SetSelectedNode(Node node);
        /// <summary>
        /// Takes two separate flags, one for starting the evaluation and one for the great-dataset
        /// export.
        /// </summary>
        void EnableRunEvaluation(bool enableStartEvaluation, bool enableExportGreatDataset);
        void SetExpandDeviceGroups();
        void SetExportAsOrderListItems();
        void SetEnabledStateOfRibbonGroups(bool enable);
        void SetBusyText(string busyMessage);
        void SetBusyState(bool isBusy);
    }
}
