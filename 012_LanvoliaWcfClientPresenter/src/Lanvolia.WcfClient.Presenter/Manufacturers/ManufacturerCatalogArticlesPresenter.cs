/*
 * Shows a manufacturer's catalog articles grouped by device class and runs the actions of the
 * view's buttons. The manufacturer arrives through the view parameter or a session
 * ManufacturerSelectedEvent. Its device classes are then loaded with a leading entry that has no
 * Id and stands for unclassified articles, and selecting classes fetches the matching articles
 * from the catalog service. Detail, mass-edit, device and task windows are opened by publishing
 * CreateShellRequests tagged with the view's session id, while session events are subscribed in
 * OnViewLoaded and removed in OnViewCleanup. Button states are recomputed from permissions, edit
 * mode and the current selection whenever one of them changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lanvolia.Common.Helper;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Settings;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.CatalogArticles;
using Lanvolia.WcfClient.Common.Events.Jobs;
using Lanvolia.WcfClient.Common.Events.Manufacturers;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.Parameters.Tasks;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers;
using Evlevel.Common.Extensions;
using StringResources = Lanvolia.WcfClient.Presenter.Properties.StringResources;

namespace Lanvolia.WcfClient.Presenter.Manufacturers
{
    public class ManufacturerCatalogArticlesPresenter : SessionPresenter<IManufacturerCatalogArticlesView>, IManufacturerCatalogArticlesPresenter
    {
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IDeviceService _deviceService;
        private readonly IFileWriter _fileWriter;
        private readonly IManufacturerCatalogService _manufacturerCatalogService;
        private readonly IOpen _open;
        private readonly Business.Documents.IUploadChunkedDocument _uploadChunkedDocument;
        private readonly IUserSettings _userSettings;
        /// <summary>
        /// Application-wide aggregator, used here only to publish CreateShellEvent; session-scoped
        /// events go through the base class's SessionEventAggregator instead.
        /// </summary>
        private readonly Microsoft.Practices.Prism.Events.IEventAggregator _eventAggregator;

        /// <summary>
        /// Set from the view parameter on load or from each ManufacturerSelectedEvent, and may be
        /// null after such an event; the permission properties below read it directly.
        /// </summary>
        private Manufacturer _selectedManufacturer;
        /// <summary>
        /// Starts true and is cleared by the first ManufacturerSelectedEvent; while true,
        /// SelectedDeviceClassChanged empties the article list without fetching anything.
        /// </summary>
        private bool _isFirstTimeSelectedManufacturerChanged = true;

        public ManufacturerCatalogArticlesPresenter(IApplicationContextProvider applicationContextProvider,
                                                    IDeviceService deviceService,
                                                    IFileWriter fileWriter,
                                                    IManufacturerCatalogService manufacturerCatalogService,
                                                    IOpen open,
                                                    IShowMessage showMessage,
                                                    Business.Documents.IUploadChunkedDocument uploadChunkedDocument,
                                                    IUserSettings userSettings,
                                                    Microsoft.Practices.Prism.Events.IEventAggregator eventAggregator) : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
            _deviceService = deviceService;
            _fileWriter = fileWriter;
            _manufacturerCatalogService = manufacturerCatalogService;
            _open = open;
            _uploadChunkedDocument = uploadChunkedDocument;
            _userSettings = userSettings;
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// Each permission is checked on the selected manufacturer, so the result changes whenever
        /// another manufacturer is selected.
        /// </summary>
        private bool AllowedToAddCatalogArticles => _selectedManufacturer.HasPermission(ManufacturerPermissionFunction.AddCatalogArticle);
        private bool AllowedToUpdateCatalogArticles => _selectedManufacturer.HasPermission(ManufacturerPermissionFunction.UpdateCatalogArticle);
        private bool AllowedToDeleteCatalogArticle => _selectedManufacturer.HasPermission(ManufacturerPermissionFunction.DeleteCatalogArticle);
        /// <summary>
        /// True if the manufacturer grants at least one of add, update or delete for catalog
        /// articles; UpdateViewButtons widens this with the add-device permission.
        /// </summary>
        private bool HasAnyCatalogArticlePermission => AllowedToAddCatalogArticles || AllowedToUpdateCatalogArticles || AllowedToDeleteCatalogArticle;

        private bool AllowedToUpdateDeviceClasses
        {
            get
            {
                // Returns false when no device class is selected or no manufacturer is set; only
                // then is the edit-device-classes permission checked.
                if (View.SelectedDeviceClass == null || _selectedManufacturer == null) return false;
                return _selectedManufacturer.HasPermission(ManufacturerPermissionFunction.EditManufacturerDeviceClasses);
            }
        }

        private bool AllowedToAddDevices => _selectedManufacturer.HasPermission(ManufacturerPermissionFunction.AddDevice);
        /// <summary>
        /// Checked against the logged-in user's global permissions, not against the manufacturer,
        /// unlike the other properties here.
        /// </summary>
        private bool AllowedToRequestNewDevice => _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.RequestDeviceTask);
        private bool AllowedToCreateDeviceFromCatalogArticle => _selectedManufacturer.HasPermission(ManufacturerPermissionFunction.AddDevice);

        #region Interface implementation

        public void ChangeEditMode(bool enable)
        {
            // Goes through the base class helper so other views of the session get
            // EditModeChangedEvent, which in turn calls EditModeChanged here to refresh the
            // buttons.
            SetEditModeAndSendEditModeChangedEvent(enable);
        }

        public void SelectedDeviceClassChanged()
        {
            // Buttons are updated first, so they reflect the new selection even when the method
            // returns early because nothing is selected.
            UpdateViewButtons();

            if (View.SelectedDeviceClass == null) return;

            // Clears the grid list before loading; if no manufacturer event has arrived yet, it
            // stays empty.
            View.CatalogArticles = new List<CatalogArticle>();

            if (!_isFirstTimeSelectedManufacturerChanged)
            {
                // Classes with an Id are fetched in a single service call. Example: selecting
                // class 5 and the placeholder loads the articles of class 5 here, then the
                // placeholder adds the unclassified ones below.
                if (View.SelectedDeviceClasses.Any(d => d.Id.HasValue))
                {
                    View.CatalogArticles = _manufacturerCatalogService.GetCatalogArticlesByDeviceClassIds(
                        View.SelectedDeviceClasses.Where(d => d.Id.HasValue).Select(d => d.Id.Value).ToList());
                }

                // Only the placeholder class inserted by SetDeviceClassesForCurrentManufacturer
                // has no Id; AddRange appends to either the fetched list or the empty one from
                // above.
                if (View.SelectedDeviceClasses.Any(d => !d.Id.HasValue))
                {
                    View.CatalogArticles.AddRange(_manufacturerCatalogService.GetUnclassifiedCatalogArticlesByManufacturer(_selectedManufacturer.Id.Value));
                }
            }

            View.RefreshCatalogArticlesGrid();
            // The placeholder's null Id is dropped, so dynamic columns are generated only for real
            // device classes.
            View.GenerateDynamicCatalogArticleColumns(View.SelectedDeviceClasses.Select(x => x.Id).WithoutNulls().ToList());
        }

        public void ShowDeviceClassDetailView()
        {
            // Nothing opens without a selected class; edit mode in the opened window also depends
            // on the permission checks in the parameter builder.
            if (View.SelectedDeviceClass == null) return;

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.DeviceClassDetail,
                    Parameter = CreateDeviceClassDetailParameterToEditDeviceClass(View.SelectedDeviceClass),
                });
        }

        public void AddNewCatalogArticle()
        {
            // The new article is prefilled with the current manufacturer and the selected device
            // class, and since it has no Id the detail window gets an empty sibling list.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.CatalogArticleDetails,
                Parameter = CreateCatalogArticleDetailParameterToEditCatalogArticle(CreateNewCatalogArticleFromSelection())
            });
        }

        public void DeleteSelectedCatalogArticles()
        {
            // Does nothing on null or empty selection; the confirmation shows the article numbers
            // of every selected article.
            if (View.SelectedCatalogArticles == null || View.SelectedCatalogArticles.Count == 0) return;

            if (!View.AskIfSelectedItemsShouldReallyBeDeleted(View.SelectedCatalogArticles.Select(c => c.ArticleNumber).ToList())) return;
            if (!View.SelectedCatalogArticle.Id.HasValue) return;

            // Deletes on the server first, then removes the same instances from the view's list so
            // the grid matches without a reload.
            _manufacturerCatalogService.DeleteCatalogArticlesByIds(View.SelectedCatalogArticles.Select(c => c.Id.Value).ToList());
            View.CatalogArticles.RemoveRange(View.SelectedCatalogArticles);
        }

        public void EditSelectedCatalogArticles()
        {
            // The mass-edit window receives a copy of the selection list and the current edit
            // mode.
            var parameter = new MassEditCatalogArticleParameter
            {
                CallingForm = View.ParentFormOrSelf,
                CatalogArticles = View.SelectedCatalogArticles.ToList(),
                EditMode = EditMode
            };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.MassEditCatalogArticles,
                    Parameter = parameter,
                });

            // Re-reads the grid content after publishing the request so the displayed rows show
            // current values.
            View.RefreshCatalogArticlesGridContent();
        }

        public void SelectedCatalogArticlesChanged()
        {
            UpdateViewButtons();
        }

        public void SaveCatalogArticleImportTemplate()
        {
            View.SaveCatalogArticleImportTemplate();
        }

        public string GetLastOpenFileDialogPath()
        {
            // Read and written by the view's file dialogs; ImportCatalogArticlesFromExcel also
            // updates it from the chosen file.
            return _userSettings.LastFileDialogPath;
        }

        public void SetLastOpenFileDialogPath(string filePath)
        {
            _userSettings.LastFileDialogPath = filePath;
            // Persists at once so the path is kept across sessions.
            _userSettings.Save();
        }

        public void DownloadCatalogArticleExcelTemplate(string fileName, ExcelVersion excelVersion, bool openFile)
        {
            // Without a stored manufacturer Id no template is requested.
            if (!_selectedManufacturer.Id.HasValue) return;

            // The template is built for the chosen Excel format and the user's GUI language, and
            // is specific to the manufacturer.
            var information = new CatalogArticleTemplateInformation { ExcelVersion = excelVersion, GuiLanguage = _applicationContextProvider.User.ConfigData.Custom.GuiLanguage, ManufacturerId = _selectedManufacturer.Id.Value };
            var result = _manufacturerCatalogService.DownloadCatalogArticleImportTemplate(information);

            // The returned bytes are written to the chosen file, which is then opened only when
            // requested.
            _fileWriter.SaveBinaryFile(fileName, result);

            if (openFile) _open.File(fileName);
        }

        public void StartImoprtingCatalogArticles()
        {
            // The view picks the file and language, then calls back into
            // ImportCatalogArticlesFromExcel.
            View.ImportCatalogArticles();
        }

        public void ImportCatalogArticlesFromExcel(string fileName, string filePath, string language, bool forceSave = false)
        {
            try
            {
                // Returns before any file access, so no job is created and no job event is
                // published.
                if (_selectedManufacturer == null || !_selectedManufacturer.Id.HasValue)
                {
                    return; // Can't import catalog articles without a manufacturer! 
                }

                // Stores the folder containing the chosen file, not the file itself, as the next
                // dialog start path.
                _userSettings.LastFileDialogPath = new DirectoryInfo(filePath).Parent.FullName;
                _userSettings.Save();

                var inputFileInfo = new FileInfo(filePath);
                // The one language code is used for parsing both dates and numbers in the sheet.
                var settings = new CatalogArticleImportSettings 
                {
                    DateTimeLanguageCode = language,
                    NumberLanguageCode = language,
                    ManufacturerId = _selectedManufacturer.Id.Value,
                };

                // The whole file is read and sent for analysis first; an IOException here, for
                // example from a file locked by Excel, goes to the catch below.
                var dataToAnalyze = File.ReadAllBytes(filePath);
                var result = _manufacturerCatalogService.AnalyzeImport(dataToAnalyze, settings);

                // A failed analysis does not stop the import by itself; the user sees the result
                // and may continue anyway.
                if (!result.Successful)
                {
                    if (!View.AskIfCatalogArticleImportShouldBeForced(result))
                    {
                        return; // import aborted
                    }
                }

                // The progress object has no handler attached here, so upload progress is not
                // shown by this presenter.
                var progressIndicator = new Progress<double>();

                // The file is uploaded in chunks, and the callback receives the upload id; the job
                // is created with fileName as its name and the same settings used for analysis.
                _uploadChunkedDocument.Upload(inputFileInfo.FullName, progressIndicator, 
                    uploadId =>
                    {
                        _manufacturerCatalogService.CreateImportJob(fileName, settings, uploadId);
                    });
            }
            catch (IOException)
            {
                // Only IOException is caught; other exceptions leave the method without publishing
                // the job event.
                View.ShowErrorMessageFileAlreadyInUse();
            }

            // Reached after the upload call or after an IOException was handled; the early returns
            // above skip it.
            PublishJobCreatedEvent();
        }

        public void CreateDeviceFromCatalogArticle()
        {
            // Uses the single selected article; the button is enabled only when exactly one
            // article without a linked device is selected.
            if (!View.SelectedCatalogArticle.Id.HasValue) return;

            // The service composes an unsaved device prefilled from the article, which opens as a
            // new device in edit mode.
            var newDevice = _manufacturerCatalogService.GetNewComposedDeviceByCatalogArticle(View.SelectedCatalogArticle.Id.Value);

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
                    ComposedDevice = newDevice,
                },
            });
        }

        public void ReanalyzeCatalogArticles()
        {
            // Without a manufacturer Id nothing is reanalyzed.
            if (!_selectedManufacturer.Id.HasValue)
            {
                return;
            }

            _manufacturerCatalogService.ReanalyzeCatalogArticles(_selectedManufacturer.Id.Value);
            // Reuses the selection handler to reload the articles of the selected classes before
            // telling the user that reanalysis is finished.
            SelectedDeviceClassChanged();
            View.ShowReanalyzingIsFinishedMessage();
        }

        public string GetCurrentUiLanguage()
        {
            return _applicationContextProvider.User.ConfigData.Custom.GuiLanguage;
        }

        public void RequestNewDevice()
        {
            // The task window gets a new device composed from the selected article, built by
            // CreateRequestNewDeviceParameter.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.TaskRequestNewDevice,
                    Parameter = CreateRequestNewDeviceParameter(),
                });
        }

        public void DoIndesignExport()
        {
            var fileName = View.GetIndesignExportFileName();

            // A null or empty name means the save dialog was cancelled, so no export is requested.
            if (string.IsNullOrEmpty(fileName)) return;

            // The export is generated by the service for the whole manufacturer and written as
            // bytes to the chosen file.
            var result = _manufacturerCatalogService.CreatePrintoLuxInDesignExportFor(_selectedManufacturer.Id.Value);
            _fileWriter.SaveBinaryFile(fileName, result);
        }

        public UserSetting GetCurrentUsersUserSettings()
        {
            return _applicationContextProvider.User.ConfigData;
        }

        public void ShowCatalogArticlePropertyDefinitionsConfiguration()
        {
            if (_selectedManufacturer == null || !_selectedManufacturer.Id.HasValue) return;

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.ManufacturerCatalogArticlePropertyDefinitionsConfiguration,
                    Parameter = CreateManufacturerCatalogArticlePropertyDefinitionsConfigurationParameter(_selectedManufacturer)
                }
            );
        }

        public void InitCatalogArticlePropertyDefinitions()
        {
            // Reloads all article property definitions from the service into the shared setup, the
            // same call OnViewLoaded makes.
            CatalogArticlePropertyDefinitionSetup.InitCatalogArticlePropertyDefinitions(_manufacturerCatalogService.GetAllArticlePropertyDefinitions());
        }

        #endregion

        /// <summary>
        /// Subscribes before anything else so session events raised during loading reach this
        /// presenter.
        /// </summary>
        public override void OnViewLoaded()
        {
            RegisterEvents();

            CatalogArticlePropertyDefinitionSetup.InitCatalogArticlePropertyDefinitions(_manufacturerCatalogService.GetAllArticlePropertyDefinitions());
            
            var parameter = Parameter as ManufacturerDetailParameter;
            // A manufacturer passed as parameter is used only if it has an Id; its device classes
            // are loaded directly, without waiting for a selection event.
            if (parameter != null && parameter.Manufacturer?.Id != null)
            {
                _selectedManufacturer = parameter.Manufacturer;
                SetDeviceClassesForCurrentManufacturer();
            }

            // The base implementation runs last, after events, property definitions and device
            // classes are set up.
            base.OnViewLoaded();
        }

        public override void OnViewCleanup()
        {
            // Every handler subscribed in RegisterEvents is removed here before the base cleanup.
            UnregisterEvents();
            base.OnViewCleanup();
        }

        private void PublishJobCreatedEvent()
        {
            // Published on the session aggregator with the Excel import job type.
            SessionEventAggregator.GetEvent<JobCreatedEvent>().Publish(JobType.CatalogArticleExcelImportVersion1);
        }

        private TaskRequestNewDeviceParameter CreateRequestNewDeviceParameter()
        {
            return new TaskRequestNewDeviceParameter
            {
                CallingForm = View.ParentFormOrSelf,
                ComposedDevice = _manufacturerCatalogService.GetNewComposedDeviceByCatalogArticle(View.SelectedCatalogArticle.Id.Value),
                IsNewDeviceFromCatalogArticle = true
            };
        }

        /// <summary>
        /// Handles CatalogArticleSavedEvent from a detail window and updates the grid list in place
        /// instead of reloading it from the service.
        /// </summary>
        private void CatalogArticleSavedInDetailView(CatalogArticle catalogArticle)
        {
            // All three checks compare against the primary selected class, so they need one to be
            // selected.
            if (View.SelectedDeviceClass == null) return;

            // Example: article 7 is listed under class 3 and saved with class 4, so it leaves this
            // list; a saved article in another class that is not listed changes nothing in the
            // list.
            if (IsSavedCatalogArticleNotInCurrentDeviceClass(catalogArticle))
            {
                View.CatalogArticles.Remove(View.CatalogArticles.Single(x => x.Id.Value == catalogArticle.Id.Value));
            }
            else if (IsSavedCatalogArticleInCurrentDeviceClass(catalogArticle))
            {
                // Copies the saved values onto the instance already in the list, so the grid keeps
                // the same object and its position.
                catalogArticle.CloneTo(View.CatalogArticles.First(c => c.Id.Value == catalogArticle.Id.Value));
            }
            else if (IsSavedCatalogArticleNewCatalogArticleAndInCurrentDeviceClass(catalogArticle))
            {
                // A saved article of the current class that is not yet listed, such as a newly
                // created one, is appended.
                View.CatalogArticles.Add(catalogArticle);
            }

            // Filter and scroll positions are saved before the grid is rebuilt and restored
            // afterwards, so the user keeps their place.
            View.StoreGridFilter();
            View.SaveLastScrollbarPositions();

            View.RefreshCatalogArticlesGrid();
            View.RefreshCatalogArticlesGridContent();
            // Columns are regenerated in case the saved article brings property values for the
            // selected classes.
            View.GenerateDynamicCatalogArticleColumns(View.SelectedDeviceClasses.Select(x => x.Id).WithoutNulls().ToList());

            View.LoadLastScrollbarPositions();

            View.RebuildGridFilter();
        }

        private bool IsSavedCatalogArticleNewCatalogArticleAndInCurrentDeviceClass(CatalogArticle catalogArticle)
        {
            // True when the article belongs to the primary selected class and no listed article
            // has its Id; this check runs last, after the two above.
            return catalogArticle.DeviceClassId == View.SelectedDeviceClass.Id && View.CatalogArticles.All(c => c.Id.Value != catalogArticle.Id.Value);
        }

        private bool IsSavedCatalogArticleInCurrentDeviceClass(CatalogArticle catalogArticle)
        {
            return catalogArticle.DeviceClassId == View.SelectedDeviceClass.Id && View.CatalogArticles.Any(c => c.Id.Value == catalogArticle.Id.Value);
        }

        private bool IsSavedCatalogArticleNotInCurrentDeviceClass(CatalogArticle catalogArticle)
        {
            return catalogArticle.DeviceClassId != View.SelectedDeviceClass.Id && View.CatalogArticles.Any(c => c.Id.Value == catalogArticle.Id.Value);
        }

        private CatalogArticle CreateNewCatalogArticleFromSelection()
        {
            var catalogArticle = new CatalogArticle()
            {
                ManufacturerId = _selectedManufacturer.Id.Value,
                ManufacturerName = _selectedManufacturer.ManufacturerName,
                DeviceClassId = View.SelectedDeviceClass.Id,
                DeviceClassName = View.SelectedDeviceClass.DeviceClassName,
            };

            return catalogArticle;
        }

        /// <summary>
        /// Each handler here must have a matching Unsubscribe in UnregisterEvents.
        /// </summary>
        private void RegisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Subscribe(EditModeChanged);
            SessionEventAggregator.GetEvent<ManufacturerSelectedEvent>().Subscribe(SelectedManufacturerChanged);
            SessionEventAggregator.GetEvent<RequestReloadCatalogArticlesGridEvent>().Subscribe(ReloadCatalogArticlesGridRequested);
            SessionEventAggregator.GetEvent<CatalogArticleSavedEvent>().Subscribe(CatalogArticleSavedInDetailView);
        }

        private void UnregisterEvents()
        {
            SessionEventAggregator.GetEvent<EditModeChangedEvent>().Unsubscribe(EditModeChanged);
            SessionEventAggregator.GetEvent<ManufacturerSelectedEvent>().Unsubscribe(SelectedManufacturerChanged);
            SessionEventAggregator.GetEvent<RequestReloadCatalogArticlesGridEvent>().Unsubscribe(ReloadCatalogArticlesGridRequested);
            SessionEventAggregator.GetEvent<CatalogArticleSavedEvent>().Unsubscribe(CatalogArticleSavedInDetailView);
        }

        /// <summary>
        /// The event payload is ignored; any request simply rebuilds the grid from the current
        /// list.
        /// </summary>
        private void ReloadCatalogArticlesGridRequested(string unused)
        {
            View.RefreshCatalogArticlesGrid();
        }

        private void EditModeChanged(bool isEnabled)
        {
            UpdateViewButtons();
        }

        private IViewParameter CreateDeviceClassDetailParameterToEditDeviceClass(DeviceClass deviceClass)
        {
            return new DeviceClassDetailParameter
            {
                CallingForm = View.ParentFormOrSelf,
                Manufacturers = null,
                DeviceClass = deviceClass,
                EditMode = EditMode && AllowedToUpdateDeviceClasses,
                AllowSwitchEditMode = AllowedToUpdateDeviceClasses
            };
        }

        private IViewParameter CreateCatalogArticleDetailParameterToEditCatalogArticle(CatalogArticle catalogArticle)
        {
            return new CatalogArticleDetailParameter
            {
                CallingForm = View.ParentFormOrSelf,
                DeviceClassesForManufacturer = View.DeviceClasses,
                CatalogArticle = catalogArticle,
                EditMode = EditMode && AllowedToUpdateCatalogArticles,
                AllowSwitchEditMode = AllowedToUpdateCatalogArticles,
                IsAllowedToCreateDeviceFromCatalogArticle = AllowedToCreateDeviceFromCatalogArticle,
                CatalogArticleList = catalogArticle.Id != null ? View.CatalogArticles.ToList() : new List<CatalogArticle>()
            };
        }

        private IViewParameter CreateManufacturerCatalogArticlePropertyDefinitionsConfigurationParameter(Manufacturer manufacturer)
        {
            return new ManufacturerCatalogArticlePropertyDefinitionsConfigurationParameter
            {
                CallingForm = View.ParentFormOrSelf,
                Manufacturer = manufacturer,
                EditMode = EditMode,
            };
        }

        private void SelectedManufacturerChanged(Manufacturer manufacturer)
        {
            // The manufacturer is stored and shown even on the first event; a null manufacturer is
            // stored without updating the view.
            _selectedManufacturer = manufacturer;

            if (_selectedManufacturer != null)
            {
                View.SetCurrentManufacturer(_selectedManufacturer);
            }

            // The first event only clears the flag; device classes are not loaded and the article
            // list is not cleared.
            if (_isFirstTimeSelectedManufacturerChanged)
            {
                _isFirstTimeSelectedManufacturerChanged = false;
                return;
            }

            // Later events load the new manufacturer's classes and empty the grid until classes
            // are selected again.
            SetDeviceClassesForCurrentManufacturer();
            View.CatalogArticles = new List<CatalogArticle>();

            UpdateViewButtons();
        }

        private void SetDeviceClassesForCurrentManufacturer()
        {
            // View events are suppressed while the class list is replaced and the filter row is
            // selected, so selection handlers do not run against a half-built list.
            View.SetSuppressEvents(true);

            if (_selectedManufacturer?.Id != null)
            {
                View.DeviceClasses = _deviceService.GetDeviceClassesByManufacturerId(_selectedManufacturer.Id.Value);
                View.SetSuppressEvents(true);
            }
            else
            {
                View.DeviceClasses = new List<DeviceClass>();
                View.SetSuppressEvents(true);

                View.CatalogArticles = new List<CatalogArticle>();
            }

            if (_selectedManufacturer != null)
            {
                // The placeholder has no Id, which is how SelectedDeviceClassChanged recognizes it
                // and loads unclassified articles.
                View.DeviceClasses.Insert(0, new DeviceClass { DeviceClassName = StringResources.LID_DummyDeviceClassForCatalogArticlesName, ManufacturerId = _selectedManufacturer.Id.Value });
            }

            View.SelectDeviceClassesGridFilterRow();
            // Events are switched on again only once the list and filter-row selection are
            // complete.
            View.SetSuppressEvents(false);
        }

        private void UpdateViewButtons()
        {
            // Users who can only add devices still get an enabled edit-mode button; the button
            // shows as checked only while edit mode is on.
            var hasAnyCatalogArticlePermission = HasAnyCatalogArticlePermission || AllowedToAddDevices;
            View.CheckEditModeButton(EditMode && hasAnyCatalogArticlePermission);
            View.EnableEditModeButton(hasAnyCatalogArticlePermission);

            // Device class details need exactly one selected class with an Id, so the placeholder
            // row keeps the button disabled.
            View.EnableDeviceClassDetailsButton(View.IsExactlyOneDeviceClassSelected && View.SelectedDeviceClass.Id.HasValue);
            View.EnableReanalyzeCatalogArticlesButton(EditMode && AllowedToUpdateCatalogArticles);
            View.EnableImportCatalogArticlesButton(EditMode && AllowedToAddCatalogArticles);

            View.ShowIndesignExportRibbonGroup(_selectedManufacturer.HasPermission(ManufacturerPermissionFunction.AllowInDesignExport));

            // Creating a device or requesting one requires exactly one selected article that is
            // not yet linked to a device; only the request is allowed outside edit mode.
            View.EnableCreateDeviceFromCatalogArticleButton(EditMode && AllowedToAddDevices && View.IsExactlyOneCatalogArticleSelected && !View.SelectedCatalogArticle.DeviceId.HasValue);
            View.EnableAddCatalogArticleButton(EditMode && AllowedToAddCatalogArticles && View.IsExactlyOneDeviceClassSelected);
            // Mass edit requires at least one selected article and exactly one selected device
            // class, and works only in edit mode.
            View.EnableMassEditButton(EditMode && AllowedToUpdateCatalogArticles && View.SelectedCatalogArticles != null && View.SelectedCatalogArticles.Count > 0 && View.IsExactlyOneDeviceClassSelected);

            View.EnableRequestNewDeviceTaskButton(AllowedToRequestNewDevice && View.IsExactlyOneCatalogArticleSelected && !View.SelectedCatalogArticle.DeviceId.HasValue);
            // Delete works only in edit mode with the delete permission and a non-empty selection,
            // but does not require a single device class.
            View.EnableDeleteCatalogArticleButton(EditMode && AllowedToDeleteCatalogArticle && View.SelectedCatalogArticles != null && View.SelectedCatalogArticles.Count > 0);
        }
    }
}
