/*
 * Describes the quality-check task editor view as its presenter sees it. The view holds the
 * composed device and the task and accepts the comment history. Device classes, device types,
 * manufacturers and history entries are passed in as lists. It also exposes enable switches for
 * each button and area, along with error and confirmation prompts.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskEditQsTaskView : IView
    {
        ComposedDevice ComposedDevice { get; set; }
        QSCheckTask Task { get; set; }
        /// <summary>
        /// Write-only, so the presenter replaces the whole comment list and cannot read it back
        /// from the view.
        /// </summary>
        List<TaskComment> CommentHistory { set; }
        TaskRecipient SelectedRecipient { get; }
        int RecipientsCount { get; }

        void CloseShell(bool refreshParentView);
        /// <summary>
        /// The return type is a nullable bool, so callers must handle three outcomes, not just yes
        /// or no.
        /// </summary>
        bool? ConfirmSaveDeviceWhichHasNoUniqueManufacturerAndArticleNumberCombination();
        void EnableCancelButton(bool value);
        void EnableCommitButton(bool value);
        void EnableCommentButton(bool value);
        void EnableEditData(bool value);
        void EnableFinishButton(bool value);
        void EnableAddRecipientToTaskButton(bool value);
        void EnableDeleteRecipientToTaskButton(bool enable);
        void EnableReadUnreadTaskButton(bool enable);
        void EnableSaveAndCloseButton(bool value);
        void SetDeviceClasses(List<DeviceClass> deviceClasses);
        void SetDeviceTypes(List<DeviceType> deviceTypes);
        void SetManufacturers(List<WcfClient.Common.Entities.Manufacturers.Manufacturer> manufacturers);
        void ShowErrorMessageBox(string message);
        void SetHistoryDevices(List<DeviceOrUniversalApprovalHistoryEntry> historyDevices);
        /// <summary>
        /// EnableHistoryControl and SetArticleNumberOfDeviceHistoryVisible take no argument, so
        /// this interface offers no way to reverse them.
        /// </summary>
        void EnableHistoryControl();
        void SetArticleNumberOfDeviceHistoryVisible();
        void SetDeviceGroupItemsControlsVisibleState(bool isVisible);
        void DoActionWithWaitCursor(System.Action action);
        void RemoveSelectedRecipient();
        void AddNewRecipient(TaskRecipient taskRecipient);
        /// <summary>
        /// This is a second way to hand over a composed device besides the ComposedDevice property,
        /// and the two differ by name on duplicate-identity checking, so choose between them
        /// deliberately.
        /// </summary>
        void SetComposedDeviceWithoutCheckingForDuplicateDeviceIdentity(ComposedDevice composedDevice);
    }
}
