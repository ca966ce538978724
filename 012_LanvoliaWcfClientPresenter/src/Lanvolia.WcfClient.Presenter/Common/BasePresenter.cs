/*
 * Gives every presenter its view and that view's parameter, plus session-scoped edit mode, OEM id
 * and event aggregator, and a set of message and deletion-confirmation dialogs. Every session
 * lookup goes through the application context provider, keyed by the view's CurrentSessionId, so
 * View must be assigned before any of those members is used. Dialog calls are passed unchanged to
 * the injected IShowMessage. The deletion helpers build their text from string resources before
 * they show an OK/Cancel dialog.
 */
namespace Lanvolia.WcfClient.Presenter.Common
{
    #region

    using System.Collections.Generic;
    using System.Linq;

    using Lanvolia.WcfClient.Common.Events;
    using Lanvolia.WcfClient.Common.Interfaces;
    using Lanvolia.WcfClient.Common.Parameters;
    using Lanvolia.WcfClient.Presenter.Interfaces.General;
    using Lanvolia.WcfClient.Presenter.Properties;

    using Microsoft.Practices.Prism.Events;

    using Evlevel.Common.Extensions;

    #endregion

    public abstract class BasePresenter<TView> : IBasePresenter<TView> where TView : IView
    {
        #region Fields

        /// <summary>
        /// Shared with derived presenters and used to resolve the current session, its event
        /// aggregator and the user's configuration.
        /// </summary>
        protected readonly IApplicationContextProvider applicationContextProvider;

        private readonly IShowMessage _showMessage;

        #endregion

        #region Constructors and Destructors

        protected BasePresenter(IApplicationContextProvider applicationContextProvider, IShowMessage showMessage)
        {
            this.applicationContextProvider = applicationContextProvider;
            this._showMessage = showMessage;
        }

        #endregion

        #region Explicit Interface Properties

        /// <inheritdoc />
        public TView View
        {
            get
            {
                return this._view;
            }

            // Setting the view also copies the view's Parameter into Parameter, so a presenter can
            // read its input as soon as it is bound.
            set
            {
                this._view = value;
                this.Parameter = this._view.Parameter;
            }
        }

        /// <inheritdoc />
        public IViewParameter Parameter { get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// Read on every access from the session returned for the view's CurrentSessionId, with
        /// nothing cached here.
        /// </summary>
        protected bool EditMode
        {
            get
            {
                return this.applicationContextProvider.GetSessionForSessionId(this.View.CurrentSessionId).EditMode;
            }
        }

        /// <summary>
        /// Resolved again on each access from the view's CurrentSessionId. SetContextualElement and
        /// SetEditModeAndSendEditModeChangedEvent publish through it.
        /// </summary>
        protected IEventAggregator SessionEventAggregator
        {
            get
            {
                return this.applicationContextProvider.GetEventAggregatorForSessionId(this.View.CurrentSessionId);
            }
        }

        /// <summary>
        /// Both accessors go to the session returned for the view's CurrentSessionId, and the
        /// setter writes OemId onto that session object.
        /// </summary>
        protected int? CurrentOemId
        {
            get
            {
                return this.applicationContextProvider.GetSessionForSessionId(View.CurrentSessionId).OemId;
            }
            set
            {
                this.applicationContextProvider.GetSessionForSessionId(View.CurrentSessionId).OemId = value;
            }
        }
        #endregion

        private TView _view;

        #region Explicit Interface Methods

        /// <inheritdoc />
        public virtual void OnViewCleanup()
        {
        }

        /// <summary>
        /// The ShowMessageShell overloads pass their arguments unchanged to the matching
        /// IShowMessage.Show and return the button it reports.
        /// </summary>
        public MessageShellButton ShowMessageShell(object owner, string message)
        {
            return this._showMessage.Show(owner, message);
        }

        public MessageShellButton ShowMessageShell(object owner, string message, string title)
        {
            return this._showMessage.Show(owner, message, title);
        }

        public MessageShellButton ShowMessageShell(object owner, string message, MessageShellButtons buttons)
        {
            return this._showMessage.Show(owner, message, buttons);
        }

        public MessageShellButton ShowMessageShell(object owner, string message, string title, MessageShellButtons buttons)
        {
            return this._showMessage.Show(owner, message, title, buttons);
        }

        public MessageShellButton ShowMessageShell(object owner, string message, MessageShellButtons buttons, MessageShellButton defaultButton)
        {
            return this._showMessage.Show(owner, message, buttons, defaultButton);
        }

        public MessageShellButton ShowMessageShell(object owner, string message, string title, MessageShellButtons buttons, MessageShellButton defaultButton)
        {
            return this._showMessage.Show(owner, message, title, buttons, defaultButton);
        }

        /// <summary>
        /// Returns true only when the dialog reports Ok. Cancel or any other button gives false.
        /// </summary>
        public bool ShowConfirmDeletion(object owner, IList<string> itemsToDelete)
        {
            var message = BuildMessageText(itemsToDelete);
            return this.ShowMessageShell(owner, message, StringResources.ConfirmDeletionCaption, MessageShellButtons.OkCancel) == MessageShellButton.Ok;
        }

        /// <summary>
        /// A params array is an IList&lt;string&gt;, so the cast sends it to the list overload. No
        /// items and a null array both produce the no-item text.
        /// </summary>
        public bool ShowConfirmDeletion(object owner, params string[] itemsToDelete)
        {
            return this.ShowConfirmDeletion(owner, (IList<string>)itemsToDelete);
        }

        /// <summary>
        /// Shows the same dialog as ShowConfirmDeletion, with the postfix appended after a blank
        /// line below the item list.
        /// </summary>
        public bool ShowConfirmDeletionWithPostfix(object owner, IList<string> itemsToDelete, string messagePostfix)
        {
            var message = BuildMessageText(itemsToDelete);
            message += System.Environment.NewLine + System.Environment.NewLine + messagePostfix;

            return this.ShowMessageShell(owner, message, StringResources.ConfirmDeletionCaption, MessageShellButtons.OkCancel) == MessageShellButton.Ok;
        }

        /// <summary>
        /// Publishes an event with the given element as contextual element for the status bar
        /// </summary>
        /// <param name="contextualElement"></param>
        public void SetContextualElement(object contextualElement)
        {
            this.SessionEventAggregator.GetEvent<ContextualElementForStatusBarChangedEvent>().Publish(contextualElement);
        }

        /// <summary>
        /// Read from the user's custom configuration, not from the session.
        /// </summary>
        public string GetCurrentDataLanguage()
        {
            return applicationContextProvider.User.ConfigData.Custom.DataLanguage;
        }

        protected string GetCurrentGuiLanguage()
        {
            return applicationContextProvider.User.ConfigData.Custom.GuiLanguage;
        }

        /// <summary>
        /// Does nothing when the session already has the requested mode, so EditModeChangedEvent is
        /// published only on a real change. The session is updated before the event is published.
        /// </summary>
        protected void SetEditModeAndSendEditModeChangedEvent(bool enable)
        {
            if (enable == this.applicationContextProvider.GetSessionForSessionId(this.View.CurrentSessionId).EditMode)
                return;

            this.applicationContextProvider.GetSessionForSessionId(this.View.CurrentSessionId).EditMode = enable;
            this.SessionEventAggregator.GetEvent<EditModeChangedEvent>().Publish(enable);
        }

        /// <summary>
        /// Null or empty input gives the no-item text alone. Otherwise the text is a single-item or
        /// count-formatted header, a blank line and at most ten item names. For example, 12 names
        /// give the multiple-items text formatted with 12, then names one to ten, then a line
        /// ending in "...".
        /// </summary>
        private static string BuildMessageText(IList<string> itemsToDelete)
        {
            var message = StringResources.ConfirmDeletionDefaultTextNoItem;

            if (itemsToDelete == null || !itemsToDelete.Any())
            {
                return message;
            }

            // Blank or whitespace-only names are shown as <empty>, so each item still gets a
            // visible entry.
            itemsToDelete = itemsToDelete.Select(item => string.IsNullOrWhiteSpace(item) ? "<empty>" : item).ToList();

            message = itemsToDelete.Count == 1 ? StringResources.ConfirmDeletionDefaultTextSingleItem : string.Format(StringResources.ConfirmDeletionDefaultTextMultipleItems, itemsToDelete.Count());
            // Only the first ten items are listed; they are passed to Concatenate with a newline
            // separator.
            message += System.Environment.NewLine + System.Environment.NewLine + itemsToDelete.Take(10).Concatenate(System.Environment.NewLine);

            // When more than ten items exist, a trailing ellipsis line marks the ones left out.
            if (itemsToDelete.Skip(10).Any())
            {
                message += string.Format("{0}...", System.Environment.NewLine);
            }

            return message;
        }

        #endregion
    }
}
