namespace Lanvolia.WcfClient.Business.Interfaces
{
    using System.Collections.Generic;

    using Lanvolia.WcfClient.Common.Entities.Userrights;
    using Lanvolia.WcfClient.Common.Entities.Users;

    /// <summary>
    /// The i group service.
    /// </summary>
    public interface IGroupService
    {
        /// <summary>
        /// The delete user group.
        /// </summary>
        /// <param name="group">
        /// The group.
        /// </param>
        void DeleteUserGroup(UserGroup group);

        /// <summary>
        /// The get user and groups tree.
        /// </summary>
        /// <returns>
        /// The <see cref="UserAndGroupsTree"/>.
        /// </returns>
        UserAndGroupsTree GetUsersAndGroups();
        
        /// <summary>
        /// The remove user from group.
        /// </summary>
        /// <param name="userId">
        /// The user id.
        /// </param>
        /// <param name="parentId">
        /// The parent id.
        /// </param>
        void RemoveUserFromGroup(int userId, int parentId);

        /// <summary>
        /// The save user group.
        /// </summary>
        /// <param name="group">
        /// The group.
        /// </param>
        void SaveUserGroup(UserGroup group);

        /// <summary>
        /// The try add users to group and return successfully added users.
        /// </summary>
        /// <param name="groupId">
        /// The group id.
        /// </param>
        /// <param name="usrIdList">
        /// The usr id list.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<User> TryAddUsersToGroupAndReturnSuccessfullyAddedUsers(int groupId, List<int> usrIdList);
    }
}
