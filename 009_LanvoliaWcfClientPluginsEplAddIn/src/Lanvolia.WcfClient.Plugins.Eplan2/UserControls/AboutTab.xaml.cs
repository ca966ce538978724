namespace Lanvolia.WcfClient.Plugins.Eplan2.UserControls
{
  using System.Diagnostics;
  using System.Windows.Navigation;

  /// <summary>
  ///   Interaction logic for AboutTab.xaml
  /// </summary>
  public partial class AboutTab
  {
    #region Public Instance Constructors

    /// <summary>
    ///   Initializes a new instance of the <see cref="AboutTab" /> class.
    /// </summary>
    public AboutTab()
    {
      InitializeComponent();
      // The shown version is this assembly's version, put into the resource string's format
      // placeholder.
      VersionLabel.Content = string.Format(Properties.Resources.Version, GetType().Assembly.GetName().Version);
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Handles request navigate event of <see cref="System.Windows.Documents.Hyperlink"/>.
    /// </summary>
    /// <param name="sender">The hyperlink.</param>
    /// <param name="e">The request navigate event arguments.</param>
    private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
    {
      Process.Start(new ProcessStartInfo(((System.Windows.Documents.Hyperlink) sender).NavigateUri.ToString()));
      // Marking the event handled stops further handling of the navigation after the link is
      // opened as a process.
      e.Handled = true;
    }

    #endregion
  }
}
