/*
 * Declares the universal approval detail presenter. It covers edit mode, saving, navigation
 * between approvals, device classes, responsible persons, history and documents.
 */
using System.Collections.Generic;

using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Entities.Devices;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IUniversalApprovalDetailPresenter : IPresenter<IUniversalApprovalDetailView>
    {
        #region Properties

        List<DeviceClass> DeviceClasses { get; set; }

        /// <summary>
        /// FilePaths is get-only and maps string to string.
        /// </summary>
        Dictionary<string, string> FilePaths { get; }

        #endregion

        #region Methods

        void ChangeEditMode(bool enable);

        /// <summary>
        /// Takes the new name as a MultilanguageString, while EditDeviceRemark takes no argument.
        /// </summary>
        void EditDeviceTypeName(MultilanguageString deviceTypeName);

        void EditDeviceRemark();

        void ShowDeviceClassesForCurrentManufacturer();

        void SaveChanges();

        void MarkUniversalApprovalAsChangedAndUpdateViewButtons();

        void UpdateViewButtons();

        /// <summary>
        /// Here IsDataChanged is a method, not a property as in ILocalizePresenter.
        /// </summary>
        bool IsDataChanged();

        void ShowManufacturerResponsiblePersons();

        void ShowAccompanyingDevices();

        void NavigateForward();

        void NavigateBack();

        /// <summary>
        /// Jumps to a given UniversalApproval, next to the relative steps NavigateForward and
        /// NavigateBack.
        /// </summary>
        void NavigateTo(WcfClient.Common.Entities.UniversalApprovals.UniversalApproval universalApproval);

        void ShowUniversalApprovalHistoryShell();

        void ShowUniversalApprovalDetailView();

        void AddDocument();

        /// <summary>
        /// Takes the UniversalApprovalDocument to show, while DeleteDocument and ShowDocument take
        /// none.
        /// </summary>
        void ShowDetailViewForUniversalApprovalDocument(WcfClient.Common.Entities.Documents.UniversalApprovalDocument document);

        void DeleteDocument();

        void ShowDocument();

        #endregion
    }
}
