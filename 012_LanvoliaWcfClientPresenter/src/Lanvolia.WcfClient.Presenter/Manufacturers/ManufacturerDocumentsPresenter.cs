/*
 * Lists the documents of the selected manufacturer and lets users add, view, edit and delete them.
 * The manufacturer comes from the ManufacturerDetailParameter on load and later from
 * ManufacturerSelectedEvent; edit mode follows EditModeChangedEvent. Adding uploads a file, and
 * the uploader's callback opens a document detail shell; the document is stored only if that shell
 * returns Ok. Editing opens the same shell, marks the data as changed and saves. Save writes only
 * while _dataIsChanged is set, and it also runs when the selected document changes or edit mode
 * changes. Button states combine EditMode with the manufacturer's EditManufacturerDocuments
 * permission.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Lanvolia.WcfClient.Business.Documents;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Manufacturers;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.Manufacturers
{
	public class ManufacturerDocumentsPresenter : SessionPresenter<IManufacturerDocumentsView>, IManufacturerDocumentsPresenter
	{
        private readonly IDocumentUploader _documentUploader;
        private readonly IDownloadDocument _downloadDocument;
        private readonly IManufacturerDocumentService _manufacturerDocumentService;
        private readonly IEventAggregator _eventAggregator;
        
		/// <summary>
		/// Set by MarkAsChanged after a detail edit is accepted and cleared by Save after writing.
		/// </summary>
		private bool _dataIsChanged;

		private ManufacturerDocument _selectedDocument;
	    private Manufacturer _selectedManufacturer;

		public ManufacturerDocumentsPresenter(IApplicationContextProvider applicationContextProvider, 
            IDocumentUploader documentUploader, IDownloadDocument downloadDocument, IEventAggregator eventAggregator,
            IManufacturerDocumentService manufacturerDocumentService, IShowMessage showMessage) : base(applicationContextProvider, showMessage)
        {
            _documentUploader = documentUploader;
            _downloadDocument = downloadDocument;
            _manufacturerDocumentService = manufacturerDocumentService;
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// Adding needs only a manufacturer with the permission; updating and deleting also need a
        /// selected document.
        /// </summary>
        private bool AllowedToAdd => _selectedManufacturer != null && _selectedManufacturer.HasPermission(ManufacturerPermissionFunction.EditManufacturerDocuments);
	    private bool AllowedToDelete => AllowedToUpdate;
        private bool AllowedToUpdate => _selectedManufacturer != null && _selectedDocument != null && _selectedManufacturer.HasPermission(ManufacturerPermissionFunction.EditManufacturerDocuments);

	    public void AddDocumentFile()
	    {
	        // The new document is later stored under the manufacturer's Id, so an unsaved
	        // manufacturer without an Id cannot take uploads.
	        if (_selectedManufacturer == null ||  !_selectedManufacturer.Id.HasValue)
	        {
	            return;
	        }
            // The view's file picker, its file-too-big message and AddManufacturerDocumentFile are
            // passed in as callbacks; the last one receives the upload id and the file.
            _documentUploader.UploadDocument(View.SelectDocumentFile, 
                View.ShowFileToBigErrorMessage, AddManufacturerDocumentFile, 5242880);

	    }

		public void ChangeEditMode(bool b)
        {
            SetEditModeAndSendEditModeChangedEvent(b);
        }

	    public void DeleteDocument()
	    {
	        // The || short-circuits, so the user is asked to confirm only when a stored document
	        // (one with an Id) is selected; a declined question leaves everything unchanged.
	        if (_selectedDocument == null || !_selectedDocument.Id.HasValue || !View.AskIfDocumentShouldReallyBeDeleted(_selectedDocument.DocumentName))
	        {
	            return;
	        }

	        _manufacturerDocumentService.DeleteManufacturerDocument(_selectedDocument.Id.Value);
	        View.Documents.Remove(_selectedDocument);
	    }

	    public override void OnViewLoaded()
        {
            RegisterEvents();

            var parameter = Parameter as ManufacturerDetailParameter;
            if (parameter != null)
            {
                // Only a manufacturer with an Id loads documents on start; otherwise the document
                // list is not set here.
                if (parameter.Manufacturer?.Id.HasValue ?? false)
                {
                    SelectedManufacturerChanged(parameter.Manufacturer);
                }
            }

			base.OnViewLoaded();
		}

		public override void OnViewCleanup()
		{
			UnregisterEvents();
			base.OnViewCleanup();
		}

		public void SelectedDocumentChanged(ManufacturerDocument document)
		{
			// Pending changes are saved before the selection moves, because Save reads
			// _selectedDocument, which still points at the previous document at this step;
			// selecting the same document again saves nothing.
			if (_selectedDocument != document)
			{
				Save();
			}

			_selectedDocument = document;
            UpdateViewButtons();
		}

        public void ShowDetailViewForManufacturerDocument(ManufacturerDocument document)
        {
	        var result = new ResultParameter();

            // The result is read as soon as Publish returns, so this relies on the detail shell
            // having set it by then.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
	        {
		        SessionId = View.CurrentSessionId,
		        ShellName = ShellCreatorNames.DocumentDetail,
		        Parameter = new DocumentDetailParameter { CallingForm = View.ParentFormOrSelf, Document = document, EditMode = EditMode && AllowedToUpdate, AllowSwitchEditMode = AllowedToUpdate, Result = result }
	        });

	        // Any value other than Ok counts as cancelled, and nothing is marked or saved.
	        if (result.Value != ResultParameter.ResultEnum.Ok)
	        {
                return;
	        }

            MarkAsChanged();

	        // Save writes the passed document, but only if some document is currently selected;
	        // with no selection the change stays marked as pending.
	        Save(document);

	        View.MoveToDocument(document);
        }

        public void ShowDocument()
        {
			// Zeigt das Dokument an
	        _downloadDocument.GetDataAndShowDocument(_selectedDocument, () => ShowMessageShell(View, View.GetDownloadErrorMessage()));
        }
        
        private void AddManufacturerDocumentFile(Guid uploadId, FileInfo fileInfo)
        {
			// A file named spec.pdf gives DocumentName "spec.pdf" and DocumentType "pdf", because
			// FileInfo.Extension includes the leading dot.
			var newManufacturerDocument = new ManufacturerDocument
			{
				Description = string.Empty,
				DocumentName = fileInfo.Name,
				UploadIdentifier = uploadId,
                DocumentType = fileInfo.Extension.TrimStart('.')
			};

            // The user must confirm the new document's details in the detail shell before anything
            // is stored.
            var result = new ResultParameter();

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.DocumentDetail,
                Parameter = new DocumentDetailParameter { CallingForm = View.ParentFormOrSelf, Document = newManufacturerDocument, EditMode = true, AllowSwitchEditMode = false, Result = result }
            });

			if (result.Value != ResultParameter.ResultEnum.Ok)
			{
				return;
			}

			// The document is stored first and then added to the view list and scrolled to, so the
			// list shows only documents the service accepted.
			_manufacturerDocumentService.AddManufacturerDocument(_selectedManufacturer.Id.Value, newManufacturerDocument);

			View.Documents.Add(newManufacturerDocument);

			View.MoveToDocument(newManufacturerDocument);
        }

        private void RegisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Subscribe(EditModusChanged);
			SessionEventAggregator.GetEvent<ManufacturerSelectedEvent>().Subscribe(SelectedManufacturerChanged);
		}

		private void UnregisterEvents()
		{
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Unsubscribe(EditModusChanged);
			SessionEventAggregator.GetEvent<ManufacturerSelectedEvent>().Unsubscribe(SelectedManufacturerChanged);
		}

        private void MarkAsChanged()
        {
            _dataIsChanged = true;
        }
		
		/// <summary>
		/// Switching edit mode flushes pending changes before the buttons are updated.
		/// </summary>
		private void EditModusChanged(bool obj)
		{
			Save();
			UpdateViewButtons();
		}
		/// <summary>
		/// Loading a new manufacturer clears the document selection, so the update and delete
		/// buttons stay off until a document from the new list is chosen.
		/// </summary>
		private void SelectedManufacturerChanged(Manufacturer manufacturer)
        {
            _selectedManufacturer = manufacturer;

			_selectedDocument = null;
            
            View.Documents = _selectedManufacturer?.Id.HasValue ?? false ? _manufacturerDocumentService.LoadManufacturerDocumentsByManufacturerId(_selectedManufacturer.Id.Value) : new List<ManufacturerDocument>();

            UpdateViewButtons();
        }

        /// <summary>
        /// Does nothing unless changes are pending and a document is selected; it falls back to the
        /// selected document and clears the flag only after the service call returns.
        /// </summary>
        private void Save(ManufacturerDocument document = null)
        {
            if (!(_dataIsChanged && _selectedDocument != null))
            {
                return;
            }

            if (document == null)
            {
                document = _selectedDocument;
            }

            _manufacturerDocumentService.SaveManufacturerDocument(document, false);

            _dataIsChanged = false;
        }

		/// <summary>
		/// For example, with the permission granted but EditMode false, the edit button is enabled
		/// but not pressed, add and delete are disabled, and show depends only on a document being
		/// selected.
		/// </summary>
		private void UpdateViewButtons()
		{
			var selectedManufacturerHasRights = AllowedToAdd;

			View.CheckEditModeButton(EditMode && selectedManufacturerHasRights);
			View.EnableEditModeButton(selectedManufacturerHasRights);
			View.EnableShowDocumentButton(_selectedDocument != null);
			View.EnableAddDocumentButton(EditMode && AllowedToAdd);
			View.EnableDeleteDocumentButton(EditMode && AllowedToDelete);
		}
	}
}
