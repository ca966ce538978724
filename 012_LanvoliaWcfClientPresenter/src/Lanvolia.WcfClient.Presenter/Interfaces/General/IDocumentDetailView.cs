/*
 * Document detail view that holds the Document, toggles editing and buttons, closes, and returns a
 * download error message text.
 */
using Lanvolia.WcfClient.Common.Entities.Documents;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IDocumentDetailView : IView
    {
        Document Document { get; set; }
        void CheckRibbonButtonEditMode(bool value);
        void Close();
        void EditGridEnable(bool value);
        void EnableRibbonButtonEditMode(bool value);
        void EnableShowDocumentButton(bool value);
        void SaveAndCloseButtonEnable(bool value);
        void AddDeviceDocumentColumns();
        string GetDownloadErrorMessage();
    }
}
