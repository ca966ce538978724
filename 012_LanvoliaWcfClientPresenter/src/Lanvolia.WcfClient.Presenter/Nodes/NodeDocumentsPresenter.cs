/*
 * Lists the documents attached to the current node, lets the user add, delete, show and edit them,
 * and persists edits lazily. The node comes from the view parameter on load and later from
 * NodeChangedEvent on the session aggregator; the subscription is added in OnViewLoaded and
 * removed in OnViewCleanup. Edits go through a DocumentDetail shell that receives a
 * ResultParameter; when it comes back Ok the document is marked changed and saved. Any save still
 * pending is flushed before the selection, the node or the edit mode changes, so it is written
 * against the document it belongs to. Button states are recomputed from node permission, selection
 * and edit mode after each of these changes.
 */
using System;
using System.IO;
using Lanvolia.WcfClient.Business.Documents;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.Nodes;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.Nodes
{
    public class NodeDocumentsPresenter : SessionPresenter<INodeDocumentsView>, INodeDocumentsPresenter
    {
        private readonly IDocumentUploader _documentUploader;
        private readonly IDownloadDocument _downloadDocument;
        private readonly INodeDocumentService _nodeDocumentService;
        private readonly IEventAggregator _eventAggregator;
        private Node _currentNode;
        /// <summary>
        /// Set only by MarkAsChanged after an Ok from the detail shell and cleared by Save once
        /// SaveNodeDocument returns.
        /// </summary>
        private bool _dataIsChanged;
        private NodeDocument _selectedDocument;

        public NodeDocumentsPresenter(IApplicationContextProvider applicationContextProvider, IDocumentUploader documentUploader, IDownloadDocument downloadDocument, IEventAggregator eventAggregator, INodeDocumentService nodeDocumentService, IShowMessage showMessage) : base(applicationContextProvider, showMessage)
        {
            _documentUploader = documentUploader;
            _downloadDocument = downloadDocument;
            _nodeDocumentService = nodeDocumentService;
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// Adding needs only a node with UpdateNode permission; updating and deleting also need a
        /// selected document.
        /// </summary>
        private bool AllowedToAdd { get { return _currentNode != null && _currentNode.HasPermission(NodePermissionFunction.UpdateNode); } }
        private bool AllowedToDelete { get { return AllowedToUpdate; } }
        private bool AllowedToUpdate { get { return _currentNode != null && _selectedDocument != null && _currentNode.HasPermission(NodePermissionFunction.UpdateNode); } }
        
        public void AddDocumentFile()
        {
            // A node without an Id cannot have documents attached, so uploading is skipped.
            if (_currentNode?.Id == null) return;
            // The limit is 50 * 1024 * 1024 = 52,428,800 bytes; AddNodeDocumentFile is handed over
            // as the handler that receives the upload id and file info.
            _documentUploader.UploadDocument(View.SelectDocumentFile, View.ShowFileToBigErrorMessage, AddNodeDocumentFile, 50 * 1024 * 1024);
        }
 
        public void ChangeEditMode(bool b)
        {
            SetEditModeAndSendEditModeChangedEvent(b);
        }

        public void DeleteDocument()
        {
            // Only documents that already have an Id can be deleted, and only after the user
            // confirms by name.
            if (_selectedDocument?.Id == null || !View.AskIfDocumentShouldReallyBeDeleted(_selectedDocument.DocumentName)) return;
            // The server delete happens first, so the row leaves the list only after that call
            // returns.
            _nodeDocumentService.DeleteNodeDocument((int)_selectedDocument.Id);
            View.Documents.Remove(_selectedDocument);
        }

        public override void OnViewLoaded()
        {
            // Subscriptions are registered before the initial node is applied.
            RegisterEvents();
            var nodeDetailParameter = Parameter as NodeDetailParameter;
            if (nodeDetailParameter != null)
            {
                _currentNode = nodeDetailParameter.Node;
                // Loads the node's documents and sets the buttons; its Save call does nothing here
                // because no change is pending yet.
                SelectedNodeChanged(_currentNode);
            }
            base.OnViewLoaded();
        }

        public override void OnViewCleanup()
        {
            UnregisterEvents();
            base.OnViewCleanup();
        }

        public void SelectedDocumentChanged(NodeDocument document)
        {
            // Pending changes belong to the previously selected document, so they are saved before
            // the selection moves; reselecting the same instance skips the save.
            if (!ReferenceEquals(_selectedDocument, document))
                Save();
            _selectedDocument = document;
            UpdateViewButtons();
        }

        public void ShowDetailViewForNodeDocument(NodeDocument document)
        {
            // The detail shell writes Ok or Cancel into this object; the check after Publish reads
            // that value.
            var result = new ResultParameter();
            // The detail dialog starts in edit mode only when this view is in edit mode and
            // updating is allowed, and switching is allowed only with update permission.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.DocumentDetail,
                Parameter = new DocumentDetailParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Document = document,
                    EditMode = EditMode && AllowedToUpdate,
                    AllowSwitchEditMode = AllowedToUpdate,
                    Result = result
                }
            });
            if (result.Value != ResultParameter.ResultEnum.Ok) return;
            // The detail presenter has already copied the edits into document on Ok, so marking
            // and saving here persists them at once.
            MarkAsChanged();
            Save(document);
            View.MoveToDocument(document);
        }

        public void ShowDocument()
        {
            // Fetches the document from the service by the selected entry's Id and passes that
            // copy to the download.
            var document = _nodeDocumentService.GetDocumentById((int)_selectedDocument.Id);
            _downloadDocument.GetDataAndShowDocument(document, () => ShowMessageShell(View, View.GetDownloadErrorMessage()));
        }

        private void AddNodeDocumentFile(Guid uploadId, FileInfo fileInfo)
        {
            // DocumentType is the extension without its dot, e.g. "report.pdf" gives "pdf"; a file
            // without an extension gives an empty string.
            var document = new NodeDocument
            {
                Description = string.Empty,
                DocumentName = fileInfo.Name,
                UploadIdentifier = uploadId,
                DocumentType = fileInfo.Extension.TrimStart('.')
            };
            var result = new ResultParameter();
            // A new document always opens in edit mode with switching disabled, so the user can
            // only confirm or cancel.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.DocumentDetail,
                Parameter = new DocumentDetailParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Document = document,
                    EditMode = true,
                    AllowSwitchEditMode = false,
                    Result = result
                }
            });
            // If the dialog was not confirmed, nothing is added to the node or the list.
            if (result.Value != ResultParameter.ResultEnum.Ok) return;

            // Stored through the service first, then added to the list and scrolled to.
            _nodeDocumentService.AddNodeDocumentToNode((int)_currentNode.Id, document);
            View.Documents.Add(document);
            View.MoveToDocument(document);
        }

        private void RegisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Subscribe(EditModusChanged);
            SessionEventAggregator.GetEvent<NodeChangedEvent>().Subscribe(SelectedNodeChanged);
        }

        private void UnregisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Unsubscribe(EditModusChanged);
            SessionEventAggregator.GetEvent<NodeChangedEvent>().Unsubscribe(SelectedNodeChanged);
        }

        private void MarkAsChanged()
        {
            _dataIsChanged = true;
        }

        /// <summary>
        /// The new edit mode value is ignored; leaving or entering edit mode just flushes pending
        /// edits and recomputes the buttons.
        /// </summary>
        private void EditModusChanged(bool obj)
        {
            Save();
            UpdateViewButtons();
        }

        private void SelectedNodeChanged(Node node)
        {
            // Flushes edits for the old node before its documents are replaced.
            Save();
            _currentNode = node;
            // A null node or a node without an Id gets an empty list instead of a service call.
            View.Documents = _currentNode?.Id == null ? new System.Collections.Generic.List<NodeDocument>() : _nodeDocumentService.GetDocumentsForNode((int)_currentNode.Id);

            UpdateViewButtons();

            // The first matching node type wins; if none matches, the previous help topic stays.
            if (_currentNode == null) View.SetHelpTopic(string.Empty);
            else if (_currentNode.NodeType.IsMflItem()) View.SetHelpTopic("_mfl");
            else if (_currentNode.NodeType.IsPoolItem()) View.SetHelpTopic("_chapter");
            else if (_currentNode.NodeType.IsProjectItem()) View.SetHelpTopic("_project");
        }

        /// <summary>
        /// Saves the given document, or the selected one when none is given; does nothing when no
        /// change is pending or no document is available.
        /// </summary>
        private void Save(NodeDocument document = null)
        {
            if (!_dataIsChanged) return;
            if (document == null)
                document = _selectedDocument;
            if (document == null) return;

            _nodeDocumentService.SaveNodeDocument(document, false);
            // Cleared only after SaveNodeDocument returns, so if it throws the change stays
            // pending.
            _dataIsChanged = false;
        }

        private void UpdateViewButtons()
        {
            var allowedToAdd = AllowedToAdd;
            // Edit mode is forced off when adding is not allowed, e.g. a node without UpdateNode
            // permission or no node at all.
            ChangeEditMode(EditMode && allowedToAdd);
            View.CheckRibbonButtonEditMode(EditMode && allowedToAdd);
            View.EnableRibbonButtonEditMode(allowedToAdd);
            View.EnableShowDocumentButton(_selectedDocument != null);
            View.EnableDocumentDetailButton(_selectedDocument != null);
            View.EnableAddButton(EditMode && AllowedToAdd);
            View.EnableDeleteButton(EditMode && AllowedToDelete);
        }
    }
}
