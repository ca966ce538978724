/*
 * Runs a view that lists one manufacturer's catalog article property definitions and the device
 * classes linked to the selected definition. OnViewLoaded reads the manufacturer from the view
 * parameter, loads device classes and definitions through the services, sets the buttons and
 * subscribes to the session's saved event, which OnViewCleanup removes again. Adding and editing
 * publish CreateShellEvent requests that open a detail shell, and definitions saved there come
 * back through CatalogArticlePropertyDefinitionSaved and are merged into the view's list. Link
 * changes go to the service first and are then mirrored in the view's device class list and the
 * definition's DeviceClassIds. Button states combine _editMode with the manufacturer's edit
 * permission.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Common;
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Language;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.CatalogArticles;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.TypeDescriptors;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers;
using Microsoft.Practices.Prism.Events;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Presenter.Manufacturers
{
    /// <summary>
    /// Parameter, View and SessionEventAggregator are not declared here and come from the
    /// SessionPresenter base.
    /// </summary>
    public class ManufacturerCatalogArticlePropertyDefinitionsConfigurationPresenter : SessionPresenter<IManufacturerCatalogArticlePropertyDefinitionsConfigurationView>, IManufacturerCatalogArticlePropertyDefinitionsConfigurationPresenter
    {
        /// <summary>
        /// Used for the user's GUI language in the delete prompt and for the language list passed
        /// to type descriptor registration on close.
        /// </summary>
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IDeviceService _deviceService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IManufacturerCatalogService _manufacturerCatalogService;
        /// <summary>
        /// Stays false unless OnViewLoaded copies it from a parameter whose manufacturer has an Id,
        /// or ChangeEditMode sets it.
        /// </summary>
        private bool _editMode;
        private Manufacturer _manufacturer;
        /// <summary>
        /// Loaded once in OnViewLoaded; it is the source for the classes shown for a selected
        /// definition and for the classes offered when adding links.
        /// </summary>
        private List<DeviceClass> _deviceClassesForCurrentManufacturer;

        public ManufacturerCatalogArticlePropertyDefinitionsConfigurationPresenter(IApplicationContextProvider applicationContextProvider, IDeviceService deviceService, IEventAggregator eventAggregator, IManufacturerCatalogService manufacturerCatalogService, IShowMessage showMessage)
            : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
            _deviceService = deviceService;
            _eventAggregator = eventAggregator;
            _manufacturerCatalogService = manufacturerCatalogService;
        }

        /// <summary>
        /// False when no manufacturer was passed, so every edit button stays disabled in that case.
        /// </summary>
        private bool AllowedToEditCatalogArticlePropertyDefinitions => _manufacturer != null && _manufacturer.HasPermission(ManufacturerPermissionFunction.EditCatalogArticlePropertyDefinition);

        public override void OnViewLoaded()
        {
            // With any other parameter type nothing is loaded and the view's definition list is
            // left as it was.
            if (this.Parameter is ManufacturerCatalogArticlePropertyDefinitionsConfigurationParameter parameter)
            {
                this._manufacturer = parameter.Manufacturer;
                // A manufacturer without an Id gets an empty list, and edit mode is not taken from
                // the parameter.
                if (this._manufacturer != null && this._manufacturer.Id.HasValue)
                {
                    this._deviceClassesForCurrentManufacturer = this._deviceService.GetDeviceClassesByManufacturerId(this._manufacturer.Id.Value);
                    this.View.CatalogArticlePropertyDefinitions = this._manufacturerCatalogService.GetCatalogArticlePropertyDefinitionsByManufacturerId(this._manufacturer.Id.Value);
                    this._editMode = parameter.EditMode;
                }
                else
                {
                    this.View.CatalogArticlePropertyDefinitions = new List<CatalogArticlePropertyDefinition>();
                }
            }

            // Runs after the data is assigned to the view.
            base.OnViewLoaded();

            // Sets the initial button states from the loaded manufacturer and edit mode.
            this.UpdateViewButtons();

            // Paired with UnregisterEvents in OnViewCleanup, so saved definitions from detail
            // shells reach this presenter only while the view is loaded.
            RegisterEvents();
        }

        public override void OnViewCleanup()
        {
            UnregisterEvents();
        }

        /// <summary>
        /// Permission is still applied in UpdateViewButtons: with enable true but no
        /// EditCatalogArticlePropertyDefinition permission, the add, delete and link buttons stay
        /// disabled.
        /// </summary>
        public void ChangeEditMode(bool enable)
        {
            this._editMode = enable;
            this.UpdateViewButtons();
        }

        /// <summary>
        /// The three add methods differ only in the format type passed on. The view's list is not
        /// changed here; a new definition appears once its detail shell publishes the saved event.
        /// </summary>
        public void AddNewCatalogArticleStringPropertyDefinition()
        {
            this._eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest { SessionId = this.View.CurrentSessionId, ShellName = ShellCreatorNames.CatalogArticlePropertyDefinitionDetails, Parameter = this.CreateCatalogArticlePropertyDefinitionDetailParameterForAdding(CatalogArticlePropertyDefinitionFormatType.String) });
        }

        public void AddNewCatalogArticleNumberPropertyDefinition()
        {
            this._eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest { SessionId = this.View.CurrentSessionId, ShellName = ShellCreatorNames.CatalogArticlePropertyDefinitionDetails, Parameter = this.CreateCatalogArticlePropertyDefinitionDetailParameterForAdding(CatalogArticlePropertyDefinitionFormatType.Number) });
        }

        public void AddNewCatalogArticleVirtualPropertyDefinition()
        {
            this._eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest { SessionId = this.View.CurrentSessionId, ShellName = ShellCreatorNames.CatalogArticlePropertyDefinitionDetails, Parameter = this.CreateCatalogArticlePropertyDefinitionDetailParameterForAdding(CatalogArticlePropertyDefinitionFormatType.Virtual) });
        }

        public void DeleteCatalogArticlePropertyDefinition()
        {
            // Nothing selected means there is nothing to delete.
            if (this.View.SelectedCatalogArticlePropertyDefinition == null)
            {
                return;
            }
            // The first prompt shows the definition's name in the current user's GUI language; the
            // second asks once more. Either refusal cancels the delete.
            if (!this.View.AskIfCatalogArticlePropertyDefinitionsShouldReallyBeDeleted(this.View.SelectedCatalogArticlePropertyDefinition.PropertyName[this._applicationContextProvider.User.ConfigData.Custom.GuiLanguage]))
            {
                return;
            }
            if (!this.View.AskIfDefinitionShouldReallyReallyReallyBeDeleted())
            {
                return;
            }

            // The service call comes before the local removal, so if it throws, the view list
            // keeps the definition.
            this._manufacturerCatalogService.DeleteCatalogArticlePropertyDefinitionsById(this.View.SelectedCatalogArticlePropertyDefinition.Id.Value.AsList());
            this.View.CatalogArticlePropertyDefinitions.Remove(this.View.SelectedCatalogArticlePropertyDefinition);
        }

        /// <summary>
        /// Opens the detail shell for the selected definition with the current edit mode and
        /// permission.
        /// </summary>
        public void ShowPropertyDefinitionDetailView()
        {
            this._eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest { SessionId = this.View.CurrentSessionId, ShellName = ShellCreatorNames.CatalogArticlePropertyDefinitionDetails, Parameter = this.CreateCatalogArticlePropertyDefinitionDetailParameterForEditing() });
        }

        public void SelectedCatalogArticlePropertyDefinitionChanged()
        {
            // A definition without an Id is treated like no selection.
            if (this.View.SelectedCatalogArticlePropertyDefinition != null && this.View.SelectedCatalogArticlePropertyDefinition.Id.HasValue)
            {
                // Keeps only the cached classes whose Id is in the definition's DeviceClassIds;
                // for cached classes 1, 2, 3 and DeviceClassIds {2, 3}, classes 2 and 3 are shown.
                this.View.DeviceClasses = this._deviceClassesForCurrentManufacturer.Where(x => this.View.SelectedCatalogArticlePropertyDefinition.DeviceClassIds.Contains(x.Id.Value)).ToList();
            }
            else
            {
                this.View.DeviceClasses = new List<DeviceClass>();
            }
            // Selection changes affect the detail, delete and link buttons.
            this.UpdateViewButtons();
        }

        public void AddDeviceClassLinks()
        {
            // Only classes not yet linked are offered; for cached classes 1, 2, 3 with
            // DeviceClassIds {2}, classes 1 and 3 are offered.
            var selectDeviceClassParameter = new SelectDeviceClassParameter { CallingForm = this.View.ParentFormOrSelf, DeviceClasses = _deviceClassesForCurrentManufacturer.Where(d => !this.View.SelectedCatalogArticlePropertyDefinition.DeviceClassIds.Contains(d.Id.Value)).ToList(), SelectedDeviceClasses = new List<DeviceClass>() };
            this._eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest { SessionId = this.View.CurrentSessionId, ShellName = ShellCreatorNames.SelectDeviceClasses, Parameter = selectDeviceClassParameter });

            // The result is read from the parameter's list right after Publish returns; if it is
            // still empty, nothing is linked.
            if (selectDeviceClassParameter.SelectedDeviceClasses.Any())
            {
                // Links are only created for a definition that has an Id.
                if (this.View.SelectedCatalogArticlePropertyDefinition.Id.HasValue)
                {
                    this._manufacturerCatalogService.CreateCatalogArticlePropertyDefinitionToDeviceClassLink(this.View.SelectedCatalogArticlePropertyDefinition.Id.Value, selectDeviceClassParameter.SelectedDeviceClasses.Select(d => d.Id.Value).ToList());

                    // Both the shown list and DeviceClassIds are updated so the next selection
                    // change and the next offer of unlinked classes match the stored links without
                    // a reload.
                    this.View.DeviceClasses.AddRange(selectDeviceClassParameter.SelectedDeviceClasses);
                    this.View.SelectedCatalogArticlePropertyDefinition.DeviceClassIds.AddRange(selectDeviceClassParameter.SelectedDeviceClasses.Select(d => d.Id.Value));
                }
            }
        }

        public void DeleteDeviceClassLinks()
        {
            // Two confirmations are needed; refusing either leaves the links unchanged.
            if (!this.View.AskIfCatalogArticlePropertyLinkssShouldReallyBeDeleted(this.View.SelectedDeviceClasses))
            {
                return;
            }
            if (!this.View.AskIfLinkShouldReallyBeDeleted())
            {
                return;
            }

            // Links are removed on the service before the local lists change.
            this._manufacturerCatalogService.RemoveCatalogArticlePropertyDefinitionToDeviceClassLinks(this.View.SelectedCatalogArticlePropertyDefinition.Id.Value, this.View.SelectedDeviceClasses.Select(d => d.Id.Value).ToList());

            // Holds the selection in a local so the same set is used for both removals below.
            var selectedDeviceClasses = this.View.SelectedDeviceClasses;
            this.View.DeviceClasses.RemoveRange(selectedDeviceClasses);
            this.View.SelectedCatalogArticlePropertyDefinition.DeviceClassIds.RemoveRange(selectedDeviceClasses.Select(d => d.Id.Value));
        }

        public void SelectedDeviceClassChanged()
        {
            this.UpdateViewButtons();
        }

        /// <summary>
        /// Before closing, the shared definition setup is rebuilt from all definitions the service
        /// returns, and type descriptors are registered again for the application's languages.
        /// </summary>
        public void CloseView()
        {
            CatalogArticlePropertyDefinitionSetup.InitCatalogArticlePropertyDefinitions(this._manufacturerCatalogService.GetAllArticlePropertyDefinitions());
            TypeDescriptionProviderRegistration.Register(this._applicationContextProvider.Languages);
            this.View.Close();
        }

        private void RegisterEvents()
        {
            // Subscribed on the session aggregator, so only saves published in this session are
            // received.
            this.SessionEventAggregator.GetEvent<CatalogArticlePropertyDefinitionSavedEvent>().Subscribe(this.CatalogArticlePropertyDefinitionSaved);
        }

        private void UnregisterEvents()
        {
            this.SessionEventAggregator.GetEvent<CatalogArticlePropertyDefinitionSavedEvent>().Unsubscribe(this.CatalogArticlePropertyDefinitionSaved);
        }

        /// <summary>
        /// Unlike the adding parameter, no FieldType is set; the selected definition is passed as
        /// it is.
        /// </summary>
        private CatalogArticlePropertyDefinitionDetailParameter CreateCatalogArticlePropertyDefinitionDetailParameterForEditing()
        {
            return new CatalogArticlePropertyDefinitionDetailParameter { AllowSwitchEditMode = this.AllowedToEditCatalogArticlePropertyDefinitions, CallingForm = this.View.ParentFormOrSelf, EditMode = this._editMode, ManufacturerId = this._manufacturer.Id.Value, CatalogArticlePropertyDefinition = this.View.SelectedCatalogArticlePropertyDefinition };
        }

        /// <summary>
        /// The new definition object is created here with the manufacturer's Id and the matching
        /// format type.
        /// </summary>
        private CatalogArticlePropertyDefinitionDetailParameter CreateCatalogArticlePropertyDefinitionDetailParameterForAdding(CatalogArticlePropertyDefinitionFormatType fieldType)
        {
            return new CatalogArticlePropertyDefinitionDetailParameter { AllowSwitchEditMode = this.AllowedToEditCatalogArticlePropertyDefinitions, CallingForm = this.View.ParentFormOrSelf, EditMode = this._editMode, FieldType = fieldType, ManufacturerId = this._manufacturer.Id.Value, CatalogArticlePropertyDefinition = this.CreateSpecificCatalogArticlePropertyDefinitionByFormatType(fieldType) };
        }

        private CatalogArticlePropertyDefinition CreateSpecificCatalogArticlePropertyDefinitionByFormatType(CatalogArticlePropertyDefinitionFormatType fieldType)
        {
            // Each format type maps to its own definition subclass; any other value throws
            // ArgumentException.
            switch (fieldType)
            {
                case CatalogArticlePropertyDefinitionFormatType.Number:
                    return new CatalogArticleNumberPropertyDefinition { ManufacturerId = this._manufacturer.Id.Value, FormatType = fieldType };

                case CatalogArticlePropertyDefinitionFormatType.String:
                    return new CatalogArticleStringPropertyDefinition { ManufacturerId = this._manufacturer.Id.Value, FormatType = fieldType };

                case CatalogArticlePropertyDefinitionFormatType.Virtual:
                    return new CatalogArticleVirtualPropertyDefinition { ManufacturerId = this._manufacturer.Id.Value, FormatType = fieldType };

                default:
                    throw new System.ArgumentException("Invalid catalog article property definition format type: " + fieldType);
            }
        }

        /// <summary>
        /// Edit actions need both edit mode and permission, while the detail button only needs a
        /// selection, so users without permission can still open details.
        /// </summary>
        private void UpdateViewButtons()
        {
            // Example: with _editMode true but no permission, the edit mode button is shown
            // unchecked and disabled.
            this.View.CheckEditModeButton(this._editMode && this.AllowedToEditCatalogArticlePropertyDefinitions);
            this.View.EnableEditModeButton(this.AllowedToEditCatalogArticlePropertyDefinitions);
            this.View.EnableCatalogArticlePropertyDefinitionDetailButton(this.View.SelectedCatalogArticlePropertyDefinition != null);
            this.View.EnableAddCatalogArticlePropertyDefinitionButton(this._editMode && this.AllowedToEditCatalogArticlePropertyDefinitions);
            this.View.EnableDeleteCatalogArticlePropertyDefinitionButton(this._editMode && this.AllowedToEditCatalogArticlePropertyDefinitions && this.View.SelectedCatalogArticlePropertyDefinition != null);
            this.View.EnableAddDeviceClassLinksButton(this._editMode && this.AllowedToEditCatalogArticlePropertyDefinitions && this.View.SelectedCatalogArticlePropertyDefinition != null);
            // Depends on selected device classes rather than on a selected definition.
            this.View.EnableDeleteDeviceClassLinksButton(this._editMode && this.AllowedToEditCatalogArticlePropertyDefinitions && this.View.SelectedDeviceClasses.Any());
        }

        private void CatalogArticlePropertyDefinitionSaved(CatalogArticlePropertyDefinition catalogArticlePropertyDefinition)
        {
            // Definitions are matched by Id; a known one is updated in place, otherwise the saved
            // one is appended.
            if (this.View.CatalogArticlePropertyDefinitions.Any(x => x.Id == catalogArticlePropertyDefinition.Id))
            {
                // CloneTo writes into the instance already held by the list; Any above ensures
                // Single finds at least one match.
                catalogArticlePropertyDefinition.CloneTo(this.View.CatalogArticlePropertyDefinitions.Single(p => p.Id == catalogArticlePropertyDefinition.Id));
            }
            else
            {
                this.View.CatalogArticlePropertyDefinitions.Add(catalogArticlePropertyDefinition);
            }
            // The grid is refreshed because an in-place update does not change the list itself.
            this.View.RefreshCatalogArticlePropertyDefinitionGrid();
        }
    }
}
