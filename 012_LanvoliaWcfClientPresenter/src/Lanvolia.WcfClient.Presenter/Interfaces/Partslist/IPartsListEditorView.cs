/*
 * Declares the view contract for a parts-list editor. The presenter reads the item collections,
 * the selection and the edit-mode state through getters. It drives the screen through bool button
 * setters, file pickers, grid-column operations, and confirmation or message prompts.
 */
using System.Collections.Generic;

using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Partslist
{
    public interface IPartsListEditorView : IView
    {
        /// <summary>
        /// Both collections are get-only, so this interface gives no way to replace them, only to
        /// read them. PartsListItems is typed as IList, while SelectedDevices is a concrete List.
        /// </summary>
        IList<PartsListItem> PartsListItems { get; }
        List<PartsListItem> SelectedDevices { get; }
        bool IsEditModeEnabled { get; }
        void CheckRibbonButtonEditMode(bool isChecked);
        void SetCopyButton(bool enable);
        string SelectCsvTargetFileToSave();
        string SelectFileToLoad();
        void AddPartsListItems(IEnumerable<PartsListItem> partsListItems);
        void SetSaveCartButton(bool enable);
        void SetCartViewFileName(string fileName);
        void SetPasteButton(bool enable);
        void SetCutButton(bool enable);
        void AddColumnToGrid(string columnName);
        IEnumerable<string> GetCustomColumnNames();
        /// <summary>
        /// Returns one user-defined column's value for one item as a string. AddPartsListItemToGrid
        /// takes those column values in the same string-to-string shape, as a Dictionary.
        /// </summary>
        string GetCustomFieldsValuesForColumnByDevice(PartsListItem device, string columnName);
        void AddPartsListItemToGrid(PartsListItem partsListItem, Dictionary<string, string> userDefinedColumnValues);
        void DeleteSelectedColumn();
        void RemoveAllUserDefinedColumnsFromGrid();
        void SetDeleteColumnButton(bool enable);
        void InvokeSelectedContextualItemChangedEvent();
        void RemovePartsListItem(PartsListItem partsListItem);
        /// <summary>
        /// Both this query and ShowColumnAlreadyExistsMessage identify the column by a plain string
        /// name.
        /// </summary>
        bool CheckIfColumnWithGivenKeyAlreadyExists(string columnName);
        void ShowColumnAlreadyExistsMessage(string columnName);
        void ShowLicenceIsRequiredToSaveDevicesCartMessage();
        bool AskIfSelectedColumnShouldReallyBeDeleted();
        void ShowDeletingNotAllowedMessage();
    }
}
