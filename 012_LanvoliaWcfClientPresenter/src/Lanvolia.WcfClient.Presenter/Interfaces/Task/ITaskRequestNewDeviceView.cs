/*
 * Declares the new-device request screen as the presenter drives it: the composed device and
 * target node, lookup lists for classes, types and manufacturers, document links with add, remove
 * and refresh calls, file selection, and several prompts. Field validation and device uniqueness
 * are checked in a single call.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskRequestNewDeviceView : IView
    {
        string Comment { get; }
        ComposedDevice ComposedDevice { get; set; }

        Node Node { get; set; }

        /// <summary>
        /// Unlike its sibling views, this property also has a getter, so the presenter can read the
        /// current state.
        /// </summary>
        bool OkButtonEnabled { get; set; }
        DeviceDocumentLink SelectedDocumentDocumentLink { get; }
        List<DeviceDocumentLink> DocumentLinks { get; }

        /// <summary>
        /// One boolean covers both mandatory fields and device uniqueness, so a false result does
        /// not say which check failed.
        /// </summary>
        bool CheckMandatoryFieldsAndUniqueDevice();

        void SetDeviceClasses(List<DeviceClass> deviceClasses);
        void SetDeviceTypes(List<DeviceType> deviceTypes);
        void SetManufacturers(List<Manufacturer> manufacturers);


        void SetTaskStatusToggleButton(bool enable);
        void ShowNoPersonsResponsibleForNodeWereFoundMessage();
        void ShowDeviceHasNoUniqueManufacturerAndArticleNumberMessage();
        void PreselectManufacturer();
        void PreselectDeviceType(string language);
        /// <summary>
        /// Takes the folder the dialog starts in and returns a path string.
        /// </summary>
        string SelectDocumentFile(string initialDirectory);
        /// <summary>
        /// Receives the size limit in megabytes to show in the message.
        /// </summary>
        void ShowFileToBigErrorMessage(int mb);
        void AddDocument(DeviceDocument document);
        void AddDocumentLinks(IEnumerable<DeviceDocumentLink> link);
        /// <summary>
        /// Returns the user's answer; RemoveDocumentAndLink then takes the link to drop.
        /// </summary>
        bool AskIfDocumentShouldReallyBeDeleted();
        void RemoveDocumentAndLink(DeviceDocumentLink documentLink);
        void ShowMsgBox(string text, string caption);
        void UpdateDocumentButtons();
        void ShowDeviceIslreadyApprovedByUniversalApprovalMessage();
        void RefreshDocumentsGrid();
        void RefreshDevice();
        /// <summary>
        /// Returns the text instead of showing it, leaving the display to the caller.
        /// </summary>
        string GetDownloadErrorMessage();
    }
}
