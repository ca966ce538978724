/*
 * Shows one catalogue article in a detail view, lets the user step back and forward through the
 * list it was opened with, edit the article and its document links, and request a device detail
 * shell for it. OnViewLoaded reads the CatalogArticleDetailParameter and hands the start article
 * to ShowCatalogArticle, which reloads the article, its links and its documents from the services
 * and clears DataChanged. Adding and removing documents sets DataChanged through
 * MarkDataAsChanged, and closing, browsing and leaving edit mode first ask the view to check and
 * save while it is set. UpdateViewButtons runs after each state change and derives every button
 * from IsEditing, DataChanged and the selected document.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Business.Documents;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.CatalogArticles;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.TypeDescriptors;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.Manufacturers
{
    /// <summary>
    /// Shows one catalogue article (browsing through the list it was opened from), lets the user edit it
    /// and its documents, and creates a device from it.
    /// </summary>
    public class CatalogArticleDetailPresenter : SessionPresenter<ICatalogArticleDetailView>, ICatalogArticleDetailPresenter
    {
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IManufacturerCatalogService _manufacturerCatalogService;
        private readonly IDeviceDocumentService _deviceDocumentService;
        private readonly IUserSettings _userSettings;
        private readonly IEventAggregator _eventAggregator;
        private readonly DeviceDocumentActions _documentActions;
        /// <summary>
        /// The list the detail was opened from, used only for browsing. OnViewLoaded replaces it
        /// with the parameter's list, or an empty list when that is null, and SaveChanges swaps in
        /// the saved instance at the matching index.
        /// </summary>
        private List<CatalogArticle> _catalogArticleList = new List<CatalogArticle>();
        /// <summary>
        /// Index of the shown article in _catalogArticleList, or -1 when the article is null or has
        /// no Id-matching entry. NavigateBack and NavigateForward step from it by one, so from -1
        /// going forward opens entry 0 if the list is not empty.
        /// </summary>
        private int _browsePosition;
        /// <summary>
        /// Set from the parameter. It gates edit mode both at load and in ChangeEditMode, so when
        /// it is false editing never takes effect and the edit mode button stays disabled.
        /// </summary>
        private bool _allowSwitchEditMode;
        private bool _isAllowedToCreateDevice;

        public CatalogArticleDetailPresenter(
            IApplicationContextProvider applicationContextProvider,
            IShowMessage showMessage,
            IEventAggregator eventAggregator,
            IManufacturerCatalogService manufacturerCatalogService,
            IDeviceDocumentService deviceDocumentService,
            IUserSettings userSettings,
            IDocumentUploader documentUploader,
            IDownloadDocument downloadDocument)
            : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
            _eventAggregator = eventAggregator;
            _manufacturerCatalogService = manufacturerCatalogService;
            _deviceDocumentService = deviceDocumentService;
            _userSettings = userSettings;
            _documentActions = new DeviceDocumentActions(documentUploader, deviceDocumentService, downloadDocument, eventAggregator);
        }

        public CatalogArticle CatalogArticle
        {
            get { return View.CatalogArticle; }
        }

        public bool DataChanged { get; private set; }

        /// <summary>
        /// Editing counts only when switching is allowed. If the base EditMode is true but
        /// switching was not allowed, the grids, document buttons and document details all stay
        /// read-only.
        /// </summary>
        private bool IsEditing
        {
            get { return _allowSwitchEditMode && EditMode; }
        }

        public override void OnViewLoaded()
        {
            // Without a CatalogArticleDetailParameter the list stays empty, no article is shown
            // and only the navigation controls are enabled.
            var parameter = Parameter as CatalogArticleDetailParameter;
            if (parameter != null)
            {
                _allowSwitchEditMode = parameter.AllowSwitchEditMode;
                _isAllowedToCreateDevice = parameter.IsAllowedToCreateDeviceFromCatalogArticle;
                _catalogArticleList = parameter.CatalogArticleList ?? new List<CatalogArticle>();
                // Edit mode starts on only when the parameter both requests it and allows
                // switching.
                SetEditModeAndSendEditModeChangedEvent(parameter.EditMode && parameter.AllowSwitchEditMode);
                // This runs after the flags and the list are set, because it computes the browse
                // position from the list and calls UpdateViewButtons, which reads the flags.
                ShowCatalogArticle(parameter.CatalogArticle);
            }

            View.EnableNavigationControls();
            base.OnViewLoaded();
        }

        public void MarkDataAsChanged()
        {
            DataChanged = true;
            UpdateViewButtons();
        }

        public void ChangeEditMode(bool enable)
        {
            // Leaving edit mode with unsaved changes goes through the view's check-and-save. If
            // that returns false, the toggle is checked again and the mode stays unchanged.
            if (!enable && DataChanged && !View.CheckAndSaveChanges())
            {
                View.CheckEditModeButton(true);
                return;
            }

            SetEditModeAndSendEditModeChangedEvent(enable && _allowSwitchEditMode);
            UpdateViewButtons();
        }

        public void SaveChanges()
        {
            // The saved article returned by the service is used from here on, so a new article
            // picks up its Id at this point.
            var saved = _manufacturerCatalogService.SaveCatalogArticle(View.CatalogArticle);
            if (saved.Id.HasValue)
            {
                // Links added while the article had no Id were created with CatalogArticleId 0 in
                // AddDocuments. They are pointed at the saved Id before being stored, and links
                // are stored only when the saved article has an Id.
                View.DocumentLinks.ForEach(l => l.CatalogArticleId = saved.Id.Value);
                _manufacturerCatalogService.SaveCatalogArticleDocumentLinks(View.DocumentLinks);
            }

            // An article that is not in the browse list gives index -1 and leaves the list
            // unchanged.
            var index = _catalogArticleList.FindIndex(c => c.Id == saved.Id);
            if (index >= 0)
            {
                _catalogArticleList[index] = saved;
            }

            View.CatalogArticle = saved;
            DataChanged = false;
            // Published on the session aggregator so that other views in the same session receive
            // the saved article.
            SessionEventAggregator.GetEvent<CatalogArticleSavedEvent>().Publish(saved);
            View.RefreshStatusBar();
            UpdateViewButtons();
        }

        public void CloseView()
        {
            // The view closes only when there are no changes or the view's check-and-save returns
            // true.
            if (DataChanged && !View.CheckAndSaveChanges())
            {
                return;
            }

            View.Close();
        }

        public void AddNewDocumentFile()
        {
            var document = _documentActions.UploadNewDocument(View.SelectDocumentFile, View.ShowFileToBigErrorMessage, View.CatalogArticle.ManufacturerId);
            // A null result from the upload becomes an empty list, so AddDocuments adds nothing
            // and does not mark the data as changed.
            AddDocuments(document == null ? new List<DeviceDocument>() : new List<DeviceDocument> { document });
        }

        public void ShowDocument()
        {
            _documentActions.ShowDocument(View.SelectedDocument, () => ShowMessageShell(View.ParentFormOrSelf, View.GetDownloadErrorMessage()));
        }

        public void ShowDocumentDetails()
        {
            _documentActions.ShowDetails(View.SelectedDocument, View.ParentFormOrSelf, View.CurrentSessionId, IsEditing);
            // The grid is refreshed after the details dialog returns, so it shows the document's
            // current data. Edit rights in the dialog follow IsEditing.
            View.UpdateGridData();
        }

        public void RemoveSelectedDocument()
        {
            var link = View.SelectedDocumentDocumentLink;
            // Nothing happens when no link is selected or the user declines the confirmation.
            if (link == null || !View.AskIfDocumentShouldReallyBeDeleted())
            {
                return;
            }

            View.RemoveDocumentAndLink(link);
            MarkDataAsChanged();
        }

        public void SelectedDocumentChanged()
        {
            UpdateViewButtons();
        }

        public string GetLastOpenFileDialogPath()
        {
            return _userSettings.LastFileDialogPath;
        }

        public void AddExistingDocument()
        {
            // The ids of the already linked documents are passed along. AddDocuments also filters
            // out any document that is already linked.
            var documents = _documentActions.SelectExistingDocuments(View.ParentFormOrSelf, View.CurrentSessionId, SessionEventAggregator,
                View.CatalogArticle.ManufacturerId, View.DocumentLinks.Select(l => l.DeviceDocumentId));
            AddDocuments(documents);
        }

        public void AddNewDocumentUrl()
        {
            var document = _documentActions.AddDocumentUrl(View.ParentFormOrSelf, View.CurrentSessionId, View.CatalogArticle.ManufacturerId);
            AddDocuments(document == null ? new List<DeviceDocument>() : new List<DeviceDocument> { document });
        }

        public void ReRegisterTypeDescriptionProvider()
        {
            // Registers the type descriptors again with the application's current languages.
            TypeDescriptionProviderRegistration.Register(_applicationContextProvider.Languages);
        }

        public void CreateDeviceFromCatalogArticle()
        {
            // Only a saved article (one with an Id) can become a device. The button is also
            // disabled while DataChanged is set.
            if (View.CatalogArticle == null || !View.CatalogArticle.Id.HasValue)
            {
                return;
            }

            // The request goes through the application-wide aggregator and carries the session id.
            // The composed device is fetched from the service while the parameter is being built,
            // before publishing.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.DeviceDetailShell,
                Parameter = new DeviceDetailFromCatalogArticleParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    ReadOnly = false,
                    IsNewDevice = true,
                    EnableEditMode = true,
                    ComposedDevice = _manufacturerCatalogService.GetNewComposedDeviceByCatalogArticle(View.CatalogArticle.Id.Value)
                }
            });
        }

        public void NavigateBack()
        {
            Browse(_browsePosition - 1);
        }

        public void NavigateForward()
        {
            Browse(_browsePosition + 1);
        }

        private void Browse(int position)
        {
            // Range checks come before the save check, so stepping past either end is a silent
            // no-op and triggers no save prompt. A failed check-and-save also keeps the current
            // article.
            if (position < 0 || position >= _catalogArticleList.Count || (DataChanged && !View.CheckAndSaveChanges()))
            {
                return;
            }

            ShowCatalogArticle(_catalogArticleList[position]);
        }

        private void ShowCatalogArticle(CatalogArticle catalogArticle)
        {
            // Matches by Id and skips list entries without an Id, so an unsaved article always
            // gets -1. Example: a list of 3 with the article at index 1 gives position 1 and the
            // label "2 / 3".
            _browsePosition = catalogArticle == null ? -1 : _catalogArticleList.FindIndex(c => c.Id != null && c.Id == catalogArticle.Id);
            // A saved article is reloaded from the service rather than taken from the passed
            // instance. An unsaved one is used as it is, and null becomes a new empty article.
            var article = catalogArticle != null && catalogArticle.Id.HasValue ? _manufacturerCatalogService.GetArticleById(catalogArticle.Id.Value) : catalogArticle ?? new CatalogArticle();
            View.CatalogArticle = article;
            View.DocumentLinks = article.Id.HasValue ? _manufacturerCatalogService.GetCatalogArticleDocumentLinksByCatalogArticleId(article.Id.Value) : new List<CatalogArticleDocumentLink>();
            View.Documents = article.Id.HasValue ? _deviceDocumentService.GetDocumentsForCatalogArticle(article.Id.Value) : new List<DeviceDocument>();
            // The dynamic columns follow the article's device class; with no class, an empty list
            // is passed.
            View.UpdateDynamicCatalogArticleColumns(article.DeviceClassId.HasValue ? new List<int> { article.DeviceClassId.Value } : new List<int>());
            View.SetBrowsePositionLabel(_browsePosition < 0 ? string.Empty : string.Format("{0} / {1}", _browsePosition + 1, _catalogArticleList.Count));
            // DataChanged is cleared after each load, so moving to another article starts with no
            // pending change flag.
            DataChanged = false;
            View.RefreshStatusBar();
            UpdateViewButtons();
        }

        private void AddDocuments(IList<DeviceDocument> documents)
        {
            // Keeps only documents that have an Id and are not yet linked. ToList evaluates the
            // filter once, against the links as they stood before the loop.
            var newDocuments = documents.Where(d => d.Id != null && View.DocumentLinks.All(l => l.DeviceDocumentId != d.Id.Value)).ToList();
            foreach (var document in newDocuments)
            {
                View.AddDocument(document);
                // An unsaved article yields CatalogArticleId 0 here, which SaveChanges rewrites to
                // the real Id.
                View.DocumentLinks.Add(new CatalogArticleDocumentLink { DeviceDocumentId = document.Id.Value, CatalogArticleId = View.CatalogArticle.Id ?? 0 });
            }

            // The data is marked as changed only when at least one document was actually added.
            if (newDocuments.Any())
            {
                MarkDataAsChanged();
            }
        }

        private void UpdateViewButtons()
        {
            var editing = IsEditing;
            var hasSelectedDocument = View.SelectedDocument != null;
            View.CheckEditModeButton(editing);
            View.EnableEditModeButton(_allowSwitchEditMode);
            View.EnableGridEditMode(editing);
            View.SetDocumentGridEditMode(editing);
            View.EnableSaveButtons(editing && DataChanged);
            View.EnableAddDocumentButtons(editing);
            View.EnableRemoveDocumentButton(editing && hasSelectedDocument);
            View.EnableReplaceDocumentButton(editing && hasSelectedDocument);
            View.EnableShowDocumentButton(hasSelectedDocument);
            // Creating a device requires the permission flag, a saved article and no pending
            // changes, so the device is always built from the stored state.
            View.EnableCreateDeviceFromCatalogArticleButton(_isAllowedToCreateDevice && View.CatalogArticle != null && View.CatalogArticle.Id.HasValue && !DataChanged);
        }
    }
}
