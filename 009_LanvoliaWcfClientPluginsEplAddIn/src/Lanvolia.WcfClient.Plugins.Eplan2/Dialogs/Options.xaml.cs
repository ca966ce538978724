/*
 * Shows the add-in options window, whose project-related controls are enabled only while a project
 * is open. The settings host calls LoadAdditionalConfigData to fill the controls from
 * ISettingsStorage and SaveAdditionalConfigData to write them back. Saving also calls
 * SetProjectConfiguration, which locks the current project and writes the language indices and the
 * chosen ident field into it. The ident number property definitions are kept in one list. That
 * list is loaded from storage, can be replaced from the LANVOLIA service, and is shown in the
 * IdentNumberProps combo box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Eplan.EplApi.DataModel;
using Lanvolia.WcfClient.Plugins.Eplan2.Data.Properties;
using Lanvolia.WcfClient.Plugins.Eplan2.EplAddin;
using Lanvolia.WcfClient.Plugins.Eplan2.LocalConfig;
using Lanvolia.WcfClient.Plugins.Eplan2.ObjectSpecificPages;
using Lanvolia.WcfClient.Plugins.Eplan2.Properties;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;

namespace Lanvolia.WcfClient.Plugins.Eplan2.Dialogs
{
  /// <summary>
  ///   Interaction logic for Options.xaml
  /// </summary>
  public partial class Options : Window, IWindowWithSettings
  {
    /// <summary>
    ///   The language id0.
    /// </summary>
    private int _languageId0;

    /// <summary>
    ///   The language id1.
    /// </summary>
    private int _languageId1;

    /// <summary>
    ///   The language id2.
    /// </summary>
    private int _languageId2;

    /// <summary>
    ///   The list of device property definitions
    /// </summary>
    private List<DevicePropertyDefinition> _identNumberPropertyDefinitions;

    #region Управление настройками окна

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
    public Options()
    {
      InitializeComponent();
      Icon = ImagesManager.WindowIcon;

      DataContext = new ViewModelBase();

      DeviceSelectionFilterUpdateProgressBar.Visibility = Visibility.Hidden;

      // A missing LANVOLIA node id counts as 0. The ident properties button and the filter update
      // button need a node id greater than 0, not just an open project.
      var isProjectCurrent = EplanHelper.GetCurrentProject() != null;
      var currentLanvoliaNodeId = EplanHelper.GetCurrentLanvoliaNodeId() ?? 0;

      ProjectInfo.IsEnabled = isProjectCurrent;
      LanguageGroupBox.IsEnabled = isProjectCurrent;
      IdentNumberPropsLabel.IsEnabled = isProjectCurrent;
      IdentNumberProps.IsEnabled = isProjectCurrent;
      IdentNumberPropsButton.IsEnabled = isProjectCurrent && currentLanvoliaNodeId > 0;

      ProjectLabel.Content = EplanHelper.GetCurrentProjectName(Properties.Resources.Options_None);

      if (currentLanvoliaNodeId > 0)
      {
        LANVOLIAProjectLabel.Content = EplanHelper.GetLanvoliaNodeNameToDisplay(currentLanvoliaNodeId);
        DeviceSelectionFilterUpdateButton.IsEnabled = true;
      }
      else
      {
        LANVOLIAProjectLabel.Content = Properties.Resources.Options_None;
        DeviceSelectionFilterUpdateButton.IsEnabled = false;
      }

      // Index 0 is an empty entry, so a combo's SelectedIndex is used directly as the language id.
      // For example, id 2 selects English and id 0 means no language. The same array backs all
      // three combos.
      var comboboxItems = new[]
      {
        string.Empty,
        Properties.Resources.Options_German,
        Properties.Resources.Options_English,
        Properties.Resources.Options_French,
        Properties.Resources.Options_Hungarian
      };

      LanguageMain.ItemsSource = LanguageAlt1.ItemsSource = LanguageAlt2.ItemsSource = comboboxItems;

      Loaded += OnLoaded;
    }

    /// <summary>
    ///   Очистка ресурсов окна
    /// </summary>
    public void Dispose()
    {
      // DataContext is cleared before Close, so bindings are detached when the window is disposed.
      DataContext = null;
      Close();
    }

    /// <summary>
    ///   Загрузка настроек окна
    /// </summary>
    public void LoadAdditionalConfigData(ISettingsStorage data)
    {
      // Of these three flags, only PrefixInDtPartsIncluded passes an explicit default, true.
      DeviceSelectionFilterAuto.IsChecked = data.Get<bool>("DeviceSelectionFilterAuto");
      DeviceSelectionFilterOnProjectOpening.IsChecked = data.Get<bool>("DeviceSelectionFilterOnProjectOpening");
      PrefixInDtPartsIncluded.IsChecked = data.Get("PrefixInDtPartsIncluded", true);

      int[] projectLanguageIds;
      projectLanguageIds = EplanHelper.GetLanguageConfigIds;
      // Missing ids fall back to 0, the empty entry. For example, ids {1, 2} select German,
      // English and empty. The loaded values are also kept in fields, so SetProjectConfiguration
      // can tell whether the user changed them.
      _languageId0 = LanguageMain.SelectedIndex = projectLanguageIds.Length > 0 ? projectLanguageIds[0] : 0;
      _languageId1 = LanguageAlt1.SelectedIndex = projectLanguageIds.Length > 1 ? projectLanguageIds[1] : 0;
      _languageId2 = LanguageAlt2.SelectedIndex = projectLanguageIds.Length > 2 ? projectLanguageIds[2] : 0;

      // Definitions are stored as a count plus keys IdentNumberProperty0, IdentNumberProperty1 and
      // so on. Entries that deserialize to null are skipped, so the list can hold fewer items than
      // the stored count.
      _identNumberPropertyDefinitions = new List<DevicePropertyDefinition>();
      var identNumberPropertiesCount = data.Get("IdentNumberPropertiesCount", 0L);
      for (var i = 0L; i < identNumberPropertiesCount; i++)
      {
        var definition = DevicePropertyDefinition.Deserialize(data.Get($"IdentNumberProperty{i}", string.Empty));
        if (definition != null)
        {
          _identNumberPropertyDefinitions.Add(definition);
        }
      }

      // The definition whose Id matches the project's IdentField is preselected. If none matches,
      // LoadIdentNumberPropertiesCombo selects the first one.
      var currentValue = AddinConfiguration.ProjectProperties().IdentField;
      LoadIdentNumberPropertiesCombo(_identNumberPropertyDefinitions.FirstOrDefault(x => x.Id == currentValue));
    }

    /// <summary>
    ///   Сохранение настроек окна
    /// </summary>
    public void SaveAdditionalConfigData(ISettingsStorage data)
    {
      data.Insert("DeviceSelectionFilterAuto", DeviceSelectionFilterAuto.IsChecked);
      data.Insert("DeviceSelectionFilterOnProjectOpening", DeviceSelectionFilterOnProjectOpening.IsChecked);
      data.Insert("PrefixInDtPartsIncluded", PrefixInDtPartsIncluded.IsChecked);

      // The language and ident field settings go into the project, not into this settings storage.
      SetProjectConfiguration();

      // Old indexed keys are removed using the previously stored count, so a shorter list leaves
      // no stale keys. For example, a stored count of 5 and a new count of 3 removes keys 0–4,
      // writes keys 0–2 and stores 3.
      var storedCount = data.Get("IdentNumberPropertiesCount", 0L);
      for (var i = 0L; i < storedCount; i++)
      {
        data.Remove($"IdentNumberProperty{i}");
      }

      // The count is a long so that it matches the 0L default type used when it is read back.
      long newCount = _identNumberPropertyDefinitions.Count;
      for (var i = 0L; i < newCount; i++)
      {
        data.Insert($"IdentNumberProperty{i}", _identNumberPropertyDefinitions[(int) i].Serialize());
      }

      data.Insert("IdentNumberPropertiesCount", newCount);
    }

    /// <summary>
    ///   Сохраняет идентификацию проекта в meta-data
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes"),
     System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA2202:Do not Dispose objects multiple times")]
    private void SetProjectConfiguration()
    {
      using (new LockingStep())
      {
        try
        {
          var currentProject = EplanHelper.GetCurrentProject();
          // With no current project nothing is written, and the language and ident choices are
          // dropped.
          if (currentProject == null) return;

          // If the lock fails, the catch below shows an error and neither the language indices nor
          // the ident field are changed.
          currentProject.LockObject();

          // SetLanguageIndices runs only when at least one combo differs from the value loaded in
          // LoadAdditionalConfigData.
          if (_languageId0 != LanguageMain.SelectedIndex
            || _languageId1 != LanguageAlt1.SelectedIndex
            || _languageId2 != LanguageAlt2.SelectedIndex)
          {
            EplanHelper.SetLanguageIndices(LanguageMain.SelectedIndex,
              LanguageAlt1.SelectedIndex, LanguageAlt2.SelectedIndex);
          }

          var datapair = IdentNumberProps.SelectedItem as DevicePropertyDefinition;
          // When nothing is selected, IdentField is set to 0.
          AddinConfiguration.ProjectProperties().IdentField = datapair?.Id ?? 0;
        }
        catch (LockingExceptionFailedLockAttempt)
        {
          MessageBoxL.Show(Properties.Resources.Msg_The_current_project_could_not_be_locked, Addin.Title, MessageBoxButton.OK,
            MessageBoxImage.Error);
        }
      }
    }

    #endregion

    #region Обработчики событий окна

    /// <summary>
    /// Обработчик нажатия на кнопку обновления списка для диалога выбора устройства
    /// </summary>
    private void DeviceSelectionFilterUpdateButton_OnClick(object sender, RoutedEventArgs e)
    {
      try
      {
          DeviceSelectionFilterUpdateProgressBar.Visibility = Visibility.Visible;

          EplanHelper.DeviceSelectionFilterUpdate();
      }
      finally
      {
          // The progress bar is hidden in finally, so it does not stay visible if the update
          // throws.
          DeviceSelectionFilterUpdateProgressBar.Visibility = Visibility.Hidden;
      }
    }

    /// <summary>
    ///   The update ident number properties list_ on click.
    /// </summary>
    private void UpdateIdentNumberPropertiesList_OnClick(object sender, RoutedEventArgs e)
    {
      var svc = new LanvoliaService();
      // If the connection fails, the list and the combo stay unchanged and no message is shown.
      if (svc.ConnectToLanvoliaClient(false))
      {
        _identNumberPropertyDefinitions = svc.GetIdentNumberPropertiesList();
        var currentSelection = IdentNumberProps.SelectedItem as DevicePropertyDefinition;
        if (currentSelection != null)
        {
          // The selection is looked up again by Id in the new list. This way it refers to an item
          // of that list, or to null when the Id is gone, and LoadIdentNumberPropertiesCombo then
          // falls back to the first entry.
          currentSelection = _identNumberPropertyDefinitions.FirstOrDefault(x => x.Id == currentSelection.Id);
        }

        LoadIdentNumberPropertiesCombo(currentSelection);
        MessageBoxL.Show(Properties.Resources.Options_The_list_has_been_updated, Addin.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
      }
    }

    /// <summary>
    /// Загрузка содержимого ComboBox списка идентификационных номеров
    /// </summary>
    /// <param name="currentSelection">
    /// Текущее выбранное на данный момент значение
    /// </param>
    private void LoadIdentNumberPropertiesCombo(object currentSelection)
    {
      // The items are rebuilt from the field list. The given selection is kept only if the combo
      // contains it; otherwise the first definition is selected, or null when the list is empty.
      IdentNumberProps.Items.Clear();
      _identNumberPropertyDefinitions.ForEach(x => { IdentNumberProps.Items.Add(x); });
      if (currentSelection != null && IdentNumberProps.Items.Contains(currentSelection))
      {
        IdentNumberProps.SelectedItem = currentSelection;
      }
      else
      {
        IdentNumberProps.SelectedItem = _identNumberPropertyDefinitions.FirstOrDefault();
      }
    }

    /// <summary>
    ///   Method that gets invoked when this window is loaded.
    /// </summary>
    /// <param name="sender">
    ///   This parameter are not used inside method body.
    /// </param>
    /// <param name="args">
    ///   This parameter are not used inside method body.
    /// </param>
    private void OnLoaded(object sender, RoutedEventArgs args)
    {
      // Скрытие свернуть и раскрыть в развернутое на весь экран - т.е. стандартных кнопок окна
      this.DisableMinimizeAndMaximize();
    }

    /// <summary>
    /// Обработчик нажатия на кнопку, открывающую список
    /// альтернативных названий производителей
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ManufacturersAlternativeNames_OnClick(object sender, RoutedEventArgs e)
    {
      // The using block disposes the dialog once the modal ShowDialog call returns.
      using (var dlg = new ManufacturersAlternativeNames())
      {
        dlg.ShowDialog();
      }
    }

    #endregion
  }
}
