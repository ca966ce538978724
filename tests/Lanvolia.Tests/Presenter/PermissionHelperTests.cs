/*
 * Checks the static permission helpers against users built from a list of global rights. The
 * device task checks need the right global rights and only usable devices. The node property
 * checks combine the node's type, the current user's rights on the node and the global rights.
 * Some property checks look only at the node.
 */
using System.Collections.Generic;
using Lanvolia.Tests.Business;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Presenter.PermissionHelper.Devices;
using Lanvolia.WcfClient.Presenter.PermissionHelper.Nodes;
using Xunit;

namespace Lanvolia.Tests.Presenter
{
    public class PermissionHelperTests
    {
        /// <summary>
        /// The fake context answers the User property getter, "get_User", with a signed-in user 7
        /// who holds just the given global rights.
        /// </summary>
        private static IApplicationContextProvider UserWith(params GlobalPermissionFunction[] permissions)
        {
            var user = new CurrentUser { LoggedInUser = new User { Id = 7 }, GlobalPermissionFunctions = new List<GlobalPermissionFunction>(permissions) };
            return new Fake<IApplicationContextProvider>().On("get_User", a => user).Object;
        }

        /// <summary>
        /// The defaults make a usable device: id 1, Active, Premium ranking, plain device.
        /// </summary>
        private static Device Device(int? id = 1, DeviceStatus status = DeviceStatus.Active, ManufacturerRanking ranking = ManufacturerRanking.Premium, KindOfDevice kind = KindOfDevice.Device)
        {
            return new Device { Id = id, DeviceStatus = status, ManufacturerRanking = ranking, KindOfDevice = kind };
        }

        [Fact]
        public void DeviceTasksNeedTheUsersGlobalRightAndUsableDevices()
        {
            var taskUser = UserWith(GlobalPermissionFunction.DeviceTask, GlobalPermissionFunction.AddDeviceToMflTask);
            // A device group next to a device still passes.
            Assert.True(HasPermissionForDeviceTask.Apply(taskUser, new List<Device> { Device(), Device(2, kind: KindOfDevice.DeviceGroup) }));
            Assert.True(HasPermissionForRequestMflApprovalTask.Apply(taskUser, Device()));
            // Neither right held here allows requesting a project approval.
            Assert.False(HasPermissionForRequestProjectApprovalTask.Apply(taskUser, Device()));
            Assert.False(HasPermissionForDeviceTask.Apply(UserWith(), Device()));

            // Each of the next four devices differs from the usable default in one property, and
            // each one alone denies the task: Deleted status, Undefined ranking, UniversalApproval
            // kind, or no id.
            Assert.False(HasPermissionForDeviceTask.Apply(taskUser, Device(status: DeviceStatus.Deleted)));
            Assert.False(HasPermissionForDeviceTask.Apply(taskUser, Device(ranking: ManufacturerRanking.Undefined)));
            Assert.False(HasPermissionForDeviceTask.Apply(taskUser, Device(kind: KindOfDevice.UniversalApproval)));
            Assert.False(HasPermissionForDeviceTask.Apply(taskUser, Device(id: null)));
            // One unusable device in the list denies the whole list, and an empty list is denied
            // as well.
            Assert.False(HasPermissionForDeviceTask.Apply(taskUser, new List<Device> { Device(), Device(status: DeviceStatus.Deleted) }));
            Assert.False(HasPermissionForDeviceTask.Apply(taskUser, new List<Device>()));

            var requestUser = UserWith(GlobalPermissionFunction.RequestDeviceTask);
            // Requesting a new device needs exactly one device that has no id. A saved device, or
            // two unsaved ones, is denied.
            Assert.True(HasPermissionForRequestNewDeviceTask.Apply(requestUser, new List<Device> { Device(id: null) }));
            Assert.False(HasPermissionForRequestNewDeviceTask.Apply(requestUser, new List<Device> { Device() }));
            Assert.False(HasPermissionForRequestNewDeviceTask.Apply(requestUser, new List<Device> { Device(id: null), Device(id: null) }));
        }

        [Fact]
        public void NodePropertiesFollowTheNodeTypeTheNodeRightsAndTheUsersRights()
        {
            // The OEM node grants the current user UpdateNode, the project folder grants nothing,
            // and the project has no node rights list at all.
            var oem = new Node { NodeType = NodeType.Oem, NodePermissionsForCurrentUser = new List<NodePermissionFunction> { NodePermissionFunction.UpdateNode } };
            var projectFolder = new Node { NodeType = NodeType.ProjectFolder, NodePermissionsForCurrentUser = new List<NodePermissionFunction>() };
            var project = new Node { NodeType = NodeType.Project };

            var editor = UserWith(GlobalPermissionFunction.EditManufacturers);
            // Updating needs EditManufacturers together with UpdateNode on an OEM node.
            Assert.True(HasPermissionForOemIsUnderContractProperty.Update(editor, oem));
            Assert.False(HasPermissionForOemIsUnderContractProperty.Read(UserWith(), oem));
            // Reading requires an OEM node, so the project folder is refused even for the editor.
            Assert.False(HasPermissionForOemIsUnderContractProperty.Read(editor, projectFolder));
            oem.NodePermissionsForCurrentUser.Clear();
            // With the node rights cleared, reading is still allowed but updating is not.
            Assert.True(HasPermissionForOemIsUnderContractProperty.Read(editor, oem));
            Assert.False(HasPermissionForOemIsUnderContractProperty.Update(editor, oem));

            Assert.True(HasPermissionForNodeManagerOem.Update(UserWith(GlobalPermissionFunction.AdminUserRights), project));
            // A null node is refused even for a user with AdminUserRights.
            Assert.False(HasPermissionForExternalMailingList.Read(UserWith(GlobalPermissionFunction.AdminUserRights), null));
            Assert.False(HasPermissionForNodeManagerSupplier.Read(editor, project));

            // These checks take only the node, so only its type decides the answer.
            Assert.True(HasPermissionForOrderedAtProperty.Update(projectFolder));
            Assert.False(HasPermissionForOrderedAtProperty.Read(project));
            Assert.True(HasPermissionForPartsListMultiplier.Read(projectFolder));
            Assert.False(HasPermissionForAllowCaeAssignmentProperty.Update(projectFolder));
            Assert.True(HasPermissionForAllowRequestNewDeviceProperty.Update(oem));
            Assert.False(HasPermissionForIsVisibleToAllUsersProperty.Read(new Node { NodeType = NodeType.Root }));
            Assert.False(HasPermissionForNodeLogbook.CreateAndUpdate(projectFolder));
        }
    }
}
