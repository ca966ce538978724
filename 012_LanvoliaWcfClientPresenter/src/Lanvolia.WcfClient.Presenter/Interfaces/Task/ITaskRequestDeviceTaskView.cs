/*
 * Declares the device-task request screen as the presenter sees it: a read-only comment, bindable
 * devices, recipient users, a one-task-per-user flag, the OK state and validation.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskRequestDeviceTaskView : IView
    {
        /// <summary>
        /// Getter only; the presenter reads the entered text and never sets it.
        /// </summary>
        string Comment { get; }

        BindingList<Device> Devices { get; set; }

        bool IsOneTaskPerUserCreated { get; set; }

        bool OkButtonEnabled { set; }

        IList<User> Users { get; set; }
        void CloseShell();
        void ShowErrorMessageBox(string message);
        bool AreAllMandatoryFieldsValid();
        /// <summary>
        /// The parameter defaults to null, so callers may refresh without naming devices to select.
        /// </summary>
        void RefreshDevicesGrid( IEnumerable<Device> selectDevices=null);
    }
}
