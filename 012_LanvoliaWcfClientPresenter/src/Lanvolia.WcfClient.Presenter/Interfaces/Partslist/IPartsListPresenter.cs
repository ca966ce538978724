/*
 * Declares the operations a parts-list presenter offers its view. These cover edit mode,
 * comparisons, import and export, manual documents, and selection-change notifications. It binds
 * to IPartsListView through both IPresenter and IBasePresenter, so one implementation meets both
 * generic contracts for the same view type.
 */
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Partslist
{
    public interface IPartsListPresenter : IPresenter<IPartsListView>, IBasePresenter<IPartsListView>
    {
        void ChangeEditMode(bool enable);
        void ComparePartsListToDevicesList();
        void DeleteSelectedPartsLists();
        LevelIndicator GetLevelIndicator(PartsList item);
        void ImportPartsListFromExcel(string fileName, string filePath);
        void ReanalyzeAndValidatePartsList();
        void SelectedPartsListsChanged();
        void ShowPartsListDetailView(PartsList partsList);
        void CopySelectedDevices();
        void SelectedPartsListItemsChanged();
        void StartDragDropAction();
        void RequestNewDeviceFromUnknownImportedDevice();
        void AddPartsListManualDocument();
        void ShowPartsListManualDocument();
        void DeletePartsListManualDocument();
        void DownloadStatusReport();
        void ComparePartsListToApprovedDevices();
        void ComparisonModeChanged();
        void ClearPartsListItems();
        /// <summary>
        /// Takes the target file name, an ExcelVersion, and a flag for opening the exported file.
        /// </summary>
        void DownloadPartsListExcelTemplate(string fileName, ExcelVersion excelVersion, bool openExportedFile);
        /// <summary>
        /// This getter and SetLastOpenFileDialogPath form a pair that reads and writes a folder
        /// path as a plain string.
        /// </summary>
        string GetLastOpenFileDialogPath();
        void SetLastOpenFileDialogPath(string pathName);
        bool DeviceIsApproved(PartsListItem partsListItem);
        void ShowUniversalApprovalDetails();
        void CreatePartsListNotification();
    }
}
