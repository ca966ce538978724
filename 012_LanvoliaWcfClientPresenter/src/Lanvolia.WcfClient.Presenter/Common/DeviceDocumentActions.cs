using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lanvolia.WcfClient.Business.Documents;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Interfaces;
using Lanvolia.WcfClient.Presenter.Properties;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.Common
{
    /// <summary>
    /// The document actions the device and catalogue article presenters share: upload a new file,
    /// add a URL, pick existing documents, show a document and its details.
    /// </summary>
    internal class DeviceDocumentActions
    {
        /// <summary>Largest document file the server takes (5 MB, as the manufacturer documents view checks).</summary>
        internal const int MaxDocumentSize = 5242880;

        private readonly IDocumentUploader _documentUploader;
        private readonly IDeviceDocumentService _deviceDocumentService;
        private readonly IDownloadDocument _downloadDocument;
        private readonly IEventAggregator _eventAggregator;

        internal DeviceDocumentActions(IDocumentUploader documentUploader, IDeviceDocumentService deviceDocumentService, IDownloadDocument downloadDocument, IEventAggregator eventAggregator)
        {
            _documentUploader = documentUploader;
            _deviceDocumentService = deviceDocumentService;
            _downloadDocument = downloadDocument;
            _eventAggregator = eventAggregator;
        }

        /// <summary>Lets the user pick a file, uploads it and stores it as a document of the manufacturer.</summary>
        /// <returns>The stored document, or null if no file was uploaded.</returns>
        internal DeviceDocument UploadNewDocument(Func<string, string> selectFile, Action<int> showFileTooBig, int manufacturerId)
        {
            DeviceDocument document = null;
            _documentUploader.UploadDocument(selectFile, showFileTooBig, (uploadId, fileInfo) =>
            {
                document = new DeviceDocument
                {
                    Description = string.Empty,
                    DocumentName = fileInfo.Name,
                    DocumentType = fileInfo.Extension.TrimStart('.'),
                    UploadIdentifier = uploadId,
                    ManufacturerId = manufacturerId
                };
                _deviceDocumentService.AddDocument(document);
            }, MaxDocumentSize);
            return document;
        }

        /// <summary>Asks for a URL and stores it as a document of the manufacturer.</summary>
        /// <returns>The stored document, or null if no URL was entered.</returns>
        internal DeviceDocument AddDocumentUrl(object callingForm, Guid sessionId, int manufacturerId)
        {
            var param = new InputShellParameter
            {
                CallingForm = callingForm,
                InputShellLabel = StringResources.LID_DocumentURL + ":",
                InputShellTextboxValue = string.Empty,
                InputShellTitle = StringResources.LID_DocumentURL
            };
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest { SessionId = sessionId, ShellName = ShellCreatorNames.InputShell, Parameter = param });

            if (string.IsNullOrWhiteSpace(param.InputShellTextboxValue))
            {
                return null;
            }

            var document = new DeviceDocument
            {
                DocumentType = "URL",
                DocumentName = param.InputShellTextboxValue.Trim(),
                ManufacturerId = manufacturerId,
                Description = string.Empty,
                IsUrl = true
            };
            _deviceDocumentService.AddDocument(document);
            return document;
        }

        /// <summary>Opens the document selection of the manufacturer, without the documents already linked.</summary>
        internal IList<DeviceDocument> SelectExistingDocuments(object callingForm, Guid sessionId, IEventAggregator sessionEventAggregator, int? manufacturerId, IEnumerable<int> alreadyLinkedDocumentIds)
        {
            IList<DeviceDocument> selected = new List<DeviceDocument>();
            Action<IList<DeviceDocument>> documentsSelected = documents => selected = documents;
            sessionEventAggregator.GetEvent<DocumentSelectedEvent>().Subscribe(documentsSelected);
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = sessionId,
                ShellName = ShellCreatorNames.SelectDocumentShell,
                Parameter = new SelectDocumentParameter { CallingForm = callingForm, ManufacturerId = manufacturerId, NotShownDocuments = alreadyLinkedDocumentIds.ToList() }
            });
            sessionEventAggregator.GetEvent<DocumentSelectedEvent>().Unsubscribe(documentsSelected);
            return selected;
        }

        /// <summary>Downloads and opens the document (a URL is opened directly).</summary>
        internal void ShowDocument(Document document, Action showDownloadError)
        {
            if (document == null)
            {
                return;
            }

            _downloadDocument.GetDataAndShowDocument(document, showDownloadError);
        }

        /// <summary>Shows the document's details; a change confirmed with OK is saved.</summary>
        internal void ShowDetails(DeviceDocument document, object callingForm, Guid sessionId, bool editMode)
        {
            if (document == null)
            {
                return;
            }

            var result = new ResultParameter();
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = sessionId,
                ShellName = ShellCreatorNames.DocumentDetail,
                Parameter = new DocumentDetailParameter { CallingForm = callingForm, Document = document, EditMode = editMode, AllowSwitchEditMode = editMode, Result = result }
            });

            if (result.Value == ResultParameter.ResultEnum.Ok && document.Id != null)
            {
                _deviceDocumentService.SaveDocument(document, false);
            }
        }
    }
}
