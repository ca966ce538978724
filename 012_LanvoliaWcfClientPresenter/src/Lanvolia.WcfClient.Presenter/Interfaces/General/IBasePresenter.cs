using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    /// <summary>
    /// Base member definitions for presenters
    /// </summary>
    public interface IBasePresenter<TView>
    {
        /// <summary>
        /// Provides a default reference to the View interface defined by the presenter. 
        /// Makes it easier to leverage the view within the Presenter.
        /// </summary>
        TView View { get; set; }

        IViewParameter Parameter { get; set; }

        void OnViewCleanup();

        /// <summary>
        /// The overloads differ only in which of title, buttons and default button are supplied.
        /// Each returns a MessageShellButton.
        /// </summary>
        MessageShellButton ShowMessageShell(object owner, string message);
        MessageShellButton ShowMessageShell(object owner, string message, string title);
        MessageShellButton ShowMessageShell(object owner, string message, string title, MessageShellButtons buttons);
        MessageShellButton ShowMessageShell(object owner, string message, MessageShellButtons buttons);
        MessageShellButton ShowMessageShell(object owner, string message, MessageShellButtons buttons, MessageShellButton defaultButton);
        MessageShellButton ShowMessageShell(object owner, string message, string title, MessageShellButtons buttons, MessageShellButton defaultButton);
        bool ShowConfirmDeletion(object owner, IList<string> itemsToDelete);
        /// <summary>
        /// The params overload takes item names inline. The IList overload and the postfix variant
        /// also return the bool confirmation.
        /// </summary>
        bool ShowConfirmDeletion(object owner, params string[] itemsToDelete);
        bool ShowConfirmDeletionWithPostfix(object owner, IList<string> itemsToDelete, string messagePostfix);
    }
}
