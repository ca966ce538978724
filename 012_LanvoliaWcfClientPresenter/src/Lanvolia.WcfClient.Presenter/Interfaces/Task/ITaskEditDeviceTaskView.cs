/*
 * Declares the device-task editing view. Device and Task are get/set, and the protocol history is
 * set-only. The presenter reads the selected recipient and the recipient count, and switches each
 * button through its own bool setter.
 */
using System;
using System.Collections.Generic;

using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskEditDeviceTaskView : IView
    {
        Device Device { get; set; }
        DeviceTask Task { get; set; }
        List<TaskComment> ProtocolHistory { set; }
        TaskRecipient SelectedRecipient { get; }
        int RecipientsCount { get; }
        /// <summary>
        /// CloseShell's Boolean parameter is System.Boolean, the same type as the bool used
        /// elsewhere here.
        /// </summary>
        void CloseShell(Boolean refreshParentView);
        void EnableCancelButton(bool enable);
        void EnableCommitButton(bool enable);
        void EnableShowDeviceButton(bool enable);
        void EnableAddRecipientToTaskButton(bool enable);
        void EnableDeleteRecipientToTaskButton(bool enable);
        void EnableReadUnreadTaskButton(bool enable);
        void EnableSaveAndCloseButton(bool enable);
        void EnableSendToSenderButton(bool enable);
        void EnableSendToRecipientButton(bool enable);
        void EnableAddProtocolButton(bool enable);
        void EnableInquiryTaskButton(bool enable);
        /// <summary>
        /// Receives the work as an Action delegate, so the view itself invokes it.
        /// </summary>
        void DoActionWithWaitCursor(Action action);
        void HideAdditionalDeviceGridContextMenuEntries();
        void RemoveSelectedRecipient();
        void AddNewRecipient(TaskRecipient taskRecipient);
    }
}
