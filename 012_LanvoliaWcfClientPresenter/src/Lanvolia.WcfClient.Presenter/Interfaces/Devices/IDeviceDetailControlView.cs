using System.Collections.Generic;
using System.ComponentModel;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using DesignerSerializationVisibility = System.ComponentModel.DesignerSerializationVisibility;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    /// <summary>
    /// DeviceDetailShell Contract
    /// </summary>
    public interface IDeviceDetailControlView : Interfaces.General.IView
    {
        /// <summary>
        /// Gets or sets the composed device.
        /// </summary>
        /// <value>The composed device.</value>
        ComposedDevice ComposedDevice { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is read only.
        /// </summary>
        /// <value><c>true</c> if this instance is read only; otherwise, <c>false</c>.</value>
        bool IsReadOnly { get; set; }

        /// <summary>
        /// Gets the selected manufacturer.
        /// </summary>
        /// <value>The selected manufacturer.</value>
        Manufacturer SelectedManufacturer { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the device maintenance fields should be enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if the device maintenance fields should be enabled; otherwise, <c>false</c>.
        /// </value>
        bool ShowMaintenanceData { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the device cae controls should be visible.
        /// </summary>
        /// <value><c>true</c> if device cae controls should be visible; otherwise, <c>false</c>.</value>
        bool ShowOemSpecificDeviceProperties { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether enable the edp buttons or not.
        /// </summary>
        /// <value><c>true</c> if the edp buttons may be enabled; otherwise, <c>false</c>.</value>
        bool AllowEnableEdpButtons { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is cae data should be shown.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is cae data should be shown; otherwise, <c>false</c>.
        /// </value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        bool ShowCaeData { get; set; }

        /// <summary>
        /// Gets all device group items from the device group section grid.
        /// </summary>
        List<DeviceGroupItem> SelectedDeviceGroupItems { get; }

        /// <summary>
        /// Gets or sets the selected document.
        /// </summary>
        DeviceDocument SelectedDocument { get; set; }

        /// <summary>
        /// Refreshes the device in UI.
        /// </summary>
        void RefreshDevice();

        /// <summary>
        /// Sets the device classes.
        /// </summary>
        /// <param name="currentlyShownDeviceClasses">The device classes.</param>
        void SetCurrentlyShownDeviceClasses(List<DeviceClass> currentlyShownDeviceClasses);

        /// <summary>
        /// Sets the manufacturers.
        /// </summary>
        /// <param name="manufacturers">The manufacturers.</param>
        void SetCurrentlyShownManufacturers(List<Manufacturer> manufacturers);

        /// <summary>
        /// Marks the device as having unsaved changes, and shows the save buttons.
        /// </summary>
        void MarkDeviceAsChanged();

        /// <summary>
        /// AllowEnableEdpButtons also governs the EDP buttons, so enabling through this call is
        /// only part of their state.
        /// </summary>
        void EnableDownloadEdpFileButton(bool isEnabled);

        /// <summary>
        /// Companion to EnableDownloadEdpFileButton for the delete action.
        /// </summary>
        void EnableDeleteEdpFileButton(bool isEnabled);

        /// <summary>
        /// Asketh the user where to save the Edp file.
        /// </summary>
        /// <returns></returns>
        string AskWhereToSaveEdpFile();

        /// <summary>
        /// Asketh the user where to upload the file.
        /// </summary>
        /// <param name="initialDirectory">The initial directory.</param>
        /// <returns></returns>
        string AskWhichEdpFileToUpdload(string initialDirectory);

        /// <summary>
        /// Shows whether the device has an EDP document. It is a checked state, not an enable
        /// state.
        /// </summary>
        void SetHasEdpDocument(bool isChecked);

        /// <summary>
        /// Third member of the EDP button set, next to the download and delete buttons.
        /// </summary>
        void EnableUploadEdpFileButton(bool enable);

        /// <summary>
        /// mb is a whole number of megabytes. The matching message on IDeviceDetailView documents
        /// its mb as the maximum allowed size.
        /// </summary>
        void ShowFileTooLargeErrorMessage(int mb);

        /// <summary>
        /// Takes a list of group items to add to the view.
        /// </summary>
        void AddDeviceGroupItems(List<DeviceGroupItem> deviceGroupItems);

        /// <summary>
        /// The message text is supplied by the view, so the presenter holds no display strings.
        /// </summary>
        string GetDownloadErrorMessage();

        /// <summary>
        /// Gets the document name and returns the chosen destination as a string.
        /// </summary>
        string SelectDestinationForDocument(string documentName);
    }
}
