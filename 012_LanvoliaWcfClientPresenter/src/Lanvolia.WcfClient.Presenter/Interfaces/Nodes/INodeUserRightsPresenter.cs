/*
 * Declares the node user rights presenter, with separate actions for adding Oem and supplier node
 * managers, read-only users and read-write users, an edit mode switch, deleting permissions and
 * selection changes.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Userrights;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface INodeUserRightsPresenter : IPresenter<INodeUserRightsView>
    {
        void AddOemNodeManager();

        void AddOemUserReadOnly();

        void AddOemUserReadWrite();

        void AddSupplierNodeManager();

        void AddSupplierUserReadOnly();

        void AddSupplierUserReadWrite();

        void ChangeEditMode(bool b);

        void DeletePermission(IList<NodePermissionEntryForQuickAdministration> selectedPermissions);

        void SelectedRowChanged(NodePermissionEntryForQuickAdministration permission);
    }
}
