/*
 * Lets the user edit many composed devices at once in a grid. On load it fetches the devices for
 * the ids passed in, gives the view clones, and loads the lookup lists for device classes, types
 * and manufacturers. The kind of the current cell (string, numeric, value list or date) decides
 * which mass-edit buttons are enabled and which shell opens; shells are requested through
 * CreateShellEvent with a MassEditParameter that describes the selected devices and property.
 * SaveChanges copies the edits back and asks the grid to reload. It then saves up to 25 devices
 * directly, or hands batches of 25 to a progress shell. The two duplicate-question flags are reset
 * at each save and shared by all batches of that save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
using Lanvolia.WcfClient.Common.Entities.Responses;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Devices;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Devices;
using Lanvolia.WcfClient.Presenter.Interfaces.MassEdit;
using Microsoft.Practices.Prism.Events;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Presenter.Devices
{
    public class MassEditComposedDevicesPresenter : SessionPresenter<IMassEditComposedDevicesView>,
        IMassEditComposedDevicesPresenter
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IComposedDeviceService _composedDeviceService;
        private readonly IComposedDeviceInformationService _composedDeviceInformationService;
        /// <summary>
        /// Service-fetched devices; the view edits clones of them, matched back by Id when saving.
        /// </summary>
        private List<ComposedDevice> _originalComposedDevices;
        /// <summary>
        /// Set only through the Allow methods; while false, the matching buttons stay disabled.
        /// </summary>
        private bool _allowMassEditForStrings;
        private bool _allowMassEditForValueLists;
        private bool _allowMassEditForDates;
        private bool _shouldSaveDuplicateDevices;
        /// <summary>
        /// True once the duplicate question has been settled for the current save, either by asking
        /// the user or by deciding that no question is needed.
        /// </summary>
        private bool _askedIfDuplicateDivesShouldBeSaved;

        public MassEditComposedDevicesPresenter(IApplicationContextProvider applicationContextProvider,
            IComposedDeviceService composedDeviceService,
            IComposedDeviceInformationService composedDeviceInformationService,
            IEventAggregator eventAggregator,
            IShowMessage showMessage) :
            base(applicationContextProvider, showMessage)
        {
            _composedDeviceService = composedDeviceService;
            _composedDeviceInformationService = composedDeviceInformationService;
            _eventAggregator = eventAggregator;
        }

        #region IMassEditComposedDevicesPresenter Members

        /// <summary>
        /// Numeric cells open the same shell as string cells.
        /// </summary>
        public void ShowMassEditSetValueShell()
        {
            if (View.CurrentCellHasStringValue)
            {
                ShowMassEditShell(ShellCreatorNames.MassEditSetValueForStrings);
            }

            if (View.CurrentCellHasNumericValue)
            {
                ShowMassEditShell(ShellCreatorNames.MassEditSetValueForStrings);
            } 
            else if (View.CurrentCellHasValueListValue)
            {
                ShowMassEditShell(ShellCreatorNames.MassEditSetValueForValueLists);
            }
            else if (View.CurrentCellHasDateValue)
            {
                ShowMassEditShell(ShellCreatorNames.MassEditSetValueForDates);
            }
        }

        public void ShowMassEditSearchAndReplaceShell()
        {
            ShowMassEditShell(ShellCreatorNames.MassEditSearchAndReplaceValue);
        }

        
        public void ShowMassEditAddValueShell()
        {
            ShowMassEditShell(ShellCreatorNames.MassEditAddValue);
        }


        public void ShowMassEditCleanupValuesShell()
        {
            ShowMassEditShell(ShellCreatorNames.MassEditCleanupValue);
        }

        public void ShowMassEditEditSpacingShell()
        {
            ShowMassEditShell(ShellCreatorNames.MassEditEditSpacing);
        }

        public void ShowMassEditEditCaseShell()
        {
            ShowMassEditShell(ShellCreatorNames.MassEditEditCase);
        }
        
        public void EnableMassEditMode()
        {
            // Each branch enables buttons only when at least one device is selected and the
            // permission is set; numeric cells use the string permission.
            if (View.CurrentCellHasStringValue)
            {
                View.SetMassEditButtonsForStrings(View.SelectedDevices != null &&
                                                  View.SelectedDevices.Count > 0 &&
                                                  _allowMassEditForStrings);
            }
            else if (View.CurrentCellHasNumericValue)
            {
                View.SetMassEditButtonsForNumbers(View.SelectedDevices != null &&
                                                  View.SelectedDevices.Count > 0 &&
                                                  _allowMassEditForStrings);
            }
            else if (View.CurrentCellHasValueListValue)
            {
                View.SetMassEditButtonsForValueLists(View.SelectedDevices != null &&
                                                     View.SelectedDevices.Count > 0 &&
                                                     _allowMassEditForValueLists);
            }
            else if (View.CurrentCellHasDateValue)
            {
                View.SetMassEditButtonsForDates(View.SelectedDevices != null &&
                                                View.SelectedDevices.Count > 0 &&
                                                _allowMassEditForDates);
            }
            else
            {
                View.DisableMassEditButtons();
            }   
        }

        public bool SaveChanges()
        {
            // Reset here so that the user is asked at most once per save, across all its batches.
            _shouldSaveDuplicateDevices = false;
            _askedIfDuplicateDivesShouldBeSaved = false;

            // Must run first: the originals receive the grid's edits only in this step.
            ApplyChangesToOriginalDeviceList();
            // packageing if more than 25 devices should be saved.
            if (_originalComposedDevices.Count <= 25)
            {
                // Up to 25 devices are saved in a single call; for example, 25 devices are saved
                // here, while 26 go to the progress shell.
                TrySaveDevices(_originalComposedDevices);              
            }
            else
            {
                // let the shell creator everything
                _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.GenericProgressView,
                    Parameter = new GenericProgressParameter
                    {
                        CallingForm = View.ParentFormOrSelf,
                        PacketSizePerAction = 25, // Show progress after each packet was saved
                        TotalNumberOfItems = _originalComposedDevices.Count,
                        ActionList = BuildActionListToSaveDevices(View.ComposedDevices.ToList()),
                        ViewCaption = View.GetSaveDevicesFormCaption(),
                        ObjectTypeName = View.GetDevicesResourceName()
                    }
                });
            }
            // Reached only if no exception escaped; on the direct path, errors other than the
            // uniqueness exception propagate.
            return true;
        }
        
        public void AllowMassEditForDates(bool enable)
        {
            _allowMassEditForDates = enable;
        }

        public void AllowMassEditForStrings(bool enable)
        {
            _allowMassEditForStrings = enable;
        }

        public void AllowMassEditForValueLists(bool enable)
        {
            _allowMassEditForValueLists = enable;
        }

        #endregion

        public override void OnViewLoaded()
        {
            var parameter = Parameter as MassEditComposedDeviceParameter;
            if (parameter != null)
            {
                // Every device in the parameter needs an Id; reading Value of an empty Nullable
                // throws InvalidOperationException.
                _originalComposedDevices = _composedDeviceService.GetComposedDevicesForMassEdit(parameter.ComposedDevices.Select(d => d.Id.Value).ToList()).ToList();
                var list = new List<ComposedDevice>();
                _originalComposedDevices.ForEach(d => list.Add(d.GetClone()));
                View.ComposedDevices = list;               
            }

            // The lookup lists load even when no parameter was given.
            LoadValueLists();

            // Sets the button state for the initial cell before the base load runs.
            EnableMassEditMode();

            base.OnViewLoaded();
        }

        /// <summary>
        /// Consumes the list it is given, so the caller passes a copy. For example, 60 devices
        /// become chunks of 25, 25 and 10, which gives three actions; each closure saves its own
        /// chunk.
        /// </summary>
        private List<Action> BuildActionListToSaveDevices(List<ComposedDevice> devices)
        {
            var groupList = new List<List<ComposedDevice>>();

            while (devices.Count > 0)
            {
                groupList.Add(devices.Take(25).ToList());
                devices.RemoveRange(0, devices.Count >= 25 ? 25 : devices.Count);
            }

            return groupList.Select(d => new Action(() =>
            {
                TrySaveDevices(d);
            })).ToList();
        }

        // CallBacks
        private void DataChanged()
        {
            View.DataChanged();
        }

        private void LoadValueLists()
        {
            AddComposedDeviceInformationResponse response = _composedDeviceInformationService.GetInformationToAddComposedDevice();
            View.DeviceClasses = response.DeviceClasses;
            View.DeviceTypes = response.DeviceTypes;
            View.Manufacturers = response.Manufacturers;
        }

        /// <summary>
        /// Copies the grid edits by Id into the service-fetched originals, then into the
        /// parameter's devices so that the caller's objects show them. It then asks the devices
        /// grid to reload.
        /// </summary>
        private void ApplyChangesToOriginalDeviceList()
        {
            View.ComposedDevices.ForEach(x =>
            {
                x.CloneTo(_originalComposedDevices.FirstOrDefault(y => y.Id == x.Id));
            });

            // This is null when Parameter is not a MassEditComposedDeviceParameter; the
            // null-conditional then passes null targets.
            var parameterDevices = (Parameter as MassEditComposedDeviceParameter)?.ComposedDevices;
            View.ComposedDevices.ForEach(x => x.CloneTo(parameterDevices?.FirstOrDefault(y => y.Id == x.Id)));
            _eventAggregator.GetEvent<RequestReloadDevicesGridEvent>().Publish(String.Empty);
        }

        private void ShowMassEditShell(ShellCreatorNames shellname)
        {
            // Does nothing without at least one selected device and a selected cell.
            if (View.SelectedDevices == null || View.SelectedDevices.Count <= 0)
                return;

            if (View.SelectedCell == null)
                return;

            // If the cell matches none of the kinds, this empty parameter is published as it is.
            var parameter = new MassEditParameter();
            if (View.CurrentCellHasStringValue || View.CurrentCellHasDateValue || View.CurrentCellHasNumericValue)
            {
                parameter = new MassEditParameter
                {
                    Objects = View.SelectedDevices.Cast<object>().ToList(),
                    ShownProperty = View.SelectedCell,
                    ObjectType = View.SelectedDevices[0].GetType(),
                    FormCaptionPropertyName = View.SelectedCellCaption
                };
            }
            else if (View.CurrentCellHasValueListValue)
            {
                List<IIdentity> allowedValues = View.GetCurrentCellValueList();
                // Device classes are limited to those of the first selected device's manufacturer,
                // and an "Undefined" class with Id 0 is appended each time the shell opens.
                if (View.SelectedCell == "DeviceClassId")
                {
                    // only device classes for the right manufacturer are allowed
                    allowedValues =
                        allowedValues.Cast<DeviceClass>()
                            .Where(v => v.ManufacturerId == View.SelectedDevices[0].ManufacturerId)
                            .Cast<IIdentity>()
                            .ToList();

                    // add undefined class if not exists
                    allowedValues.Add(new DeviceClass
                    {
                        DeviceClassName = "Undefined",
                        Id = 0
                    });
                }

                // Value-list shells also receive the calling form and the display and data members
                // so that they can show the choices.
                parameter = new MassEditParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Objects = View.SelectedDevices.Cast<object>().ToList(),
                    ShownProperty = View.SelectedCell,
                    ObjectType = View.SelectedDevices[0].GetType(),
                    AllowedValues = allowedValues,
                    ValueDisplayMember = View.GetCurrentCellDisplayMember(),
                    ValueDataMember = View.GetCurrentCellDataMember(),
                    FormCaptionPropertyName = View.SelectedCellCaption
                };
            }
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = shellname,
                Parameter = parameter
            });

            // Reads the flag from the same parameter instance after publishing; only if the shell
            // set it is the view marked as changed and the grid refreshed.
            if (!parameter.DataChanged)
                return;

            DataChanged();
            View.RefreshGrid();
        }

        /// <summary>
        /// When the view reports no manufacturer or order number change, the first check settles
        /// the question without asking, and saving is forced. Otherwise the first attempt is not
        /// forced; if it throws the uniqueness exception, the user is asked once per save and the
        /// batch is retried with force only after confirmation.
        /// </summary>
        private void TrySaveDevices(List<ComposedDevice> devices)
        {
            if (!View.CheckIfManufacturerOrOrderNumberHasChanged() && !_askedIfDuplicateDivesShouldBeSaved)
            {
                _askedIfDuplicateDivesShouldBeSaved = true;
                _shouldSaveDuplicateDevices = true;
            }

            try
            {
                SavePackageOfDevices(devices, _shouldSaveDuplicateDevices);                

            }
            catch (DeviceHasNoUniqueManufacturerAndArticleNumberException)
            {
                if (!_askedIfDuplicateDivesShouldBeSaved
                    && View.CheckIfManufacturerOrOrderNumberHasChanged())
                {
                    _shouldSaveDuplicateDevices = View.ConfirmSaveDevicesHasNoUniqueManufacturerAndArticleNumberException();
                    _askedIfDuplicateDivesShouldBeSaved = true;
                }
                if (_shouldSaveDuplicateDevices)
                {
                    // The retry runs with _shouldSaveDuplicateDevices true, so the service is
                    // called with forceSave set.
                    TrySaveDevices(devices); // try to save again                
                }
            }
        }

        private void SavePackageOfDevices(List<ComposedDevice> devices, bool forceSave)
        {
            // bugfix: replaces null values with '' for text values
            devices.EmptyListIfNull().ForEach(
                d => d.DeviceProperties.EmptyListIfNull()
                    .ForEach(p => p.PropertyValue = p.PropertyValue == null ? string.Empty : p.PropertyValue));

            // The second argument is always false here; forceSave is passed through unchanged.
            _composedDeviceService.SaveComposedDevices(devices, false, forceSave);
        }
    }
}
