/*
 * Declares the parts list editor view that the presenter configures: it holds the PartsList and a
 * grid edit mode flag, enables copy, cut, drag and drop, cart, column and removal actions,
 * refreshes the grid and the cart, and is told whether a column is selected.
 */
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Partslist
{
    public interface IPartsListEditorView : IView
    {
        PartsList PartsList { get; set; }
        bool IsInGridEditMode { get; set; }

        void CheckRibbonButtonEditMode(bool enable);
        void DisableColumnActions();
        void EnableCopyAction(bool enable);
        void EnableCutAction(bool enable);
        void EnableDragDropAction();
        void EnableEditForCartButton(bool enable);
        void EnableSaveCartButton(bool enable);
        void EnableEditForGridActions(bool enable);
        void EnableRemoveActionsOnDevices(bool enable);
        void EnableAddColumnButton(bool enabled);
        void HideCartActions();
        void SelectNodeInStructureBrowser(int nodeId);
        void RefreshPartsListEditorGrid();
        void RefreshPartsListEditorCart();
        void ColumnWasSelected();
        void NoColumnWasSelected();
        void SetColumnButton(bool enabled);
        /// <summary>
        /// Returns a string from a file choice for loading devices.
        /// </summary>
        string GetLoadDevicesFromFile();
        void SetDevicesCartLicenceMessage();
        /// <summary>
        /// A getter and setter pair for the last file dialog directory, matching the presenter's
        /// GetLastOpenFileDialogPath.
        /// </summary>
        string GetLastOpenFileDialogPath();
        void SetLastOpenFileDialogPath(string directoryName);
    }
}
