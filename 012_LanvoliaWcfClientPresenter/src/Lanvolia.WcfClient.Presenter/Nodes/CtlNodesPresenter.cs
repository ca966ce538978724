/*
 * Presents a node list view within a session. It applies the user's tooltip setting when the view
 * loads, reacts to configuration changes published on the session event aggregator, and asks the
 * application-wide aggregator to open a node detail shell for the selected node. The configuration
 * subscription is not made on load: a caller must invoke RegisterEventForSessionEventAggregator,
 * which subscribes once, and OnViewCleanup removes it.
 */
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Nodes;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Entities.Settings;

namespace Lanvolia.WcfClient.Presenter.Nodes
{
	public class CtlNodesPresenter : SessionPresenter<ICtlNodesView>, ICtlNodesPresenter
	{
		private readonly IEventAggregator _eventAggregator;
		private readonly IApplicationContextProvider _applicationContextProvider;

		public CtlNodesPresenter(IShowMessage showMessage, IEventAggregator eventAggregator, IApplicationContextProvider applicationContextProvider)
			: base(applicationContextProvider, showMessage)
		{
			_eventAggregator = eventAggregator;
			_applicationContextProvider = applicationContextProvider;
		}

		/// <summary>
		/// Guards against subscribing ConfigDataChanged twice. It is never reset, so after
		/// OnViewCleanup unsubscribes, a later call to RegisterEventForSessionEventAggregator does
		/// not subscribe again.
		/// </summary>
		private bool _registerEventForSessionEventAggregatorCompleted;

		public CustomUserSettings GetUserConfigData()
		{
			return _applicationContextProvider.User.ConfigData.Custom;
		}

		public override void OnViewLoaded()
		{
			// Read from the current user's custom settings; ConfigDataChanged reads the same value
			// again when all settings change.
			View.HideToolTip = _applicationContextProvider.User.ConfigData.Custom.HideNodesTooltip;
			base.OnViewLoaded();
		}
		public override void OnViewCleanup()
		{
			UnregisterFromEvents();
			base.OnViewCleanup();
		}

		public void RegisterEventForSessionEventAggregator()
		{
			if (_registerEventForSessionEventAggregatorCompleted)
			{
				return;
			}

			SessionEventAggregator.GetEvent<ConfigDataChangedEvent>().Subscribe(ConfigDataChanged);
			_registerEventForSessionEventAggregatorCompleted = true;
		}

		public void ShowNodeDetailView()
		{
			// EditMode comes from the base presenter, so the detail shell opens in the same edit
			// state as this view.
			var parameter = new NodeDetailParameter { CallingForm = View.ParentFormOrSelf, Node = View.SelectedNode, EditMode = EditMode };

			_eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
			{
				SessionId = View.CurrentSessionId,
				ShellName = ShellCreatorNames.NodeDetail,
				Parameter = parameter
			});
		}

		private void UnregisterFromEvents()
		{
			SessionEventAggregator.GetEvent<ConfigDataChangedEvent>().Unsubscribe(ConfigDataChanged);
		}

		private void ConfigDataChanged(ConfigDataKeys key)
		{
			// The two checks are independent. A DataLanguage change only refreshes
			// language-dependent data, and an All change only reads the tooltip flag again without
			// calling DataLanguageChanged.
			if (key == ConfigDataKeys.DataLanguage)
			{
				View.DataLanguageChanged();
			}
			if (key == ConfigDataKeys.All)
			{
				View.HideToolTip = _applicationContextProvider.User.ConfigData.Custom.HideNodesTooltip;
			}
		}
	}
}
