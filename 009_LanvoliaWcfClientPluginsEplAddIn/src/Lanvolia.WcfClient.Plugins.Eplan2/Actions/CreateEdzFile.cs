using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Lanvolia.WcfClient.Plugins.Common;

using Eplan.EplApi.HEServices;
using Eplan.EplApi.Base;
using Microsoft.Win32;

using Eplan.EplApi.ApplicationFramework;
using Eplan.EplApi.MasterData;
using Lanvolia.WcfClient.Plugins.Eplan2.Data;
using Lanvolia.WcfClient.Plugins.Eplan2.EplAddin;
using Lanvolia.WcfClient.Plugins.Eplan2.Properties;

namespace Lanvolia.WcfClient.Plugins.Eplan2.Actions
{
    /// <summary>
    /// The MEF export lets the add-in find this action as an IEplAction.
    /// </summary>
    [Export(typeof(IEplAction))]
    class CreateEdzFile : ActionBase<CreateEdzFile>, IEplAction
    {
        #region properties

        public static string Description { get { return Resources.CreateEdzFile_Description; } }

        public static string MenuCaption { get { return Resources.CreateEdzFile_MenuCaption; } }

        #endregion

        #region public methods

        public override bool Execute(ActionCallingContext ctx)
        {
            return Execute(InternalExecute);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Runs a trial export with no devices into a throwaway temp file, so a broken export setup
        /// shows up before the user connects and picks devices. Any exception is handled here and
        /// turned into false, and the temp file is deleted either way.
        /// </summary>
        private bool TryEdzExport()
        {
            var fileName = Path.GetTempFileName();

            try
            {
                CreateTemporaryPartsDatabaseAndExportToEdz(fileName, null, null); // test export to make sure everything is OK
                return true;
            }
            catch (Exception ex)
            {
                ExceptionsHelper.HandleException(ex);
                return false;
            }
            finally
            {
                File.Delete(fileName);
            }
        }

        /// <summary>
        /// The count only goes into the dialog title. Returns false when the dialog is cancelled or
        /// closed.
        /// </summary>
        private bool AskOutputFilename(int count, out string fileName)
        {
            var saveFileDialog1 = new SaveFileDialog
            {
                Title = string.Format(Resources.CreateEdzFile_Save_Caption, count),
                Filter = Resources.CreateEdzFile_Save_Filter
            };
            bool? result = saveFileDialog1.ShowDialog();
            fileName = saveFileDialog1.FileName;
            return result == true;
        }

        /// <summary>Exports all available parts from EPLAN to an edz file</summary>
        /// <remarks>Because EPLAN only exports parts to EDZ that were already used in the current project, we have to create our own, temporary database</remarks>
        private void CreateTemporaryPartsDatabaseAndExportToEdz(string edzFileName, List<LanvoliaDevice> lanvoliaDevices, Dictionary<int, string> manufacturersShortNames)
        {
            // A null device list marks the trial run, and nothing is written to the temporary
            // database then.
            var exportAll = lanvoliaDevices == null;

            // IMPORTANT: part temp database only replaces the side part database but the one that is actually used to export devices is 
            // * the main database per default resp.
            // * the database set in Options/Settings/User/Management/Database/PartsManagementGui.Database
            var settings = new Settings();
            // Read before anything changes, so the finally block can put the user's setting back
            // even when creation or export throws.
            string oldDatabaseSetting = settings.GetStringSetting("USER.PartsManagementGui.Database", 0);

            // write devices to parts database
            var tempPartsDatabaseName = Path.GetTempFileName();
            try
            {
                // The using block closes the temporary database before the setting is pointed at
                // it and the export runs.
                using (var tempDatabase = new MDPartsManagement().CreateDatabase(tempPartsDatabaseName))
                {
                    if (!exportAll)
                    {
                        lanvoliaDevices.ForEach(x =>
                        {
                            // The short name must be set first, because the dummy manufacturer
                            // entry is created under it.
                            x.SetShortManufacturerName(manufacturersShortNames);
                            string partNumber = x.GetPartNumber();
                            EplanHelper.CreateDummyManufacturerEntry(tempDatabase, x.ShortDeviceManufacturerName);
                            EplanHelper.CreatePart(tempDatabase, x, partNumber);
                        });
                    }
                }

                // change the database settings to make the exporter use our temp database to get its parts from...
                settings.SetStringSetting("USER.PartsManagementGui.Database", tempPartsDatabaseName, 0);

                // do the export
                try
                {
                    var partsService = new PartsService();
                    partsService.ExportPartsListFromSystem(edzFileName, "IXPartsImportExportEdz", exportAll ? "1=0" : "1=1"); // 1=0: export no parts, 1=1: export all parts
                }
                catch (Exception ex)
                {
                    // Keeps the original failure as the inner exception under the localised
                    // message. The finally block still restores the setting.
                    throw new Exception(Resources.CreateEdzFile_Failed, ex);
                }
            }
            finally // restore old default part database
            {
                // The setting is put back before the temporary file is deleted, so on this path it
                // is not left pointing at a removed database.
                settings.SetStringSetting("USER.PartsManagementGui.Database", oldDatabaseSetting, 0);
                File.Delete(tempPartsDatabaseName);
            }
        }
        #endregion

        /// <summary>
        /// Every early exit returns true: failed trial export, failed connection, empty selection
        /// and cancelled file dialog.
        /// </summary>
        private bool InternalExecute()
        {
            // test exporting all available parts to an edz file
            if (!TryEdzExport())
                return true;

            // Connect to LANVOLIA server
            var lanvoliaService = new LanvoliaService();
            if (!lanvoliaService.ConnectToLanvoliaClient()) return true;

            // Select existing devices in the LANVOLIA server
            var nodeId = EplanHelper.GetCurrentLanvoliaNodeId();
            var selectedDevices = lanvoliaService.SelectDevices(nodeId: nodeId);

            // check if any items have been selected
            if(!selectedDevices.Any())
                return true;

            Dictionary<int, string> manufacturersShortNames;

            // determine manufacturer short names
            var log = new ArticlesCreationLog();
            // The source parts database is opened only to resolve manufacturer short names, and it
            // is closed again before the file dialog.
            using (var sourcePartsDatabase = new MDPartsManagement().OpenDatabase())
            {
                manufacturersShortNames = lanvoliaService.GetManufacturerShortNames(selectedDevices, sourcePartsDatabase, log);
            }
            
            // ask the user for the filename
            String fileName;
            if (!AskOutputFilename(selectedDevices.Count, out fileName))
                return true;

            // create devices
            int identNumberPropertyId = lanvoliaService.GetIdentNumberPropertyId(nodeId);
            var lanvoliaDevices = selectedDevices.Select(x => lanvoliaService.CreateLanvoliaDevice(x, null, identNumberPropertyId)).ToList();

            // export
            CreateTemporaryPartsDatabaseAndExportToEdz(fileName, lanvoliaDevices, manufacturersShortNames);

            // display message box that the file was created successfully
            MessageBoxL.Show(Resources.Msg_Edz_file_created_successfully, Addin.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);

            // end
            return true;
        }
    }
}
