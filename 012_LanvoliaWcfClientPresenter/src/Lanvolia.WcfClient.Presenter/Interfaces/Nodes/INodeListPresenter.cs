/*
 * Declares the node list presenter that drives INodeListView. It exposes the current language key
 * and favorite node ids, and handles adding, deleting and retyping nodes, clipboard cut, copy and
 * paste, task requests, favorites, logbook entries, Bqf export, and the node import template
 * download and upload.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface INodeListPresenter : IPresenter<INodeListView>
    {
        #region Properties

        string CurrentLanguageKey { get; }
        List<int> FavoriteNodes { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Takes the parent node, the NodeType of the new child and its name.
        /// </summary>
        void AddNode(Node parentNode, NodeType newNodeType, string newNodeName);
        void BqfExport();

        void ButtonTaskRequestDeviceApprovalMfl();

        void ButtonTaskRequestDeviceApprovalProject();

        void ButtonTaskRequestNewDevice();

        void ButtonTaskRequestPermissionsClicked();

        void ChangeEditMode(bool value);

        void ChangeNodeTypeNode(NodeType newNodeType);

        void ClipboardCopy();

        void ClipboardCut();

        void ClipboardPaste();

        void CurrentNodeChanged(Node newNode);

        /// <summary>
        /// Returns a bool that tells the caller the outcome of the delete.
        /// </summary>
        bool DeleteNode(Node node);

        void PasteWithData();

        void SetRootNodeFilter(NodeType nodeType);

        void ShowLogbook();

        void ShowNodeManager(Node node);

        void ShowNodeDetailShell();
        void EnableViewButtons();
        void SetContextualElement(object contextualElement);
        string GetLastOpenFileDialogPath();
        void ShowMflNavigationShell();
        void ShowFavorites();
        void AddNodeToFavorites();
        void DeleteNodeFromFavorites();
        void EnableFavoritesFilter(bool enable);
        void OpenNodeInNewWindow();
        void AddLogbookEntryForNode();
        void DownloadNodeImportTemplate();
        /// <summary>
        /// Receives two file name strings, dialogSafeFileName and safeFileName, for the template
        /// upload.
        /// </summary>
        void UploadNodeImportTemplate(string dialogSafeFileName, string safeFileName);
        /// <summary>
        /// Stores a directory name, the counterpart of GetLastOpenFileDialogPath above.
        /// </summary>
        void SetLastOpenFileDialogPath(string directoryName);
        #endregion
    }
}
