/*
 * Declares the token detail presenter: toggling edit mode, saving, showing node and contact
 * details, closing, and tracking unsaved changes.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Tokens
{
    public interface ITokenDetailPresenter : IPresenter<ITokenDetailView>
    {
        /// <summary>
        /// Settable from outside as well as through MarkDataAsChanged.
        /// </summary>
        bool DataChanged { get; set; }

        void ChangeEditMode(bool enable);
        void SaveChanges();
        void ShowNodeDetails();
        void ShowContactDetails();
        void CloseView();

        void MarkDataAsChanged();
    }
}
