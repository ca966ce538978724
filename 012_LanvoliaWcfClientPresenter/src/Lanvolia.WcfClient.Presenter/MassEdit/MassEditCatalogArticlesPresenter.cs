/*
 * Drives the grid where selected catalog articles are edited in bulk. On load it fetches fresh
 * copies of the passed articles by Id and the matching device class. The view then reports which
 * kind of cell is current, and this presenter enables the matching buttons and opens separate
 * mass-edit shells through a CreateShellEvent that carries a MassEditParameter. SaveChanges copies
 * the edits back onto the caller's article objects. It then saves them in one call or in packets
 * of 25 through a progress shell, and asks at most once per save whether articles without a unique
 * manufacturer and article number should still be stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.CatalogArticles;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.TypeDescriptors;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.MassEdit;

namespace Lanvolia.WcfClient.Presenter.MassEdit
{
    public class MassEditCatalogArticlesPresenter :
        SessionPresenter<IMassEditCatalogArticlesView>,
        IMassEditCatalogArticlesPresenter
    {
        #region Fields

        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IDeviceService _deviceService;
        private readonly IManufacturerCatalogService _manufacturerCatalogService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// These are the article objects passed in by the caller. The view edits separate copies
        /// loaded by Id, and only ApplyChangesToOriginalCatalogArticleList writes the edits back
        /// into these objects.
        /// </summary>
        private List<CatalogArticle> _originalCatalogArticles;

        /// <summary>
        /// Set from outside through the AllowMassEdit methods. EnableMassEditMode uses the strings
        /// flag for both string and numeric cells.
        /// </summary>
        private bool _allowMassEditForStrings;
        private bool _allowMassEditForValueLists;
        private bool _allowMassEditForDates;

        /// <summary>
        /// State of the duplicate prompt for one SaveChanges run. It is reset there and then shared
        /// by every packet save, so the user is asked at most once.
        /// </summary>
        private bool _shouldSaveDuplicateDevices;
        private bool _askedIfDuplicateDivesShouldBeSaved;

        #endregion //Fields

        #region Constructors

        /// <summary>
        /// Creates a new instance of the MassEditCatalogArticlesPresenter class.
        /// </summary>
        public MassEditCatalogArticlesPresenter(IApplicationContextProvider applicationContextProvider,
            IDeviceService deviceService,
            IManufacturerCatalogService manufacturerCatalogService,
            IEventAggregator eventAggregator,
            IShowMessage showMessage)
            : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
            _deviceService = deviceService;
            _manufacturerCatalogService = manufacturerCatalogService;

            _eventAggregator = eventAggregator;
        }

        #endregion //Constructors

        #region Methods

        /// <summary>
        /// Shows a shell for editing a single value for any value which could be edited this way.
        /// </summary>
        public void ShowMassEditSetValueShell()
        {
            // A string cell opens the strings shell but does not return, so the later checks still
            // run. Numeric cells also use the strings shell, while value lists and dates each have
            // their own shell.
            if (View.CurrentCellHasStringValue)
                ShowMassEditShell(ShellCreatorNames.MassEditSetValueForStrings);
            if (View.CurrentCellHasNumericValue)
            {
                ShowMassEditShell(ShellCreatorNames.MassEditSetValueForStrings);
                return;
            }
            if (View.CurrentCellHasValueListValue)
            {
                ShowMassEditShell(ShellCreatorNames.MassEditSetValueForValueLists);
                return;
            }
            if (View.CurrentCellHasDateValue)
            {
                ShowMassEditShell(ShellCreatorNames.MassEditSetValueForDates);
            }
        }

        /// <summary>
        /// Registers possible values of lookup properties
        /// </summary>
        public void RegisterTypeDescriptionProvider()
        {
            TypeDescriptionProviderRegistration.Register(_applicationContextProvider.Languages);
        }

        /// <summary>
        /// Shows a shell for editing search and replace in device data
        /// </summary>
        public void ShowMassEditSearchAndReplaceShell()
        {
            ShowMassEditShell(ShellCreatorNames.MassEditSearchAndReplaceValue);
        }

        /// <summary>
        /// Shows a shell for adding values
        /// </summary>
        public void ShowMassEditAddValueShell()
        {
            ShowMassEditShell(ShellCreatorNames.MassEditAddValue);
        }

        /// <summary>
        /// Shows a shell for cleaning up values
        /// </summary>
        public void ShowMassEditCleanupValuesShell()
        {
            ShowMassEditShell(ShellCreatorNames.MassEditCleanupValue);
        }

        /// <summary>
        /// Shows a shell for editing spaces
        /// </summary>
        public void ShowMassEditEditSpacingShell()
        {
            ShowMassEditShell(ShellCreatorNames.MassEditEditSpacing);
        }

        /// <summary>
        /// Shows a shell for editing the case of values
        /// </summary>
        public void ShowMassEditEditCaseShell()
        {
            ShowMassEditShell(ShellCreatorNames.MassEditEditCase);
        }

        /// <summary>
        /// Disables or enables mass edit functions dependent on the selected value type.
        /// </summary>
        public void EnableMassEditMode()
        {
            if (View.CurrentCellHasStringValue)
            {
                // Each button group is enabled only if at least one article is selected and the
                // matching Allow flag is set. A cell of no known type disables all buttons.
                View.SetMassEditButtonsForStrings(View.SelectedCatalogArticles != null
                    && View.SelectedCatalogArticles.Count > 0
                    && _allowMassEditForStrings);
                return;
            }
            if (View.CurrentCellHasNumericValue)
            {
                View.SetMassEditButtonsForNumbers(View.SelectedCatalogArticles != null
                    && View.SelectedCatalogArticles.Count > 0
                    && _allowMassEditForStrings);
                return;
            }
            if (View.CurrentCellHasValueListValue)
            {
                View.SetMassEditButtonsForValueLists(View.SelectedCatalogArticles != null
                    && View.SelectedCatalogArticles.Count > 0
                    && _allowMassEditForValueLists);
                return;
            }
            if (View.CurrentCellHasDateValue)
            {
                View.SetMassEditButtonsForDates(View.SelectedCatalogArticles != null
                    && View.SelectedCatalogArticles.Count > 0
                    && _allowMassEditForDates);
                return;
            }

            View.DisableMassEditButtons();
        }

        /// <summary>
        /// Validates data and sends them to the application server
        /// </summary>
        /// <returns>true if succedded</returns>
        public bool SaveChanges()
        {
            // Reset so that the answer to the duplicate question from an earlier save is not
            // reused.
            _shouldSaveDuplicateDevices = false;
            _askedIfDuplicateDivesShouldBeSaved = false;

            // The edits are copied onto the original objects and a grid reload is requested before
            // any save is attempted.
            ApplyChangesToOriginalCatalogArticleList();

            // Up to 25 articles are saved in one direct call. More are split into packets of 25
            // and run by the generic progress shell; for example, 60 articles give three actions
            // of 25, 25 and 10 articles.
            if (View.CatalogArticles.Count <= 25)
            {
                TrySaveCatalogArticles(View.CatalogArticles.ToList());
            }
            else
            {
                _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                    new CreateShellRequest
                    {
                        SessionId = View.CurrentSessionId,
                        ShellName = ShellCreatorNames.GenericProgressView,
                        Parameter = new GenericProgressParameter
                        {
                            CallingForm = View.ParentFormOrSelf,
                            PacketSizePerAction = 25,
                            TotalNumberOfItems = View.CatalogArticles.Count,
                            ActionList = BuildActionListToSaveCatalogArticles(View.CatalogArticles.ToList()),
                            ViewCaption = Properties.StringResources.LID_SaveCatalogArticles,
                            ObjectTypeName = Properties.StringResources.LID_CatalogArticles
                        }
                    });
            }
            // Returns true in every case; the outcome of the packet saves does not change it.
            return true;
        }

        /// <summary>
        /// Enables mass edit for dates
        /// </summary>
        /// <param name="enable">A boolean value indicating whether mass edit for dates should be enabled</param>
        public void AllowMassEditForDates(bool enable)
        {
            _allowMassEditForDates = enable;
        }

        /// <summary>
        /// Setzt ob das Massenändern für Zeichenketten aktiviert ist
        /// </summary>
        public void AllowMassEditForStrings(bool enable)
        {
            _allowMassEditForStrings = enable;
        }

        /// <summary>
        /// Allows to edit valuelist values
        /// </summary>
        /// <param name="enable">A boolean value indicating whether editing valuelist values should be enabled</param>
        public void AllowMassEditForValueLists(bool enable)
        {
            _allowMassEditForValueLists = enable;
        }

        /// <summary>
        /// Triggered when the form is loaded
        /// </summary>
        public override void OnViewLoaded()
        {
            var parameter = Parameter as MassEditCatalogArticleParameter;
            if (parameter != null)
            {
                _originalCatalogArticles = parameter.CatalogArticles;
                // Every article passed in must have an Id, since Id.Value is read for each one.
                // The view gets the service's copies, not the caller's objects.
                View.CatalogArticles = _manufacturerCatalogService.GetCatalogArticlesByIds(_originalCatalogArticles.Select(c => c.Id.Value).ToList()).ToList();
            }
            // LoadValueLists reads the first original article, so it expects a parameter holding
            // at least one article.
            LoadValueLists();
            EnableMassEditMode();
            base.OnViewLoaded();
        }

        /// <summary>
        /// Empties the list it is given, so callers pass a ToList copy. Each action captures its
        /// own packet list and saves it through TrySaveCatalogArticles, so every action still holds
        /// its packet when the progress shell runs it.
        /// </summary>
        private List<Action> BuildActionListToSaveCatalogArticles(List<CatalogArticle> catalogArticles)
        {
            var tempList = new List<List<CatalogArticle>>();
            while (catalogArticles.Count > 0)
            {
                tempList.Add(catalogArticles.Take(25).ToList());
                // Removes at most 25 items, matching Take(25), so the loop ends once the last,
                // shorter packet has been taken.
                catalogArticles.RemoveRange(0, catalogArticles.Count >= 25 ? 25 : catalogArticles.Count);
            }

            return tempList.Select(d => new Action(() =>
            {
                TrySaveCatalogArticles(d);
            })).ToList();
        }

        private void DataChanged()
        {
            View.DataChanged();
        }

        private void LoadValueLists()
        {
            // Offers only the device class of the first original article, looked up among its
            // manufacturer's classes. The first article stands for the whole selection.
            View.DeviceClasses = _deviceService.GetDeviceClassesByManufacturerId(_originalCatalogArticles.First().ManufacturerId)
                .Where(d => d.Id == _originalCatalogArticles.First().DeviceClassId).ToList();
        }

        private void ApplyChangesToOriginalCatalogArticleList()
        {
            foreach (var originalCatalogArticle in _originalCatalogArticles)
            {
                foreach (var editedCatalogArticle in View.CatalogArticles)
                {
                    // Articles without an Id on either side are skipped. Each edited copy is
                    // matched to its original by Id value, which costs one comparison for every
                    // pair of original and edited article.
                    if (originalCatalogArticle.Id != null && editedCatalogArticle.Id != null)
                    {
                        if (originalCatalogArticle.Id.Value == editedCatalogArticle.Id.Value)
                        {
                            editedCatalogArticle.CloneTo(originalCatalogArticle);
                        }
                    }
                }
            }

            // Asks the article grid to reload; the empty string payload carries no data.
            _eventAggregator.GetEvent<RequestReloadCatalogArticlesGridEvent>().Publish(string.Empty);
        }

        /// <summary>
        /// Checks which cell is selected and prepares necessary data
        /// </summary>
        private void ShowMassEditShell(ShellCreatorNames shellname)
        {
            // Nothing opens without at least one selected article and a selected cell.
            if (View.SelectedCatalogArticles == null)
                return;
            if (View.SelectedCatalogArticles.Count < 1)
                return;
            if (View.SelectedCell == null)
                return;

            var evt = new MassEditParameter();

            // String, date and numeric cells need only the objects, the property name and its
            // caption. Value-list cells also pass the allowed values and their display and data
            // members. A cell of none of these types still publishes an empty MassEditParameter.
            if (View.CurrentCellHasStringValue || View.CurrentCellHasDateValue || View.CurrentCellHasNumericValue)
            {
                evt = (new MassEditParameter
                {
                    Objects = View.SelectedCatalogArticles.Cast<Object>().ToList(),
                    ShownProperty = View.SelectedCell,
                    ObjectType = View.SelectedCatalogArticles[0].GetType(),
                    FormCaptionPropertyName = View.SelectedCellCaption
                });
            }
            else if (View.CurrentCellHasValueListValue)
            {
                var values = View.GetCurrentCellValueList();
                switch (View.SelectedCell)
                {
                    // For device classes, only those of the first selected article's manufacturer
                    // are offered, plus an entry named Undefined with Id 0 appended at the end.
                    case "DeviceClassId":
                        values = values.Cast<DeviceClass>()
                            .Where(v => v.ManufacturerId == View.SelectedCatalogArticles.First().ManufacturerId)
                            .Cast<IIdentity>()
                            .ToList();
                        values.Add(
                            new DeviceClass {DeviceClassName = "Undefined", Id = 0});
                        break;
                    default:
                        break;
                }

                evt = new MassEditParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Objects = View.SelectedCatalogArticles.Cast<Object>().ToList(),
                    ShownProperty = View.SelectedCell,
                    ObjectType = View.SelectedCatalogArticles[0].GetType(),
                    AllowedValues = values,
                    ValueDisplayMember = View.GetCurrentCellDisplayMember(),
                    ValueDataMember = View.GetCurrentCellDataMember(),
                    FormCaptionPropertyName = View.SelectedCellCaption
                };
            }

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = shellname,
                    Parameter = evt
                });

            // A change is seen here only if the shell sets DataChanged on this same parameter
            // before Publish returns. In that case the view is marked as changed and the grid is
            // redrawn.
            if (!evt.DataChanged)
                return;
            DataChanged();
            View.RefreshGrid();
        }

        private void TrySaveCatalogArticles(List<CatalogArticle> catalogArticles, bool forceSaving = false)
        {
            // When the view reports no change to manufacturer or order number, duplicates are
            // saved without asking, and the prompt is recorded as answered with yes.
            if (!View.CheckIfManufacturerOrOrderNumberHasChanged() && !_askedIfDuplicateDivesShouldBeSaved)
            {
                _askedIfDuplicateDivesShouldBeSaved = true;
                _shouldSaveDuplicateDevices = true;
            }
            try
            {
                SavePackageOfCatalogArticles(catalogArticles);
            }
            catch (DeviceHasNoUniqueManufacturerAndArticleNumberException)
            {
                // The user is asked only once per SaveChanges, and only when manufacturer or order
                // number changed. The answer then holds for every later packet.
                if (!_askedIfDuplicateDivesShouldBeSaved && View.CheckIfManufacturerOrOrderNumberHasChanged())
                {
                    _shouldSaveDuplicateDevices = View.ConfirmSaveCatalogArticleWithNoUniqueManufacturerAndArticleNumber();
                    _askedIfDuplicateDivesShouldBeSaved = true;
                }

                // A yes leads to one retry with forceSaving set. If that retry throws the same
                // exception, forceSaving stops any further recursion and the packet is left as it
                // is.
                if (_shouldSaveDuplicateDevices && !forceSaving)
                {
                    TrySaveCatalogArticles(catalogArticles, true);
                }
            }
        }

        /// <summary>
        /// TrySaveCatalogArticles treats a DeviceHasNoUniqueManufacturerAndArticleNumberException
        /// from this call as the duplicate case.
        /// </summary>
        private void SavePackageOfCatalogArticles(List<CatalogArticle> catalogArticles)
        {
            _manufacturerCatalogService.SaveCatalogArticleMassData(catalogArticles);
        }

        #endregion //Methods
    }
}
