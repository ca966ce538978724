/*
 * Excel import presenter that drives IExcelImportShell. It opens a file, checks and imports device
 * entries using a date-time format string, and can cancel. It supplies current and default user
 * settings, and remembers the last dialog path.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices.DevicesImport;
using Lanvolia.WcfClient.Common.Entities.Settings;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IExcelImportPresenter : IPresenter<IExcelImportShell>
    {
        UserSetting GetCurrentUserConfigData();

        void CancelImport();
        /// <summary>
        /// Check takes an IEnumerable while StartImport takes an IList, so import needs an
        /// indexable, counted collection.
        /// </summary>
        void Check(IEnumerable<DeviceImportEntry> devices, string dateTimeFormat);
        void OpenFile(string filename, string dateTimeFormat);
        void StartImport(IList<DeviceImportEntry> devices, string dateTimeFormat);
        UserSetting GetDefaultConfigData();
        string GetLastOpenFileDialogPath();
        void SetLastOpenFileDialogPath(string directoryName);
    }
}
