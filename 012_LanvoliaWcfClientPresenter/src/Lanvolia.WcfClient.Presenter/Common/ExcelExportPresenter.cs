/*
 * Sets up a grid export dialog and writes parts-list exports to disk. OnViewLoaded copies the
 * grid, caption, file name and format flags from the export parameter into the view, and turns
 * parts-list export off for device base grids or parts-list item sources. SaveAsPartsList builds
 * an item list from the view's devices, using counts from the count column when there is one, and
 * adds languages and an Excel version. It then asks the parts-list service for the file bytes and
 * writes them through the file handler. The last file-dialog folder is kept in user settings.
 */
using System.Linq;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Lanvolia.WcfClient.Presenter.Properties;

namespace Lanvolia.WcfClient.Presenter.Common
{
    public class ExcelExportPresenter : SessionPresenter<IExcelExportView>, IExcelExportPresenter
    {
        private readonly IPartsListService _partsListService;
        private readonly IUserSettings _userSettings;
        private readonly IFileHandler _fileHandler;

        public ExcelExportPresenter(IShowMessage showMessage, IPartsListService partsListService, IUserSettings userSettings, IFileHandler fileHandler, IApplicationContextProvider applicationContextProvider) : base(applicationContextProvider, showMessage)
        {
            _partsListService = partsListService;
            _userSettings = userSettings;
            _fileHandler = fileHandler;
        }

        public override void OnViewLoaded()
        {
            if (Parameter is ExcelGridExportParameter excelExportParameter) 
            {
                View.SetGrid(excelExportParameter.GridEx);
                View.CreateUniqueFileName = excelExportParameter.UniqueFileName;
                if (!string.IsNullOrWhiteSpace(excelExportParameter.Caption))
                {
                    View.SetCaption(excelExportParameter.Caption);
                }

                if (View.IsGridADevicesBaseGridOrDatasourceIsPartslistItem())
                {
                    // This overwrites the flag on the parameter object itself, so whoever holds
                    // that parameter sees the change.
                    excelExportParameter.AllowPartsListExport = false;
                }

                View.EnablePartsListFormatExport(excelExportParameter.AllowPartsListExport);
                View.EnableDefaultFormatExport(excelExportParameter.AllowDefaultExportFormat);
                // Blank or whitespace names fall back to the localized default resource string.
                View.DefaultFileName = string.IsNullOrWhiteSpace(excelExportParameter.DefaultFileName) ? StringResources.LID_LANVOLIAExport : excelExportParameter.DefaultFileName;
            }

            base.OnViewLoaded();
        }

        public bool SaveAsPartsList(string fileName, int filterIndex)
        {
            // A null or empty name returns false before anything is built or sent to the service.
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }
            var success = true;
            var partsListExportInformation = View.HasCountColumn ? CreatePartsListExportInformationWithCount() : CreatePartsListExportInformationWithoutCount();
            partsListExportInformation.DataLanguage = GetCurrentDataLanguage();
            partsListExportInformation.GuiLanguage = GetCurrentGuiLanguage();
            // Wir nutzen hier 1 als Offset, um statt "Default" den zweiten Eintrag einzulesen
            partsListExportInformation.ExcelVersion = (ExcelVersion)filterIndex - 1;

            // Only the file write below is guarded; an exception from the service call propagates
            // to the caller.
            var excelTemplate = _partsListService.ExportPartslist(partsListExportInformation);

            try
            {
                _fileHandler.WriteFileSafeAtLocation(fileName, excelTemplate.Data);
            }
            catch (System.Exception)
            {
                success = false;
            }

            return success;
        }

        public string GetLastOpenFileDialogPath()
        {
            return _userSettings.LastFileDialogPath;
        }

        public void SetLastOpenFileDialogPath(string directoryName)
        {
            // Saved on every set, not batched.
            _userSettings.LastFileDialogPath = directoryName;
            _userSettings.Save();
        }

        private PartsListExportInformation CreatePartsListExportInformationWithoutCount()
        {
            // Device groups are skipped and each remaining device counts once.
            return new PartsListExportInformation
            {
                Items = View.Devices.Where(
                        x => x.KindOfDevice != KindOfDevice.DeviceGroup)
                    .Select(d => new PartsListExportItemInformation { DeviceId = d.Id.Value, Count = 1 }).ToList()
            };
        }

        private PartsListExportInformation CreatePartsListExportInformationWithCount()
        {
            // Same filtering as the count-less variant, but each count comes from the view's count
            // column for that device.
            return new PartsListExportInformation
            {
                Items = View.Devices.Where(
                        x => x.KindOfDevice != KindOfDevice.DeviceGroup)
                    .Select(d => new PartsListExportItemInformation
                    {
                        DeviceId = d.Id.Value,
                        Count = View.GetCountColumnByDevice(d)
                    }).ToList()
            };
        }
    }
}
