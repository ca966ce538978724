/*
 * Declares the view for the devices-used-at-parts-lists report. It has a nullable date range the
 * presenter can read and write, and a manufacturer filter returned as a list of ints. Results are
 * set-only lists, and bool setters control the copy button, ribbon groups and busy state.
 */
using System;
using System.Collections.Generic;

using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Reports
{
    public interface IReportDevicesUsedAtPartslistsView : IView
    {
        DateTime? DateFrom { get; set; }
        DateTime? DateTo { get; set; }
        /// <summary>
        /// Results are pushed as PartsListItem rows, but SelectedDevices reads back ComposedDevice
        /// objects, so the two lists use different types.
        /// </summary>
        List<PartsListItem> Devices { set; }
        List<Manufacturer> Manufacturers { set; }
        List<ComposedDevice> SelectedDevices { get; }
        void EnableRunEvaluation(bool enable);
        List<int> GetSelectedManufacturer();
        void SetSelectedNode(string nodeName, NodeType nodeType);
        void EnableCopyButton(bool enable);
        void SetAllManufacturersCheckbox();
        void SetEnabledStateOfRibbonGroups(bool enable);
        void SetBusyState(bool isBusy);
        void SetBusyText(string busyMessage);
    }
}
