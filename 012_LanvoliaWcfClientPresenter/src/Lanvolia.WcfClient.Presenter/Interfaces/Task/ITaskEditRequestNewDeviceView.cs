/*
 * Describes the new-device request task editor view as its presenter sees it. The presenter sets
 * the composed device, the task and the requested node, reads the selected manufacturer, document
 * link and recipient, and tracks edits through DataChanged and ResetDataChanged. Document handling
 * covers choosing a file, adding documents and links, confirming a deletion and removing a
 * document together with its link. Validation, enable switches and message prompts make up the
 * rest.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskEditRequestNewDeviceView : IView
    {
        ComposedDevice ComposedDevice { get; set; }
        /// <summary>
        /// Read-only here, so the presenter can clear the changed state only by calling
        /// ResetDataChanged.
        /// </summary>
        bool DataChanged { get; }
        Node RequestedNode { get; set; }
        RequestDeviceTask Task { get; set; }
        Manufacturer SelectedManufacturer { get; }
        List<TaskComment> CommentHistory { set; }
        DeviceDocumentLink SelectedDocumentDocumentLink { get; }
        /// <summary>
        /// Get-only, so the presenter reads the current links but changes them only through
        /// AddDocumentLinks and RemoveDocumentAndLink.
        /// </summary>
        List<DeviceDocumentLink> DocumentLinks { get; }
        TaskRecipient SelectedRecipient { get; }
        int RecipientsCount { get; }

        /// <summary>
        /// ignoreInvalidManufacturer defaults to false, so a call that omits it runs with the flag
        /// off, and the result is a single bool covering both mandatory fields and uniqueness.
        /// </summary>
        bool CheckMandatoryFieldsAndUniqueDevice(bool ignoreInvalidManufacturer = false);
        void CloseShell(bool refreshParentView);
        void ShowDeviceHasNoUniqueManufacturerAndArticleNumberException();
        void EnableCancelButton(bool enable);
        void EnableCommitButton(bool enable);
        void EnableAddCommentButton(bool enable);
        void EnableEditData(bool enable);
        void EnableRejectButton(bool enable);
        void EnableSaveAndCloseButton(bool enable);
        void EnableDocumentButtons(bool enable);
        void EnableDeleteDocumentButton(bool enable);
        void EnableSendToSenderButton(bool enable);
        void EnableSendToRecipientButton(bool enable);
        void EnableAddRecipientToTaskButton(bool enable);
        void EnableDeleteRecipientToTaskButton(bool enable);
        void EnableReadUnreadTaskButton(bool enable);
        void EnableInquiryTaskButton(bool enable);
        void ResetDataChanged();
        void SetDeviceClasses(List<DeviceClass> deviceClasses);
        void SetDeviceTypes(List<DeviceType> deviceTypes);
        void SetManufacturers(List<WcfClient.Common.Entities.Manufacturers.Manufacturer> manufacturers);
        void ShowErrorMessageBox(string message);
        /// <summary>
        /// CancelTaskAlthoughDeviceIsAlreadyInUse and RejectTaskAlthoughDeviceIsAlreadyInUse return
        /// the user's choice as a bool, while the ShowTaskCannotBe messages return nothing.
        /// </summary>
        bool CancelTaskAlthoughDeviceIsAlreadyInUse();
        void ShowTaskCannotBeCanceledMessage();
        bool RejectTaskAlthoughDeviceIsAlreadyInUse();
        void ShowTaskCannotBeRejectedMessage();
        void ShowNoPersonsResponsibleForDeviceWereFoundMessage();
        /// <summary>
        /// Takes the folder to start from and returns the chosen path as a string.
        /// </summary>
        string SelectDocumentFile(string initialDirectory);
        /// <summary>
        /// The size is passed as an int named mb, so callers convert it to megabytes before the
        /// call.
        /// </summary>
        void ShowFileToBigErrorMessage(int mb);
        void AddDocument(DeviceDocument document);
        /// <summary>
        /// Accepts any IEnumerable, so a single call can add several links.
        /// </summary>
        void AddDocumentLinks(IEnumerable<DeviceDocumentLink> link);
        bool AskIfDocumentShouldReallyBeDeleted();
        /// <summary>
        /// Takes the link, not the document, so callers identify the pair to remove through its
        /// DeviceDocumentLink.
        /// </summary>
        void RemoveDocumentAndLink(DeviceDocumentLink documentLink);
        void ShowMessageBox(string text, string caption);
        void SetStatusBarValues();
        void DoActionWithWaitCursor(System.Action action);
        void RemoveSelectedRecipient();
        void AddNewRecipient(TaskRecipient taskRecipient);
        void EnableOemSpecificFieldsEditing(bool userHasUpdateDevicePropertiesPermission);
        void SetComposedDeviceWithoutCheckingForDuplicateDeviceIdentity(ComposedDevice composedDevice);
        bool IsManufacturerAndArticleNumberUnique();
        void EnableHistoryButton(bool enable);
        /// <summary>
        /// Returns the message text instead of showing it, which leaves the caller to decide where
        /// it appears.
        /// </summary>
        string GetDownloadErrorMessage();
    }
}
