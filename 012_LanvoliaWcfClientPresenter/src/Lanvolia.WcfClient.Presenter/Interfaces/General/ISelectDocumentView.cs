/*
 * Declares the document selection view. Documents can be set to fill the list, while
 * SelectedDocuments is get-only, so the choice is read back from the view.
 */
using System.Collections.Generic;

using Lanvolia.WcfClient.Common.Entities.Documents;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface ISelectDocumentView : IView
    {
        #region Properties

        List<DeviceDocument> Documents { get; set; }

        List<DeviceDocument> SelectedDocuments { get; }

        #endregion

        #region Methods

        void EnableOkButton(bool enable);

        #endregion
    }
}
