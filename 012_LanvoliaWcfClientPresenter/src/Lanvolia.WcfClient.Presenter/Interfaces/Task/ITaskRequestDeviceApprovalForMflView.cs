/*
 * Describes the view for creating an MFL device approval request. The presenter reads and writes
 * the description, the device BindingList and the node list, sets whether the OK button is
 * enabled, and drives validation, message boxes and a grid refresh.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskRequestDeviceApprovalForMflView : IView
    {
        string Description { get; set; }
        /// <summary>
        /// A BindingList raises list-change events, so a bound grid can follow additions and
        /// removals as they happen.
        /// </summary>
        BindingList<WcfClient.Common.Entities.Devices.Device> Devices { get; set; }
        IList<Node> Nodes { get; set; }
        bool OkButtonEnabled { set; }

        void CloseShell();
        void ShowErrorMessageBox(string message);
        bool AreAllMandatoryFieldsValid();
        void ShowwNoPremiumManufacturerDevicSelectedMessage();
        void ShowNoPersonsResponsibleForNodeWereFoundMessage();
        void ShowMessageBox(string text, string caption);
        /// <summary>
        /// Takes the nodes that were refused together with a language string, so the caller
        /// supplies both the content and the language of the message.
        /// </summary>
        void ShowNodesThatCannotBeAddedMessage(List<Node> nodesThatCannotBeAdded, string language);
        void RefreshDevicesGrid();
        void ShowDeviceIslreadyApprovedByUniversalApprovalMessage();
    }
}
