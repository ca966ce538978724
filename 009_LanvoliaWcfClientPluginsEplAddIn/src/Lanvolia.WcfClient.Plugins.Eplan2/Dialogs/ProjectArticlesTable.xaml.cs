namespace Lanvolia.WcfClient.Plugins.Eplan2.Dialogs
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Windows;

  using Lanvolia.WcfClient.Plugins.Eplan2.Data;
  using Lanvolia.WcfClient.Plugins.Eplan2.EplAddin;
  using Lanvolia.WcfClient.Plugins.Eplan2.LocalConfig;
  using Lanvolia.WcfClient.Plugins.Eplan2.ObjectSpecificPages;
  using Lanvolia.WcfClient.Plugins.Eplan2.Properties;
  using Lanvolia.WcfClient.Plugins.Eplan2.UserControls;

  /// <summary>
  /// Interaction logic for ProjectArticlesTable.xaml
  /// </summary>
  public partial class ProjectArticlesTable : Window, IWindowWithSettings
  {
    #region Private Fields

    /// <summary>
    /// The view model of this window.
    /// </summary>
    private readonly ProjectArticlesTableViewModel _dataContext;

    #endregion

    #region Public Instance Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ProjectArticlesTable"/> class.
    /// </summary>
    public ProjectArticlesTable(IEnumerable<ArticleItem> articleItems = null)
    {
      InitializeComponent();
      Icon = ImagesManager.WindowIcon;

      // A null articleItems opens a browse mode with only Close and the unused-articles toggle. A
      // non-null one opens a confirm mode with Continue and Cancel.
      _dataContext = new ProjectArticlesTableViewModel(articleItems);
      DataContext = _dataContext;

      if (articleItems != null)
      {
        ButtonOK.Content = Properties.Resources.Continue;
        ButtonOK.Visibility = Visibility.Visible;

        ButtonCancel.Content = Properties.Resources.Cancel;

        UnusedArticlesShown.Visibility = Visibility.Hidden;
      }
      else
      {
        ButtonOK.Visibility = Visibility.Collapsed;
        ButtonCancel.Content = Properties.Resources.Close;

        UnusedArticlesShown.Visibility = Visibility.Visible;
      }

      Loaded += (sender, args) =>
        {
          // Column widths are set up before the data load, so a load failure still leaves the grid
          // laid out.
          Dg.ColumnWidthsAdjuster.InitializeOnLoad();

          try
          {
            // Load LANVOLIA data.
            _dataContext.LoadLanvoliaData();
            _dataContext.RefreshRows();
          }
          catch (System.Exception exception)
          {
            // Load errors are handled here and the window stays open.
            exception.HandleException();
          }
        };
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets a value that is true if current displayed data have been modified since it's loading or updating.
    /// </summary>
    private bool IsModified => DataContext is ProjectArticlesTableViewModel dc && dc.IsModified;

    #endregion

    #region Configuration

    /// <summary>
    /// Real the additional configuration from the settings storage.
    /// </summary>
    /// <param name="data">The settings storage.</param>
    public void LoadAdditionalConfigData(ISettingsStorage data)
    {
      Dg.ColumnWidthsAdjuster.Load(data);

      // Both flags default to false when the storage has no value.
      _dataContext.UnusedArticlesVisible = data.Get("UnusedArticlesVisible", false);
      _dataContext.AssemblyColumnVisible = data.Get("AssemblyColumnVisible", false);
    }

    /// <summary>
    /// Write additional configuration to the settings storage.
    /// </summary>
    /// <param name="data">The settings storage.</param>
    public void SaveAdditionalConfigData(ISettingsStorage data)
    {
      Dg.ColumnWidthsAdjuster.Save(data);

      data.Insert("UnusedArticlesVisible", _dataContext.UnusedArticlesVisible);
      data.Insert("AssemblyColumnVisible", _dataContext.AssemblyColumnVisible);
    }

    #endregion

    #region Public Instance Methods

    /// <summary>
    /// Performs application-defined tasks associated with freeing both.
    /// </summary>
    public void Dispose()
    {
      // Clearing DataContext first makes IsModified false, so closing here never asks for
      // confirmation.
      DataContext = null;
      Close();
    }

    #endregion

    #region Protected Instance Methods

    /// <summary>
    /// Called when the <see cref="E:System.Windows.Window.Closing" /> event occurs.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnClosing(CancelEventArgs e)
    {
      // If data are modified then confirm.
      if (IsModified)
      {
        // Any answer other than Yes cancels the close. Yes clears the changes before the window
        // closes.
        if (MessageBoxL.Show(Properties.Resources.OnClosing_Are_you_sure_to_discard_the_changes, Addin.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
        {
          e.Cancel = true;
          return;
        }
        else
        {
          ((ProjectArticlesTableViewModel) DataContext).ClearChanges();
        }
      }

      base.OnClosing(e);
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Stores data into the <see cref="Data.Properties.AddinConfiguration"/>.
    /// </summary>
    /// <param name="sender">The button.</param>
    /// <param name="e">The routed event arguments.</param>
    private void ButtonApply_OnClick(object sender, RoutedEventArgs e)
    {
      // Apply stores the changes without closing the window.
      if (IsModified)
      {
        ((ProjectArticlesTableViewModel) DataContext).StoreChanges();
      }
    }

    /// <summary>
    /// Cancels and closes this window and returns <c>false</c>.
    /// </summary>
    /// <param name="sender">The button.</param>
    /// <param name="e">The routed event arguments.</param>
    private void ButtonCancel_OnClick(object sender, RoutedEventArgs e)
    {
      // Setting DialogResult closes the window, so OnClosing still prompts if data is modified.
      DialogResult = false;
    }

    /// <summary>
    /// Stores data in the <see cref="Data.Properties.AddinConfiguration"/> and close this window and returns <c>true</c>.
    /// </summary>
    /// <param name="sender">The button.</param>
    /// <param name="e">The routed event arguments.</param>
    private void ButtonOK_OnClick(object sender, RoutedEventArgs e)
    {
      // Store data if modified.
      if (IsModified)
      {
        ((ProjectArticlesTableViewModel) DataContext).StoreChanges();
      }

      // This closes the window through OnClosing after the changes have been stored.
      DialogResult = true;
    }

    /// <summary>
    /// Calls the <see cref="Helpers.ColumnWidthsAdjuster.Adjust"/> method to adjust visible columns.
    /// </summary>
    /// <param name="sender">The button.</param>
    /// <param name="e">The routed event arguments.</param>
    private void AdjustColumns_OnClick(object sender, RoutedEventArgs e)
    {
      Dg.ColumnWidthsAdjuster.Adjust();
    }

    #endregion
  }
}
