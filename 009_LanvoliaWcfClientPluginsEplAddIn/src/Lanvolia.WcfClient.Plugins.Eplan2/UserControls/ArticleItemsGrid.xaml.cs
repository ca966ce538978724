namespace Lanvolia.WcfClient.Plugins.Eplan2.UserControls
{
  using Helpers;

  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;

  /// <summary>
  /// Represents a control displaying rows and columns of data for <see cref="Data.ArticleItem"/>s.
  /// </summary>
  public partial class ArticleItemsGrid : System.Windows.Controls.UserControl
  {
    #region Public Instance Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ArticleItemsGrid"/> class.
    /// </summary>
    public ArticleItemsGrid()
    {
      InitializeComponent();

      // The adjuster wraps the inner grid and is exposed so hosting windows can load, save and
      // adjust column widths.
      ColumnWidthsAdjuster = new ColumnWidthsAdjuster(gridCtrl);

      // Add command to handle ctrl+a key combination.
      gridCtrl.CommandBindings.Add(new CommandBinding(ApplicationCommands.SelectAll,
        SelectAllRows));
    }

    #endregion

    public ColumnWidthsAdjuster ColumnWidthsAdjuster { get; }

    #region Event Handlers

    /// <summary>
    /// Selects all rows if data data set implements the <see cref="Data.ITable"/> interface.
    /// </summary>
    /// <param name="sender">This parameter is not used inside method body.</param>
    /// <param name="e">This parameter is not used inside method body.</param>
    private void SelectAllRows(object sender, ExecutedRoutedEventArgs e)
    {
      // Ctrl+A selects rows through the data model, and does nothing when the data context is not
      // an ITable.
      if (DataContext is Data.ITable dc)
      {
        dc.SelectAll();
      }
    }

    /// <summary>
    /// Method that gets invoked when a row in <see cref="DataGrid"/> is loaded.
    /// </summary>
    /// <param name="sender">This parameter is not used inside method body.</param>
    /// <param name="e">The data grid row event arguments.</param>
    private void OnLoadingRow(object sender, DataGridRowEventArgs e)
    {
      // Row headers are 1-based and padded with spaces, so row index 0 shows " 1. ".
      e.Row.Header = $" {(e.Row.GetIndex() + 1)}. ";
    }

    #endregion
  }
}
