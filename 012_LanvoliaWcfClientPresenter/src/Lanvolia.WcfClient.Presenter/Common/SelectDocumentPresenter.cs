/*
 * Fills the view with the documents of the manufacturer named in the SelectDocumentParameter,
 * leaving out the ids listed to hide. When the user confirms, it publishes the selection on the
 * session event aggregator. DeviceDocumentActions.SelectExistingDocuments listens there while the
 * shell is open and returns what arrives. The OK button is enabled only while at least one
 * document is selected.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Common
{
    /// <summary>
    /// Lets the user pick existing documents (of one manufacturer when the parameter names one);
    /// the choice is published with the DocumentSelectedEvent.
    /// </summary>
    public class SelectDocumentPresenter : SessionPresenter<ISelectDocumentView>, ISelectDocumentPresenter
    {
        private readonly IDeviceDocumentService _deviceDocumentService;

        public SelectDocumentPresenter(
            IApplicationContextProvider applicationContextProvider,
            IShowMessage showMessage,
            IDeviceDocumentService deviceDocumentService)
            : base(applicationContextProvider, showMessage)
        {
            _deviceDocumentService = deviceDocumentService;
        }

        public override void OnViewLoaded()
        {
            var parameter = Parameter as SelectDocumentParameter;
            // Without a SelectDocumentParameter the manufacturer id passed is null; a null result
            // becomes an empty list.
            var documents = _deviceDocumentService.LoadDocumentsByManufacturerId(parameter == null ? null : parameter.ManufacturerId) ?? new List<DeviceDocument>();
            if (parameter != null && parameter.NotShownDocuments != null)
            {
                // Documents without an id are always kept; saved ones are dropped when their id is
                // in NotShownDocuments.
                documents = documents.Where(d => d.Id == null || !parameter.NotShownDocuments.Contains(d.Id.Value)).ToList();
            }

            View.Documents = documents;
            // OK starts disabled until a selection is made.
            UpdateOkButton(false);
            base.OnViewLoaded();
        }

        public void DocumentSelected()
        {
            var selectedDocuments = View.SelectedDocuments;
            if (selectedDocuments == null || !selectedDocuments.Any())
            {
                // An empty selection publishes nothing, so SelectExistingDocuments returns its
                // empty list.
                return;
            }

            SessionEventAggregator.GetEvent<DocumentSelectedEvent>().Publish(selectedDocuments);
        }

        public void UpdateOkButton(bool enable)
        {
            // Enabled only when the caller asks for it and the view has at least one selected
            // document.
            View.EnableOkButton(enable && View.SelectedDocuments != null && View.SelectedDocuments.Any());
        }
    }
}
