/*
 * Declares the view that the parts-list presenter drives. It exposes the parts lists and their
 * items as settable collections and the current selections as get-only lists. It adds display-mode
 * queries and Enable methods that each take a bool to switch a control. Confirmation methods
 * return a bool answer to the presenter.
 */
using System.Collections.Generic;

using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Partslist
{
    public interface IPartsListView : IView
    {
        /// <summary>
        /// Both collections are get/set, so the presenter can replace a whole collection. The
        /// selection lists below are get-only and can only be read.
        /// </summary>
        IList<PartsListItem> PartslistItems { get; set; }
        IList<PartsList> PartslistLists { get; set; }
        List<PartsList> SelectedPartsLists { get; }
        List<PartsListItem> SelectedPartsListItems { get; }
        bool IsInCompareToApprovedDevicesMode { get; }
        void EnableAddFromExcelButton(bool enable);
        void CheckRibbonButtonEditMode(bool check);
        void EnableDeletePartsListButton(bool enable);
        void EnableReanalayzePartsList(bool enable);
        void EnableRibbonButtonEditMode(bool enable);
        void MoveToPartsList(PartsList partsList);
        void EnableCompareToDeviceListButton(bool enable);
        void ShowErrorMessageFileAlreadyInUse();
        void SetHelpTopic(string helpTopicSuffix);
        bool AskIfSelectedPartslistsShouldReallyBeDeleted(List<string> partsListNames);
        void EnableShowPartsListDetailButton(bool enable);
        void EnableCopyDevicesButton(bool enable);
        void EnableRequestNewDeviceButton(bool enable);
        void EnableAddDocumentButton(bool enable);
        void EnableShowDocumentButton(bool enable);
        void EnabledDeleteDocumentButton(bool enable);
        void ShowFileToBigErrorMessage(int mb);
        /// <summary>
        /// Receives the folder to start browsing from and returns the chosen path as a string.
        /// </summary>
        string SelectDocumentFile(string initialDirectory);
        bool AskIfDocumentShouldReallyBeDeleted(string documentName);
        void RefreshPartsListGrid();
        bool IsInPartsListRepresentationMode();
        void EnableRequestMflApprovalButton(bool enable);
        void EnableRequestProjectApprovalButton(bool enable);
        bool IsInResolvedDisplayMode();
        void EnableGetItemsButton(bool enable);
        void ClearPartsListItemsGrid();
        void EnableRequestDeviceTaskButton(bool enable);
        void EnableShowUniversalApprovalButton(bool enable);
        string GetDownloadErrorMessage();
        void DisableReanalyzeButton();
        void EnableCreatePartsListNotificationButton(bool enable);
    }
}
