using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Partslist;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.PartsLists
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public class PartsListDetailPresenter : SessionPresenter<IPartsListDetailView>, IPartsListDetailPresenter
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IPartsListService _partsListService;
        private readonly INodeService _nodeService;
        private readonly IUserService _userService;
        private bool _editMode;
        private bool _allowSwitchEditMode;

        private Node _partsListNode;
        /// <summary>
        /// The instance the caller passed in. The view edits only a clone, and SaveChanges copies
        /// the result back here, so other holders of this object see changes only after a save.
        /// </summary>
        private PartsList _originalPartsList;

        /// <summary>
        /// Initialisiert eine neue Instanz von <see cref="PartsListDetailPresenter"/>.
        /// </summary>
        /// <param name="applicationContextProvider">Schnittstelle für den Zugriff auf globale Variablen. Kann entweder den verbundenen Client (bei Verwendung im Client) oder auch den aktuell geöffneten Knoten (bei Verwendung im Browser) zurückliefern.</param>
        /// <param name="eventAggregator">Instanz des EventAggregator</param>
        /// <param name="nodeService">Schnittstelle zum Laden von Knoten.</param>
        /// <param name="partsListService">Schnittstelle zum Laden von Stücklisten.</param>
        /// <param name="showMessage">Schnittstelle zum Anzeigen von Fehlermeldungen.</param>
        /// <param name="userService">Schnittstelle zum Laden von Benutzern.</param>
        public PartsListDetailPresenter(
            IApplicationContextProvider applicationContextProvider,
            IEventAggregator eventAggregator,
            INodeService nodeService,
            IPartsListService partsListService,
            IShowMessage showMessage,
            IUserService userService)
            : base(applicationContextProvider, showMessage)
        {
            _eventAggregator = eventAggregator;
            _partsListService = partsListService;
            _nodeService = nodeService;
            _userService = userService;
        }

        /// <summary>
        /// Enthält, ob Daten der Stückliste verändert wurden
        /// </summary>
        public bool DataChanged { get; set; }

        /// <summary>
        /// Wird nach dem Öffnen des Dialogs ausgeführt.
        /// </summary>
        public override void OnViewLoaded()
        {
            PartsListDetailParameter parameterObject = Parameter as PartsListDetailParameter;

            // If Parameter is not a PartsListDetailParameter, all fields keep their defaults: edit
            // mode off, switching disabled, and no original parts list.
            if (parameterObject != null)
            {
                _originalPartsList = parameterObject.PartsList;
                // hier wird ein Klon der Stückliste geladen, welcher 
                // nach dem Speichern in das Original übernommen wird.
                View.PartsList = _originalPartsList.GetClone();
                _editMode = parameterObject.EditMode;
                _allowSwitchEditMode = parameterObject.AllowSwitchEditMode;

                // Ist die Stückliste einem Knoten zugeordnet, so muessen die Berechtigungen
                // für diesen geprüft werden
                if (_allowSwitchEditMode)
                {
                    // The node is loaded only when switching is allowed, so _partsListNode stays
                    // null otherwise. The caller's permission is then narrowed: switching stays
                    // enabled only if the node also grants UpdatePartsList.
                    _partsListNode = _nodeService.LoadNodeById(_originalPartsList.NodeId);
                    _allowSwitchEditMode = _partsListNode.HasPermission(NodePermissionFunction.UpdatePartsList);
                }
            }

            base.OnViewLoaded();

            // This runs after the parameter has been read, so the buttons reflect the passed edit
            // mode and the narrowed switch permission.
            UpdateViewButtons();
        }

        /// <summary>
        /// Speichern der Stückliste.
        /// </summary>
        public void SaveChanges()
        {
            // The service's return value replaces the view's clone, so anything set during saving
            // is what gets copied back.
            View.PartsList = _partsListService.SavePartsList(View.PartsList);

            // The copy has to happen before the event is published, so subscribers receive the
            // original object already holding the saved state.
            View.PartsList.CloneTo(_originalPartsList);

            // Event absenden
            SessionEventAggregator.GetEvent<PartsListSavedEvent>().Publish(_originalPartsList);

            // DataChanged goes back to false only here, which disables the save buttons again.
            DataChanged = false;

            UpdateViewButtons();

            // In Ribbonbar fuer Stückliste die Buttons aktualisieren
            View.InvokeContextualItemChangedEvent();
        }

        /// <summary>
        /// Zeigt den Knoten an
        /// </summary>
        public void ShowNodeDetailShell()
        {
            NodeDetailParameter nodeDetailParameter = new NodeDetailParameter
            {
                CallingForm = View.ParentFormOrSelf,
                NodeId = _originalPartsList.NodeId,
                EditMode = EditMode
            };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.NodeDetail,
                Parameter = nodeDetailParameter
            });
        }

        /// <summary>
        /// Zeigt die Benutzerdaten an
        /// </summary>
        public void ShowContactDetailShell()
        {
            // Es muessen hier andere Parameter an die Detailview uebergeben werden als fuer einen Knoten
            PersonWithContactDataParameter personWithContactDataParameter = new PersonWithContactDataParameter
            {
                CallingForm = View.ParentFormOrSelf,
                ListOfUser = _userService.GetUserByUserName(_originalPartsList.UserNameCreated),
                EditMode = false,
                AllowSwitchEditMode = true
            };

            // The user shell always opens read-only with switching allowed, whatever the edit mode
            // of this view.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.UserDetail,
                Parameter = personWithContactDataParameter
            });
        }

        /// <summary>
        /// Schließt den View
        /// </summary>
        public void CloseView()
        {
            View.Close();
        }

        /// <summary>
        /// Aktualisiert alle Buttons, nachdem hier Daten geändert wurden
        /// </summary>
        public void MarkDataAsChanged()
        {
            // Any edit sets the flag. Only a successful SaveChanges clears it.
            DataChanged = true;
            UpdateViewButtons();
        }

        /// <summary>
        /// Bearbeitungsmodusänderung 
        /// </summary>
        /// <param name="enable">Bearbeitung aktiv?</param>
        public void ChangeEditMode(bool enable)
        {
            // The flag is not checked against _allowSwitchEditMode here. That restriction applies
            // only through the toggle button's enabled state.
            _editMode = enable;
            UpdateViewButtons();
        }
        
        /// <summary>
        /// Aktualisiert die Buttons
        /// </summary>
        private void UpdateViewButtons()
        {
            // Edit mode drives both the toggle's checked state and grid editing. The save buttons
            // follow DataChanged independently of edit mode.
            View.CheckEditModeButton(_editMode);
            View.EnableEditModeButton(_allowSwitchEditMode);
            View.EnableSaveButtons(DataChanged);
            View.EnableGridEditMode(_editMode);
        }
    }
}
