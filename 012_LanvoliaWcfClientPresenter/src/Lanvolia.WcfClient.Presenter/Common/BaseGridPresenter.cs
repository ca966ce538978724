/*
 * Backs a grid view with the dialogs it can open and the user data it reads. Each Show method
 * builds a parameter object from the view's current state and the passed grid. It then publishes a
 * CreateShellRequest on the global event aggregator, tagged with the view's session id and naming
 * the shell to create. User permissions and config data come from the application context
 * provider. On view load the export buttons follow the ExcelExport permission, and after
 * RegisterEventForSessionEventAggregator has run, a data-language change in the session's config
 * data makes the view refresh.
 */
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Settings;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.Common
{
    public class BaseGridPresenter : SessionPresenter<IBaseGridView>,
                                     IBaseGridPresenter
    {
        private readonly IApplicationContextProvider _applicationContextProvider;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Set only after Subscribe returns without error, so a failed subscription leaves it false
        /// and a later call tries again.
        /// </summary>
        private bool _registerEventForSessionEventAggregatorCompleted;

        public BaseGridPresenter(IApplicationContextProvider applicationContextProvider,
                                 IShowMessage showMessage,
                                 IEventAggregator eventAggregator) : base(applicationContextProvider,
                                                                          showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// The grid arrives as object and is handed on unchanged inside the shell parameter; this
        /// presenter never inspects it.
        /// </summary>
        public void ShowExcelExport(object grid)
        {
            // The request goes through the global aggregator rather than SessionEventAggregator,
            // and the target session is identified by SessionId inside the request.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.GridExcelExport,
                    Parameter = CreateExcelExportParameter(grid)
                }
                );
        }

        public void ShowXmlExport(object grid)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.GridXmlExport,
                    Parameter = CreateXmlExportParameter(grid)
                }
                );
        }

        public void ShowExtendedFilter(object grid)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.ExtendedFilterView,
                    Parameter = CreateExtendedFilterParameter(grid)
                }
                );
        }

        public void ShowFieldChooser(object grid)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(
                new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.FieldChooser,
                    Parameter = CreateFieldChooserParameter(grid)
                }
                );
        }

        public bool CurrentUserHasPermissionToReadContactData()
        {
            return
                _applicationContextProvider.User.HasPermission(
                    GlobalPermissionFunction.ReadContactPersons);
        }


        public UserSetting GetUserSettings()
        {
            return _applicationContextProvider.User.ConfigData;
        }

        public UserSetting GetDefaultUserSettings()
        {
            return _applicationContextProvider.User.DefaultConfigData;
        }

        #region session event handling

        /// <summary>
        /// A second call returns at the guard, so ConfigDataChanged is subscribed at most once per
        /// presenter; any exception from Subscribe is swallowed and leaves the flag false.
        /// </summary>
        public void RegisterEventForSessionEventAggregator()
        {
            if (_registerEventForSessionEventAggregatorCompleted)
            {
                return;
            }

            //register the events only once so that the event is only raised once for any event publish!
            try
            {
                SessionEventAggregator.GetEvent<ConfigDataChangedEvent>().Subscribe(ConfigDataChanged);
                _registerEventForSessionEventAggregatorCompleted = true;
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// UpdateViewButtons runs before base.OnViewLoaded, so the export buttons already reflect
        /// the ExcelExport permission when the base load logic runs.
        /// </summary>
        public override void OnViewLoaded()
        {
            UpdateViewButtons();
            base.OnViewLoaded();
        }

        #region private methods

        private ExtendedFilterParameter CreateExtendedFilterParameter(object grid)
        {
            var parameter = new ExtendedFilterParameter {CallingForm = View.ParentFormOrSelf};

            parameter.Grid = grid;
            return parameter;
        }

        /// <summary>
        /// UniqueFileName is always true, and parts-list export is offered only when the view
        /// reports a devices base grid.
        /// </summary>
        private ExcelGridExportParameter CreateExcelExportParameter(object grid)
        {
            var parameter = new ExcelGridExportParameter
                            {
                                CallingForm = View.ParentFormOrSelf,
                                GridEx = grid,
                                Caption = View.ExcelExportCaption,
                                UniqueFileName = true,
                                DefaultFileName = View.ExportDefaultFileName,
                                AllowPartsListExport = View.GridIsDevicesBaseGrid(),
                                AllowDefaultExportFormat = View.AllowStandardExport
                            };
            return parameter;
        }

        /// <summary>
        /// Takes the same settings as the Excel parameter apart from the parts-list option; the
        /// unique-name flag is called CreateUniqueFileName on this type.
        /// </summary>
        private XmlGridExportParameter CreateXmlExportParameter(object grid)
        {
            var parameter = new XmlGridExportParameter
                            {
                                CallingForm = View.ParentFormOrSelf,
                                GridEx = grid,
                                Caption = View.XmlExportCaption,
                                CreateUniqueFileName = true,
                                DefaultFileName = View.ExportDefaultFileName,
                                AllowDefaultExportFormat = View.AllowStandardExport
                            };
            return parameter;
        }

        private FieldChooserParameter CreateFieldChooserParameter(object grid)
        {
            var parameter = new FieldChooserParameter {CallingForm = View.ParentFormOrSelf, GridEx = grid};
            return parameter;
        }

        /// <summary>
        /// The single ExcelExport permission decides whether the export buttons are enabled.
        /// </summary>
        private void UpdateViewButtons()
        {
            View.EnableExportButtons(_applicationContextProvider.User.HasPermission(GlobalPermissionFunction.ExcelExport));
        }

        /// <summary>
        /// Only the DataLanguage key triggers a view refresh; every other config key is ignored.
        /// </summary>
        private void ConfigDataChanged(ConfigDataKeys key)
        {
            if (key == ConfigDataKeys.DataLanguage)
            {
                View.DataLanguageChanged();
            }
        }

        #endregion private methods
    }
}
