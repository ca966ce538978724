/*
 * Declares what the presenter reads from and writes to the project-approval request screen: the
 * description, a bindable device list, the chosen nodes, the OK-button state, validation and
 * message prompts.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Device = Lanvolia.WcfClient.Common.Entities.Devices.Device;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskRequestDeviceApprovalForProjectView : IView
    {
        string Description { get; set; }

        /// <summary>
        /// A BindingList raises list-change notifications, so bound grids follow adds and removals;
        /// RefreshDevicesGrid is there for explicit redraws.
        /// </summary>
        BindingList<Device> Devices { get; set; }

        IList<Node> Nodes { get; set; }

        /// <summary>
        /// Setter only, so the presenter can switch the button but cannot read its state back.
        /// </summary>
        bool OkButtonEnabled { set; }
        void CloseShell();
        bool AreAllMandatoryFieldsValid();
        void ShowNoPremiumManufacturerDevicSelectedMessage();
        void ShowNoPersonsResponsibleForNodeWereFoundMessage();
        void ShowMsgBox(string text, string caption);
        /// <summary>
        /// Takes the nodes to report and a language string for the message.
        /// </summary>
        void ShowNodesThatCannotBeAddedMessage(List<Node> nodesThatCannotBeAdded,string language);
        void RefreshDevicesGrid();
        void ShowDeviceIslreadyApprovedByUniversalApprovalMessage();
    }
}
