/*
 * Declares the view for the missing-documents report. Results are
 * DeviceWithNeglectedDocumentInformation objects pushed through a set-only property and read back
 * as selections, and Manufacturers is get/set. IgnoreLockedAndErroneousDevices is a get-only flag
 * the presenter reads, declared next to a SetIgnoreLockedOrErroneousDevices method.
 */
using System.Collections.Generic;

using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Reports
{
    public interface IReportMissingDocumentsView : IView
    {
        List<Manufacturer> Manufacturers { get; set; }
        List<DeviceWithNeglectedDocumentInformation> NeglectedDocumentsWithDevices { set; }
        bool IgnoreLockedAndErroneousDevices { get; }
        List<DeviceWithNeglectedDocumentInformation> SelectedDevices { get; }
        List<int> GetSelectedManufacturer();
        void EnableRunEvaluation(bool enable);
        void EnableCopyButton(bool enable);
        void SetSelectedNode(string nodeName, NodeType nodeType);
        void EnableSelectOemButton(bool enable);
        void SetAllManufacturersCheckbox();
        void SetIgnoreLockedOrErroneousDevices();
        void SetEnabledStateOfRibbonGroups(bool enable);
        void SetBusyText(string busyMessage);
        void SetBusyState(bool isBusy);
    }
}
