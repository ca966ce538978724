using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    /// <summary>
    /// DeviceDetailShell Contract
    /// </summary>
    public interface IDeviceDetailControlPresenter : IPresenter<IDeviceDetailControlView>
    {
        /// <summary>
        /// Gets or sets the composed device.
        /// </summary>
        /// <value>The composed device.</value>
        ComposedDevice ComposedDevice { get; set; }

        /// <summary>
        /// Gets or sets the device classes of the current manufacturer. If no 
        /// manufacturer is selected, it returns only the eplan object device classes.
        /// </summary>
        List<DeviceClass> DeviceClasses { get; set; }

        /// <summary>
        /// Document links of the composed device, replaced as a whole list when set.
        /// </summary>
        List<DeviceDocumentLink> DocumentLinks { get; set; }

        /// <summary>
        /// Get-only for callers; the name keeps its lower-case "permission" and must be matched
        /// exactly.
        /// </summary>
        bool HasUpdateDevicePropertiespermission { get; }

        /// <summary>
        /// Get-only, so callers can read the edit mode state but cannot change it through this
        /// property.
        /// </summary>
        bool EditModeIsEnabled { get; }

        /// <summary>
        /// Describes the drag in progress. DevicesAreFromDevicesCart tells whether those devices
        /// come from the devices cart.
        /// </summary>
        DevicesClipboard DragDropContent { get; }

        bool DevicesAreFromDevicesCart { get; }

        /// <summary>
        /// Asynchronous and cancellable, so a pending check can be abandoned. The bool is the
        /// result for this manufacturer and article number pair.
        /// </summary>
        Task<bool> CheckDoubleManufacturerAndArticlenumberAsync(Manufacturer manufacturer, string articleNumber, CancellationToken cancellationToken);

        /// <summary>
        /// Returns a list, so zero, one or several catalog articles can match. The article type is
        /// passed along with the manufacturer and article number.
        /// </summary>
        Task<List<CatalogArticle>> CheckForExistingCatalogArticlesAsync(Manufacturer manufacturer, string articleNumber, string articleType, CancellationToken cancellationToken);

        /// <summary>
        /// Edits the device description.
        /// </summary>
        void EditDeviceDescription();

        /// <summary>
        /// Edits the device remark.
        /// </summary>
        void EditDeviceRemark();

        /// <summary>
        /// Edits the type of the device name.
        /// </summary>
        /// <param name="deviceTypeName">Name of the device type.</param>
        void EditDeviceTypeName(MultilanguageString deviceTypeName);

        /// <summary>
        /// Enters the lock reason.
        /// </summary>
        /// <returns>
        /// True if lock reason was entered, false if the cancel button was pressed ba the user.
        /// </returns>
        bool EnterLockReason();

        /// <summary>
        /// Sets the manufacturers.
        /// </summary>
        /// <param name="manufacturers">The manufacturers.</param>
        void SetManufacturers(List<Manufacturer> manufacturers);

        /// <summary>
        /// Shows the device classes for the current manufacturer or the general device classes, if no manufacturer is selected.
        /// </summary>
        void ShowDeviceClassesForCurrentManufacturer();

        /// <summary>
        /// Shows the selected document.
        /// </summary>
        /// <param name="document">The document.</param>
        void ShowDocument(DeviceDocument document);

        /// <summary>
        /// Shows the manufacturer details.
        /// </summary>
        void ShowManufacturerDetails();

        /// <summary>
        /// Downloads the device attachment file from server and saves it on the clients hard disk.
        /// </summary>
        void DownloadEdp();

        /// <summary>
        /// Uploads the selected device attachment file to the server and updates the device with the new device attachment file.
        /// </summary>
        void UploadEdpDocument();

        /// <summary>
        /// Deletes the device attachment file on the server and clears the reference number on the device.
        /// </summary>
        void DeleteEdpDocument();

        /// <summary>
        /// Updates the eplan data portal documents buttons.
        /// </summary>
        void UpdateEplanDataPortalDocumentsButtons();

        /// <summary>
        /// Determines whether the current user is allowed to read the contact person of the orignator. 
        /// </summary>
        /// <returns></returns>
        bool IsAllowedToReadContactPersons();

        /// <summary>
        /// Enters the erroneous reason.
        /// </summary>
        /// <returns></returns>
        bool EnterErroneousReason();

        /// <summary>
        /// Determines whether the ccurently selected manufacturer is EPLAN.
        /// </summary>
        /// <returns>[true] if the manufacturer of the currently selected device is EPLAN; otherwise [false].</returns>
        bool IsOemSelected();

        /// <summary>
        /// Starts the drag drop action.
        /// </summary>
        void StartDragDropAction();

        /// <summary>
        /// Determines whether the devices can be pasted at the current time.
        /// </summary>
        /// <param name="clipboardContent">Content of the clipboard.</param>
        /// <returns>
        ///   <c>true</c> if the devices can be pasted at the current time; otherwise, <c>false</c>.
        /// </returns>
        bool DevicesCanBePasted(DevicesClipboard clipboardContent);

        /// <summary>
        /// Does the drag drop.
        /// </summary>
        /// <param name="isMoveAction">if set to <c>true</c> performers a move action; [false] performs a copy action.</param>
        void DoDragDrop(bool isMoveAction);

        /// <summary>
        /// Edits the denomination.
        /// </summary>
        void EditDenomination();

        /// <summary>
        /// Returns a folder path, matching the initialDirectory argument that the view's file
        /// dialogs take.
        /// </summary>
        string GetLastOpenFileDialogPath();

        /// <summary>
        /// Called again to register the type description provider after it was first set up.
        /// </summary>
        void ReRegisterTypeDescriptionProvider();

        /// <summary>
        /// Saves the document to a user selected directory
        /// </summary>
        void SaveDocumentAs();

        /// <summary>
        /// Takes no arguments, so the answer always refers to the current user.
        /// </summary>
        bool IsUserRecipientForQSTasks();
    }
}
