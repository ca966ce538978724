/*
 * Shows a message to the user and returns the button that was clicked. The overloads add, in this
 * order, an optional title, a button set and a default button. The owner is passed as a plain
 * object.
 */
using Lanvolia.WcfClient.Common.Parameters;

namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface IShowMessage
    {
        /// <summary>
        /// MessageShellButtons chooses which buttons appear, and MessageShellButton names the
        /// button pressed or preselected.
        /// </summary>
        MessageShellButton Show(object owner, string message);
        MessageShellButton Show(object owner, string message, string title);
        MessageShellButton Show(object owner, string message, string title, MessageShellButtons buttons);
        MessageShellButton Show(object owner, string message, MessageShellButtons buttons );
        MessageShellButton Show(object owner, string message, string title, MessageShellButtons buttons, MessageShellButton defaultButton);
        MessageShellButton Show(object owner, string message, MessageShellButtons buttons, MessageShellButton defaultButton);
    }
}
