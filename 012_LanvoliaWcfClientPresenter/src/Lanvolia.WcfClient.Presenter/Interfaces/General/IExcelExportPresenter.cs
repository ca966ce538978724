/*
 * Excel export presenter. It saves a parts list by file name and filter index, returning success,
 * and remembers the last dialog path.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IExcelExportPresenter : IPresenter<IExcelExportView>
    {
        bool SaveAsPartsList(string fileName, int filterIndex);
        string GetLastOpenFileDialogPath();
        void SetLastOpenFileDialogPath(string directoryName);
    }
}
