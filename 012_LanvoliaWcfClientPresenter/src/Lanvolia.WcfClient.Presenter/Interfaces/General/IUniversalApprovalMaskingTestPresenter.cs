/*
 * Declares the masking test presenter. It copies, drags and tests selected rows against a
 * universal approval, and fetches the accompanying devices, parts list items and catalog articles.
 */
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.PartsLists;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IUniversalApprovalMaskingTestPresenter : IPresenter<IUniversalApprovalMaskingTestView>
    {
        #region Methods

        /// <summary>
        /// Receives the row's Device, whereas the view exposes its selection as ComposedDevice
        /// items.
        /// </summary>
        void SelectedDeviceRowChanged(Device device);

        void CopySelectedDevices();

        void StartDragDropAction();

        void MaskedDataChanged();

        /// <summary>
        /// Takes no arguments; the pattern and the test values are held by the view.
        /// </summary>
        void TestPatternAgainstUniversalApproval();

        void GetAccompanyingDevicesForUniversalApproval();

        void GetAccompanyingPartsListItemsForUniversalApproval();

        void GetAccompanyingCatalogArticlesForUniversalApproval();

        void TestDataChanged();

        void ShowCatalogArticleDetailView();

        void SetViewButtons();

        #endregion
    }
}
