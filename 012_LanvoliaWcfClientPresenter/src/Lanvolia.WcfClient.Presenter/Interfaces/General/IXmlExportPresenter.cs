/*
 * Declares the XML export presenter. SaveXml receives a file name and the XML text, and a get and
 * set pair keeps the last file dialog directory.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IXmlExportPresenter : IPresenter<IXmlExportView>
    {
        #region Methods

        void SaveXml(string fileName, string xml);

        string GetCurrentDataLanguage();

        string GetLastOpenFileDialogPath();

        void SetLastOpenFileDialogPath(string directoryName);

        #endregion
    }
}
