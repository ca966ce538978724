using System.Windows;

namespace Lanvolia.WcfClient.Plugins.Eplan2
{
    /// <summary>The add-in's message box: logs the message, then shows it over EPLAN.</summary>
    public static class MessageBoxL
    {
        public static MessageBoxResult Show(string message, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult = MessageBoxResult.None)
        {
            // Logs before showing the box, so the message is recorded even if the user never
            // answers. It is always logged as a warning, whatever the icon.
            Extensions.LogWarning($"{caption}: {message}");
            return MessageBox.Show(message, caption, button, icon, defaultResult);
        }
    }
}
