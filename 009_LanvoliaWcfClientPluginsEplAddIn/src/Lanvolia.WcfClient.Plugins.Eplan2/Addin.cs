/*
 * Wires the add-in into the EPLAN host through AddinBase. It supplies the add-in title, a main
 * menu caption with six action entries, and a toolbar whose button icons are loaded from the
 * add-in's registration directory. When EPLAN starts or a project opens, it updates the device
 * selection filter if the local setting "DeviceSelectionFilterOnProjectOpening" is on, then saves
 * the local settings.
 */
using System.Collections.Generic;
using System.IO;
using Eplan.EplApi.ApplicationFramework;
using Eplan.EplApi.DataModel;
using Lanvolia.WcfClient.Plugins.Eplan2.Actions;
using Lanvolia.WcfClient.Plugins.Eplan2.Data.Properties;
using Lanvolia.WcfClient.Plugins.Eplan2.EplAddin;
using Lanvolia.WcfClient.Plugins.Eplan2.LocalConfig;
using Lanvolia.WcfClient.Plugins.Eplan2.Properties;

namespace Lanvolia.WcfClient.Plugins.Eplan2
{
    public class Addin : AddinBase<Addin>, IEplAddIn
    {
        public static string Title => Resources.Addin_Title;
        #region AddinBase
        
        protected override string GetTitle()
        {
            return Title;
        }

        protected override List<MenuItem> GetMenuItems(out string mainMenuCaption)
        {
            // The caption is returned through the out parameter, while the list supplies the
            // entries shown under it.
            mainMenuCaption = Resources.Material_Data_Manager;

            // Entries appear in list order. CreateEdzFile and CreateArticlesInMasterDatabase are
            // reachable only from this menu, because GetToolBarButtons gives them no button.
            return new List<MenuItem>
            {
                new MenuItem(LanvoliaProjectAssign.MenuCaption, LanvoliaProjectAssign.Name, LanvoliaProjectAssign.Description),
                new MenuItem(ShowArticlesTable.MenuCaption, ShowArticlesTable.Name, ShowArticlesTable.Description),
                new MenuItem(GeneratePartsList.MenuCaption, GeneratePartsList.Name, GeneratePartsList.Description),
                new MenuItem(CreateEdzFile.MenuCaption, CreateEdzFile.Name, CreateEdzFile.Description){SeparatorBefore = true},
                new MenuItem(CreateArticlesInMasterDatabase.MenuCaption, CreateArticlesInMasterDatabase.Name, CreateArticlesInMasterDatabase.Description),
                new MenuItem(ShowOptions.MenuCaption, ShowOptions.Name, ShowOptions.Description){SeparatorBefore = true},
            };
        }

        protected override string GetToolBarName()
        {
            return "Evlevel LANVOLIA";
        }

        protected override List<ToolBarButtonInfo> GetToolBarButtons()
        {
            // Each icon path is a relative path such as ToolBarIcons\SelectMFL.jpg joined onto
            // this directory, so the icon files must be deployed beside the registration location.
            var smallIconsPath = GetRegistrationDir();
            return new List<ToolBarButtonInfo>
            {
                new ToolBarButtonInfo(LanvoliaProjectAssign.Name, Path.Combine(smallIconsPath, @"ToolBarIcons\SelectMFL.jpg"), LanvoliaProjectAssign.Description),
                new ToolBarButtonInfo(ShowArticlesTable.Name, Path.Combine(smallIconsPath, @"ToolBarIcons\ArticlesTable.jpg"), ShowArticlesTable.Description),
                new ToolBarButtonInfo(GeneratePartsList.Name, Path.Combine(smallIconsPath, @"ToolBarIcons\PartsList.jpg"), GeneratePartsList.Description),
                new ToolBarButtonInfo(ShowOptions.Name, Path.Combine(smallIconsPath, @"ToolBarIcons\Settings.jpg"), ShowOptions.Description),
            };
        }

        protected override void OnProjectOpen(Project project)
        {
            try { 
                // The setting defaults to false when it is absent. The update also runs only once
                // OnEplanStartEventOccurred is true, so the start handler covers the projects that
                // are already open.
                if (SettingsStorage.GetLocalSettings().Get<bool>("DeviceSelectionFilterOnProjectOpening", false) && OnEplanStartEventOccurred)
                {
                    EplanHelper.DeviceSelectionFilterUpdate(new [] {project});
                }
            }
            finally
            {
                    // Being in finally, the save runs even when reading the setting or the filter
                    // update throws.
                    SettingsStorage.GetLocalSettings().Save();
            }
        }

        protected override void OnEplanStart()
        {
            try
            {
                if (SettingsStorage.GetLocalSettings().Get<bool>("DeviceSelectionFilterOnProjectOpening", false))
                {
                    // All projects open at start are passed to the update in one call.
                    var projectManager = new ProjectManager {LockProjectByDefault = false};
                    EplanHelper.DeviceSelectionFilterUpdate(projectManager.OpenProjects);
                }
            }
            finally
            {
                SettingsStorage.GetLocalSettings().Save();
            }
        }
        
        protected override void OnRegistered()
        {
        }

        protected override void OnUnRegistered()
        {
        }

        #endregion



        #region IEplAddIn

        protected override IEnumerable<string> GetSupportedResourceLanguages()
        {
            // English is the only resource language reported to the host.
            return new[] { "en" };
        }
        #endregion

        protected override void OnInitialized()
        {
            // Runs when the host signals initialization, before any action needs the add-in
            // configuration.
            AddinConfiguration.Initialize();
        }

    }
}
