namespace Lanvolia.WcfClient.Plugins.Eplan2.Dialogs
{
  using Lanvolia.WcfClient.Plugins.Eplan2.Data;
  using Lanvolia.WcfClient.Plugins.Eplan2.Properties;

  /// <summary>
  ///   Represents single row of the <see cref="ProjectArticlesTable" />.
  /// </summary>
  internal class ArticleViewModel : ViewModelBase
  {
    /// <summary>
    ///   Hold value that is <c>true</c> if a column of the project table with the article assembly is hidden.
    /// </summary>
    private readonly bool _assemblyColumnIsHidden;

    /// <summary>
    /// Article assembly of the contained <see cref="Item"/>.
    /// </summary>
    private readonly ArticleItem _ownerAssembly;

    /// <summary>
    /// The container of this <see cref="ViewModelBase"/>.
    /// </summary>
    private readonly ITable _table;

    /// <summary>
    ///   Initializes a new instance of the <see cref="ArticleViewModel" /> class.
    /// </summary>
    /// <param name="item">The model containing an LANVOLIA party.</param>
    /// <param name="table"></param>
    public ArticleViewModel(ArticleItem item, ITable table)
    {
      Item = item;
      _table = table;
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="ArticleViewModel" /> class.
    /// </summary>
    /// <param name="item">The model containing an LANVOLIA party.</param>
    /// <param name="ownerAssembly">The owning party group of the <paramref name="item"/>.</param>
    /// <param name="table"></param>
    public ArticleViewModel(ArticleItem item, ArticleItem ownerAssembly, ITable table) : this(item, table)
    {
      // Only this constructor sets the owner assembly. In the other constructors it stays null, so
      // AssemblyName is empty and IsUsed falls back to the item itself.
      _ownerAssembly = ownerAssembly;
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="ArticleViewModel" /> class.
    /// </summary>
    /// <param name="item">The model containing an LANVOLIA party.</param>
    /// <param name="assemblyColumnIsHidden">The owning party group of the <paramref name="item"/>.</param>
    /// <param name="table"></param>
    public ArticleViewModel(ArticleItem item, bool assemblyColumnIsHidden, ITable table) : this(item, table)
    {
      _assemblyColumnIsHidden = assemblyColumnIsHidden;
    }

    /// <summary>
    /// Returns value that is true if LANVOLIA article is used in LANVOLIA or external project.
    /// </summary>
    public bool IsUsed
    {
      get
      {
        // An owner assembly takes precedence and reports its own usage. Without one, a hidden
        // assembly column counts any use of the item, while a visible one counts only direct use.
        return _ownerAssembly != null ? _ownerAssembly.IsUsed : _assemblyColumnIsHidden ? Item.IsUsed : Item.IsUsedDirectly;
      }
    }

    /// <summary>
    /// Gets localized <c>Yes</c> if item of the view table is used or '-' if is not.
    /// </summary>
    public string IsUsedAsString => IsUsed ? Resources.Yes : "-";

    /// <summary>
    /// Returns the name of the article assembly.
    /// </summary>
    public string AssemblyName => _ownerAssembly == null ? string.Empty : _ownerAssembly.PartNumber;

    /// <summary>
    /// Returns value that is true if country individual article part number is taken from LANVOLIA.
    /// </summary>
    public bool IsBound => Item.IsBound;

    /// <summary>
    /// Selection indicator of the <see cref="ArticleViewModel"/> item.
    /// </summary>
    public bool IsSelected
    {
      get => Item.IsSelected;

      set
      {
        Item.IsSelected = value;
        // This goes through the override below, so a selection change also makes the table update
        // its commands.
        OnPropertyChanged(nameof(IsSelected));
      }
    }

    /// <summary>
    ///   Gets an article item.
    /// </summary>
    /// <value>
    ///   The model.
    /// </value>
    public ArticleItem Item { get; }

    /// <summary>
    ///   Refreshes all bindings.
    /// </summary>
    public void Refresh()
    {
      // Only Item is announced, so only bindings that go through Item are refreshed.
      OnPropertyChanged(nameof(Item));
    }

    /// <summary>
    /// Handles the PropertyChanged event of the individual class's.
    /// </summary>
    /// <param name="propertyName">The name of the property that is changed.</param>
    protected override void OnPropertyChanged(string propertyName)
    {
      base.OnPropertyChanged(propertyName);

      if (propertyName == nameof(IsSelected))
      {
        // The table may be null, and then a selection change updates no commands.
        _table?.UpdateCommands();
      }
    }
  }
}
