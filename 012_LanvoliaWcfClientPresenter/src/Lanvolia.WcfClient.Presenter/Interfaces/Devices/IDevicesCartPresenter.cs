/*
 * Defines what a devices-cart presenter offers its IDevicesCartView: edit mode, copy, cut and
 * paste, drag and drop, saving and loading the cart, and adding or deleting user-defined grid
 * columns. Several bool members let the view ask about state before acting, such as read-only
 * mode, licence, whether more items fit, whether data changed, and whether a drag targets its own
 * source.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface IDevicesCartPresenter : IPresenter<IDevicesCartView>
    {
        bool IsDataChanged { get; }

        bool DevicesAreFromDevicesCart { get; }
        void ChangeEditMode(bool enable);
        void CopySelectedDevices();
        void StartDragDropAction(object sender);
        void SelectedDeviceRowChanged();
        void SaveCart();
        void LoadCart();
        /// <summary>
        /// The single flag tells the presenter whether the pending drop is a move or a copy.
        /// </summary>
        void DoDragDrop(bool isMoveAction);
        void MarkDataAsChanged();
        void RemoveSelectedDevices();
        void CutSelectedDevices();
        void PasteDevices();
        void AddColumnToGrid();
        void DeleteSelectedColumn();
        void SetDeleteColumnButton(bool enable);
        bool MoreItemsCanBeAddedToCart();
        bool IsInReadOnlyMode();
        bool UserHasDevicesCartLicence();
        bool DragSourceEqualsDropTarget();
        string GetLastOpenFileDialogPath();
        bool IsDraggingAnyDevices();
    }
}
