/*
 * Declares the view contract for an import shell. Through IView it also carries a session id, a
 * view parameter, Cleanup and SetupVisualStyle. Its members cover progress display, closing or
 * enabling the shell, offering data languages and date-time formats, and receiving a
 * DeviceImportResult. Separate methods report a missing file, a read failure with its Exception,
 * and an import error message.
 */
using System;
using System.Collections.Generic;

using Lanvolia.WcfClient.Common.Entities.Devices.DevicesImport;
using Lanvolia.WcfClient.Common.Entities.Language;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IExcelImportShell : IView
    {
        #region Methods

        void CloseImportProgress();

        void CloseShell();

        void EnableShell(bool enabled);

        void OnDateTimeFormatChanged(string newDateTimeFormat);

        void SetAvailableDataLanguages(IEnumerable<Language> languageList);

        void SetAvailableDateTimeFormats(IEnumerable<string> dateTimeFormatList);

        void SetDeviceImportData(DeviceImportResult result);

        void ShowErrorFileNotExist(string filename);

        void ShowErrorReadFromFile(string filename, Exception ex);

        void ShowImportError(string detailMessage);

        /// <summary>
        /// Takes the count, the maximum and the elapsed time in one call, so each update carries
        /// the whole progress state, for example 3 of 10 after five seconds.
        /// </summary>
        void ShowImportProgress(int current, int max, TimeSpan elapsed);

        void ShowImportSuccess();

        void CloseProgressShell();

        #endregion
    }
}
