/*
 * Shows one document in a detail dialog and lets the user edit a clone of it rather than the
 * caller's object. OnViewLoaded reads the document, edit flags and a shared ResultParameter from
 * the dialog parameter and puts a clone into the view. OK copies the edited clone back into the
 * caller's document and sets the result to Ok. Cancel only sets the result, so the caller's
 * document keeps its old values. Switching edit mode only enables or disables the view's controls.
 */
using Lanvolia.WcfClient.Business.Documents;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Nodes
{
    public class DocumentDetailPresenter : SessionPresenter<IDocumentDetailView>, IDocumentDetailPresenter
    {
        private readonly IDownloadDocument _downloadDocument;

        private bool _editMode;
        private bool _allowSwitchEditMode;
        private ResultParameter _result;
        /// <summary>
        /// The caller's instance; OkButtonClicked writes the edits back into it, so the caller sees
        /// them through its own reference.
        /// </summary>
        private Document _originalDocument;

        public DocumentDetailPresenter(IApplicationContextProvider applicationContextProvider, IShowMessage showMessage, IDownloadDocument downloadDocument)
            : base(applicationContextProvider, showMessage)
        {
            _downloadDocument = downloadDocument;
        }

        public override void OnViewLoaded()
        {
            var documentDetailParameter = Parameter as DocumentDetailParameter;
            if (documentDetailParameter != null)
            {
                _originalDocument = documentDetailParameter.Document;
                _editMode = documentDetailParameter.EditMode;
                _allowSwitchEditMode = documentDetailParameter.AllowSwitchEditMode;
                _result = documentDetailParameter.Result;
            }

            base.OnViewLoaded();

            // The view works on a clone, so edits made before Cancel never reach
            // _originalDocument.
            View.Document = _originalDocument.GetClone();
            if (View.Document is DeviceDocument)
                View.AddDeviceDocumentColumns();
            // Only documents that already have an Id can be shown; a freshly uploaded document has
            // no Id yet.
            View.EnableShowDocumentButton(View.Document.Id != null);
            UpdateViewFromModel();
        }

        public void OkButtonClicked()
        {
            View.Document.CloneTo(_originalDocument);
            // The caller created this ResultParameter and checks Value after the dialog, so it
            // must be set before closing.
            _result.Value = ResultParameter.ResultEnum.Ok;
            View.Close();
        }

        public void CancelButtonClicked()
        {
            _result.Value = ResultParameter.ResultEnum.Cancel;
            View.Close();
        }

        /// <summary>
        /// Shows _originalDocument, not the view's clone, so unconfirmed edits in the dialog do not
        /// affect what is displayed.
        /// </summary>
        public void ShowDocument() =>
            _downloadDocument.GetDataAndShowDocument(_originalDocument, () => ShowMessageShell(View, View.GetDownloadErrorMessage()));

        public void ChangeEditMode(bool editMode)
        {
            _editMode = editMode;
            UpdateViewFromModel();
        }

        /// <summary>
        /// The edit mode button's checked state follows _editMode, while whether it can be clicked
        /// depends only on _allowSwitchEditMode.
        /// </summary>
        private void UpdateViewFromModel()
        {
            View.SaveAndCloseButtonEnable(_editMode);
            View.EditGridEnable(_editMode);
            View.CheckRibbonButtonEditMode(_editMode);
            View.EnableRibbonButtonEditMode(_allowSwitchEditMode);
        }
    }
}
