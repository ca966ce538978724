/*
 * Lets the user attach semicolon-separated alternative names to manufacturers and keeps them in a
 * JSON file in the local settings directory. On load, the window reads that file into its view
 * model. The fetch button merges the service's Id-to-name list into that model. OK writes back
 * only the rows that have alternatives. Each Manufacturer holds the view model as its parent, so
 * editing its alternatives sets IsModified, which decides whether OK saves and whether other
 * closes ask before discarding.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Eplan.EplApi.Base;
using Lanvolia.WcfClient.Plugins.Eplan2.EplAddin;
using Lanvolia.WcfClient.Plugins.Eplan2.LocalConfig;
using Lanvolia.WcfClient.Plugins.Eplan2.Properties;
using Newtonsoft.Json;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Plugins.Eplan2.Dialogs;

public class Manufacturer
{
    private IHaveIsModified _parent;
    private string _alternatives;
        
    public Manufacturer()
    {
        _alternatives = string.Empty;
    }

    public Manufacturer(IHaveIsModified parent):this()
    {
        _parent = parent;
    }
    public int Id { get; set; }
    public string LanvoliaName { get; set; }
    public string Alternatives
    {
        get => _alternatives;
        set
        {
            // Equal values return early, so rebinding the same text does not mark the list
            // modified.
            if(_alternatives == value)
            {
                return;
            }
            _alternatives = value;
            // The JSON deserializer uses the parameterless constructor, so values read from the
            // file arrive without a parent and flag no change.
            if(_parent != null)
            {
                _parent.IsModified = true;
            }
        }
    }

    /// <summary>
    /// SaveToFile keeps a row only when this is true.
    /// </summary>
    public bool IsNotEmpty()
    {
        return GetAlternatives().Any();
    }

    public void SetParent(IHaveIsModified parent)
    {
        _parent = parent;
    }

    public IEnumerable<string> GetAlternatives()
    {
        // Splits on ';', trims each piece and filters with IsNotEmpty; " ABB ; Siemens" yields
        // "ABB" and "Siemens".
        return _alternatives.Split(';').Select(x => x.Trim()).Where(x => x.IsNotEmpty());
    }
}

/// <summary>
/// Interaction logic for ManufacturersAlternativeNames.xaml
/// </summary>
public partial class ManufacturersAlternativeNames: Window, IDisposable, IWindowWithSettings
{
    private const string ConfigName = "Lanvolia.WcfClient.Plugins.EplAddIn.2.Manufacturers.json";
    private readonly ViewModel _dataContext;

    public ManufacturersAlternativeNames()
    {
        InitializeComponent();
        Icon = ImagesManager.WindowIcon;
        _dataContext = new ViewModel();
        DataContext = _dataContext;
        Loaded += OnLoaded;
        Caption.Text = Properties.Resources.Man_EnterAlternativeManufacturersNamesSeparatedWithSemicolons +
                       Environment.NewLine +
                       Properties.Resources.Man_ThoseNamesWillBeAdditionallyUsed;
    }

    /// <summary>
    /// Returns null both when the file is missing and when reading or parsing fails after
    /// HandleException, so callers treat both as no saved data.
    /// </summary>
    public static List<Manufacturer> LoadFromFile()
    {
        try
        {
            var fileName = GetManufacturersConfigFileName();
            if(!File.Exists(fileName))
            {
                return null;
            }
            return File.ReadAllText(fileName).FromJson<IEnumerable<Manufacturer>>().ToList();
        }
        catch (Exception e)
        {
            e.HandleException();
        }
        return null;
    }

    public void SaveToFile()
    {
        try
        {
            // Rows without alternatives, such as fetched rows the user never edited, are left out
            // of the file.
            var data = _dataContext.ManufacturersList.Where(x => x.IsNotEmpty()).ToJson(Formatting.Indented);
            File.WriteAllText(GetManufacturersConfigFileName(), data);
        }
        catch (Exception e)
        {
            e.HandleException();
        }
    }

    public void Dispose()
    {
        Close();
    }

    public void LoadAdditionalConfigData(ISettingsStorage data)
    {
        var grid = ManufacturersTable;
        // 150 is the fallback passed to Get for each column width.
        grid.Columns[0].Width = data.Get("ManufacturersAlternativeNames#ColWidth1", 150.0);
        grid.Columns[1].Width = data.Get("ManufacturersAlternativeNames#ColWidth2", 150.0);
    }

    public void SaveAdditionalConfigData(ISettingsStorage data)
    {
        var grid = ManufacturersTable;
        data.Insert("ManufacturersAlternativeNames#ColWidth1", grid.Columns[0].ActualWidth);
        data.Insert("ManufacturersAlternativeNames#ColWidth2", grid.Columns[1].ActualWidth);
    }

    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
        // OK sets DialogResult to true before closing, so only Cancel or the title-bar close asks;
        // any answer other than Yes keeps the window open.
        if(_dataContext.IsModified && DialogResult != true)
        {
            if(MessageBoxL.Show(Properties.Resources.OnClosing_Are_you_sure_to_discard_the_changes, Addin.Title,
                   MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                e.Cancel = true;
                return;
            }
        }
        base.OnClosing(e);
    }

    private static string GetManufacturersConfigFileName()
    {
        return Path.Combine(SettingsStorage.GetLocalSettingsDirectory(), ConfigName);
    }

    private void ButtonOK_OnClick(object sender, RoutedEventArgs e)
    {
        // Unmodified data is not rewritten.
        if(_dataContext.IsModified)
        {
            SaveToFile();
        }
        DialogResult = true;
    }

    private void ButtonCancel_OnClick(object sender, RoutedEventArgs e)
    {
        DialogResult = false;
    }

    private void GetManufacturersFromLanvolia_OnClick(object sender, RoutedEventArgs e)
    {
        _dataContext.GetManufacturersFromLanvolia();
    }

    private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
    {
        this.DisableMinimizeAndMaximize();
        var loaded = LoadFromFile();
        if(loaded != null)
        {
            _dataContext.Load(loaded);
        }
    }

    private class ViewModel : ViewModelBase, IHaveIsModified
    {
        private bool _isModified;

        public ViewModel()
        {
            ProgressBarVisibility = Visibility.Hidden;
            ManufacturersList = new ObservableCollection<Manufacturer>();
        }

        /// <summary>
        /// Plain auto-property, so each assignment below is followed by an explicit
        /// OnPropertyChanged.
        /// </summary>
        public Visibility ProgressBarVisibility { get; set; }
        public ObservableCollection<Manufacturer> ManufacturersList { get; private set; }

        public bool IsModified
        {
            get => _isModified;
            set
            {
                if(_isModified == value)
                {
                    return;
                }
                _isModified = value;
                OnPropertyChanged(nameof(IsModified));
            }
        }

        public void GetManufacturersFromLanvolia()
        {
            try
            {
                ProgressBarVisibility = Visibility.Visible;
                OnPropertyChanged(nameof(ProgressBarVisibility));
                var service = new LanvoliaService();
                // The early return still passes through finally, which hides the progress bar.
                if(!service.ConnectToLanvoliaClient(true))
                {
                    return;
                }
                Dictionary<int, string> manufacturers = null;
                // The fetch runs behind Connected's modal window; an exception from it is rethrown
                // here and leaves this method after finally runs.
                Connected.Run(() => manufacturers = service.GetAllManufacturers());
                if(manufacturers != null)
                {
                    // The merge works on a copy and then rebuilds the bound collection once;
                    // Manufacturer raises no change notifications, so rebuilding is what makes
                    // renamed rows show.
                    var tempList = ManufacturersList.ToList();
                    var needsReload = false;
                    // Rows match by Id. Given row {5, "Abc"} and result {5: "Abd", 7: "Xyz"}, row
                    // 5 is renamed and marks the list modified, row 7 is appended, and rows absent
                    // from the result stay.
                    manufacturers.ForEach(x =>
                    {
                        var manufacturer = tempList.FirstOrDefault(y => y.Id == x.Key);
                        if(manufacturer != null)
                        {
                            if(manufacturer.LanvoliaName != x.Value)
                            {
                                manufacturer.LanvoliaName = x.Value;
                                IsModified = true;
                                needsReload = true;
                            }
                        }
                        else
                        {
                            // New rows do not set IsModified, since their alternatives are empty
                            // and SaveToFile would skip them.
                            tempList.Add(new Manufacturer(this) { Id = x.Key, LanvoliaName = x.Value });
                            needsReload = true;
                        }
                    });
                    if(needsReload)
                    {
                        ManufacturersList.Clear();
                        ManufacturersList.AddRange(tempList);
                    }
                }

            }
            finally
            {
                ProgressBarVisibility = Visibility.Hidden;
                OnPropertyChanged(nameof(ProgressBarVisibility));
            }
        }

        public void Load(List<Manufacturer> manufacturersConfig)
        {
            // Parents are attached after deserialization, so only later grid edits flag
            // IsModified.
            manufacturersConfig.ForEach(x => x.SetParent(this));
            ManufacturersList.AddRange(manufacturersConfig);
        }
    }
}
