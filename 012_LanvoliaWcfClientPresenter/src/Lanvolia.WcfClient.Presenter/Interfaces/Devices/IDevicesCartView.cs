/*
 * Declares the cart view that IDevicesCartPresenter drives. It exposes the cart entries and the
 * current selection, file dialogs that return chosen paths, button toggles, and grid operations
 * for devices and for columns the user defines. Per-device values for those columns travel as
 * strings keyed by column name.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface IDevicesCartView : IView
    {
        /// <summary>
        /// ComposedDevices has a getter only and returns all cart entries as an IList.
        /// SelectedDevices returns a concrete List holding only the current selection.
        /// </summary>
        IList<ComposedDevice> ComposedDevices{ get;}
        List<ComposedDevice> SelectedDevices { get; }
        bool IsEditModeEnabled { get; }
        void CheckRibbonButtonEditMode(bool isChecked);
        void SetCopyButton(bool enable);
        string SelectCsvTargetFileToSave();
        /// <summary>
        /// Takes the directory the dialog starts in and returns the chosen path as a string.
        /// </summary>
        string SelectFileToLoad(string initialDirectory);

        void AddDevices(IEnumerable<ComposedDevice> devices);
        void SetSaveCartButton(bool enable);
        void SetCartViewFileName(string fileName);
        void SetPasteButton(bool enable);
        void SetCutButton(bool enable);
        void AddColumnToGrid(string columnName);
        IEnumerable<string> GetCustomColumnNames();
        string GetCustomFieldsValuesForColumnByDevice(ComposedDevice device, string columnName);
        /// <summary>
        /// Adds one device together with its values for user-defined columns, given as a dictionary
        /// from column name to cell text.
        /// </summary>
        void AddDeviceToGrid(ComposedDevice device, Dictionary<string, string> userDefinedColumnValues);
        void DeleteSelectedColumn();
        void RemoveAllUserDefinedColumnsFromGrid();
        void SetDeleteColumnButton(bool enable);
        void InvokeSelectedContextualItemChangedEvent();
        /// <summary>
        /// Returns whether a column with this name already exists. ShowColumnAlreadyExistsMessage
        /// gives the matching feedback for a name that is taken.
        /// </summary>
        bool CheckIfColumnWithGivenKeyAlreadyExists(string columnName);
        void ShowColumnAlreadyExistsMessage(string columnName);
        void ShowLicenceIsRequiredToSaveDevicesCartMessage();
        /// <summary>
        /// Returns the user's answer as a bool, so the caller can skip the deletion when it is
        /// false.
        /// </summary>
        bool AskIfSelectedColumnShouldReallyBeDeleted();
        void ShowDeletingNotAllowedMessage();
        void RemoveDevices(List<ComposedDevice> devices);
    }
}
