/*
 * Drives a device import from an Excel file. The file is read as bytes and sent to the device
 * service for analysis, and the view shows the result. StartImport then sends the entries to the
 * service in groups and reports progress; Check re-analyzes entries that are already loaded. The
 * chosen format code fills both the date/time and the number language setting on every service
 * call. The cancellation source and the running import task are kept in fields, so CancelImport
 * can stop the loop and wait for the group in progress.
 */
namespace Lanvolia.WcfClient.Presenter.Common
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using Lanvolia.WcfClient.Business.Interfaces;
    using Lanvolia.WcfClient.Common.Entities.Devices.DevicesImport;
    using Lanvolia.WcfClient.Common.Entities.Settings;
    using Lanvolia.WcfClient.Common.Exceptions;
    using Lanvolia.WcfClient.Common.Interfaces;
    using Lanvolia.WcfClient.Presenter.Interfaces.General;

    using Evlevel.Common.Extensions;

    public class ExcelImportPresenter : SessionPresenter<IExcelImportShell>, IExcelImportPresenter
    {
        /// <summary>
        /// Number of entries per ImportDevices call; progress is updated after each group.
        /// </summary>
        private const int ImportBatchSize = 10;

        #region Fields

        private readonly IDeviceService _deviceService;

        private readonly IUserSettings _userSettings;

        private readonly IApplicationContextProvider _applicationContextProvider;

        /// <summary>
        /// Created anew by each StartImport, and signalled by CancelImport to stop the group loop.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Task of the most recent ImportDevices call. ImportAsync sets it and CancelImport clears
        /// it.
        /// </summary>
        private Task<int> _importTask;

        #endregion

        #region Constructors and Destructors

        public ExcelImportPresenter(IShowMessage showMessage, IDeviceService deviceService, IUserSettings userSettings, IApplicationContextProvider applicationContextProvider)
            : base(applicationContextProvider, showMessage)
        {
            _deviceService = deviceService;
            _userSettings = userSettings;
            _applicationContextProvider = applicationContextProvider;
        }

        #endregion

        #region Explicit Interface Methods

        public UserSetting GetCurrentUserConfigData()
        {
            return _applicationContextProvider.User.ConfigData;
        }

        /// <summary>
        /// Requests cancellation, then blocks until the running group's task finishes unless that
        /// task has faulted. The loop checks the token only between groups, so the caller waits for
        /// the current service call to end.
        /// </summary>
        public void CancelImport()
        {         
            _cancellationTokenSource.Cancel();

            if (_importTask != null)
            {
                if (_importTask.Status != TaskStatus.Faulted)
                {
                    ((IAsyncResult)_importTask).AsyncWaitHandle.WaitOne();
                }

                _importTask = null;
            }
        }

        /// <summary>
        /// Analyzes entries already held by the view and wraps the result in a new
        /// DeviceImportResult, because the view takes that type.
        /// </summary>
        public void Check(IEnumerable<DeviceImportEntry> devices, string dateTimeFormat)
        {
            try
            {
                var analyzationInformation = _deviceService.AnalyzeDeviceImportEntries(
                    devices,
                    new DeviceImportSettings
                    {
                        DateTimeLanguageCode = dateTimeFormat,
                        NumberLanguageCode = dateTimeFormat
                    });

                View.SetDeviceImportData(new DeviceImportResult 
                {
                    DeviceImportEntryAnalyzationInformation = analyzationInformation
                });
            }
            catch (ServerException exception)
            {
                this.HandleServerException(exception);
            }
        }

        /// <summary>
        /// Offers only the format codes de-de and en-us, and starts with the user's GUI language as
        /// the selected format.
        /// </summary>
        public override void OnViewLoaded()
        {
            base.OnViewLoaded();

            View.SetAvailableDataLanguages(this._applicationContextProvider.Languages);
            View.SetAvailableDateTimeFormats(new List<string>() {"de-de", "en-us"});
            View.OnDateTimeFormatChanged(this._applicationContextProvider.User.ConfigData.Custom.GuiLanguage);
        }

        /// <summary>
        /// A null or empty name is ignored without any message. A missing file or an IOException
        /// while reading is reported through the view and stops before analysis.
        /// </summary>
        public void OpenFile(string filename, string dateTimeFormat)
        {
            if (string.IsNullOrEmpty(filename))
            {
                return;
            }

            if (!File.Exists(filename))
            {
                View.ShowErrorFileNotExist(filename);
                return;
            }

            byte[] data;
            try
            {
                data = File.ReadAllBytes(filename);
            }
            catch(IOException exception)
            {
                View.ShowErrorReadFromFile(filename, exception);
                return;
            }

            OpenData(data, dateTimeFormat);
        }

        /// <summary>
        /// Disables the shell, then imports the entries group by group, awaiting each service call
        /// so the view can update between groups. On completion it closes the progress and import
        /// shells and cleans up the view. The finally block always closes the progress display and
        /// re-enables the shell, including after cancellation or a server error.
        /// </summary>
        public async void StartImport(IList<DeviceImportEntry> devices, string dateTimeFormat)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            CancellationToken cancellationTokenImport = this._cancellationTokenSource.Token;
            View.EnableShell(false);
            View.ShowImportProgress(0, devices.Count, TimeSpan.Zero);

            try
            {
                int totalImported = 0;
                int skippedImported = 0;

                Stopwatch sw = Stopwatch.StartNew();

                foreach (var currentBatch in devices.Batch( ImportBatchSize))
                {
                    // Cancellation is checked only here, before each group. Returning skips the
                    // success steps, but the finally block still runs.
                    if (cancellationTokenImport.IsCancellationRequested)
                    {
                        return;
                    }

                    var currentBatchList = currentBatch.ToList();
                    int imported = await this.ImportAsync(currentBatchList, dateTimeFormat);
                    // Entries the service did not import count as skipped and are taken out of the
                    // progress total. For example, with 25 entries, a first group of 10 that
                    // reports 8 imported shows 8 of 23.
                    skippedImported += (currentBatchList.Count - imported);
                    totalImported += imported;

                    View.ShowImportProgress(totalImported, devices.Count - skippedImported, sw.Elapsed);
                }

                View.CloseProgressShell();

                View.ShowImportSuccess();

                View.CloseShell();
                View.Cleanup();
            }
            catch (ServerException e)
            {
                this.HandleServerException(e);
            }
            finally
            {
                View.CloseImportProgress();
                View.EnableShell(true);
            }
        }



        /// <summary>
        /// Returns the same user ConfigData as GetCurrentUserConfigData.
        /// </summary>
        public UserSetting GetDefaultConfigData()
        {
            return _applicationContextProvider.User.ConfigData;
        }

        public string GetLastOpenFileDialogPath()
        {
            return _userSettings.LastFileDialogPath;
        }

        /// <summary>
        /// Saves the settings at once, so the directory is kept for later dialogs.
        /// </summary>
        public void SetLastOpenFileDialogPath(string directoryName)
        {
            _userSettings.LastFileDialogPath = directoryName;
            _userSettings.Save();
        }

        /// <summary>
        /// Shows only the inner exception's message, starting after its first ']' and trimmed;
        /// "[E1] Bad row" shows "Bad row". Without a ']', IndexOf gives -1 and the whole message is
        /// shown. Without an inner exception, nothing is shown.
        /// </summary>
        private void HandleServerException(ServerException ex)
        {
            if (ex != null && ex.InnerException != null)
            {
                View.ShowImportError(ex.InnerException.Message.Substring(ex.InnerException.Message.IndexOf(']') + 1).Trim());
            }
        }

        /// <summary>
        /// Starts the service call as a task and stores it in _importTask before returning it, so
        /// CancelImport waits on the same task that StartImport awaits.
        /// </summary>
        private Task<int> ImportAsync(IEnumerable<DeviceImportEntry> devices, string dateTimeFormat)
        {
            return _importTask = Task<int>.Factory.StartNew(() =>
            {
                return _deviceService.ImportDevices(
                    devices,
                    new DeviceImportSettings
                    {
                        DateTimeLanguageCode = dateTimeFormat,
                        NumberLanguageCode = dateTimeFormat
                    });
            });
        }

        /// <summary>
        /// Analyzes the raw file bytes and passes the service's result straight to the view.
        /// </summary>
        private void OpenData(byte[] data, string dateTimeFormat)
        {
            try
            {
                var importResult = _deviceService.AnalyzeDeviceImport(
                    data,
                    new DeviceImportSettings
                    {
                        DateTimeLanguageCode = dateTimeFormat, 
                        NumberLanguageCode = dateTimeFormat
                    });

                View.SetDeviceImportData(importResult);
            }
            catch (ServerException exception)
            {
                this.HandleServerException(exception);
            }
        }

        #endregion
    }
}
