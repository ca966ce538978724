/*
 * Manages user groups and their members through the injected group service access, mapping users
 * and groups between client entities and DTOs with AutoMapper. Saving copies the returned DTO back
 * into the caller's group. The tree read builds a UserAndGroupsTree from a single access call.
 */
namespace Lanvolia.WcfClient.Business.Services
{
    using System.Collections.Generic;

    using Autofac;

    using Lanvolia.WcfClient.Business.Interfaces;
    using Lanvolia.WcfClient.Common;
    using Lanvolia.WcfClient.Common.Entities.Users;
    using Lanvolia.WcfClient.Common.Entities.Userrights;
    using Lanvolia.WcfClient.Common.Extensions;
    using Lanvolia.WcfClient.DataAccess.Interfaces;
    using Lanvolia.WcfDto.Dtos;

    using AutoMapper;

    /// <summary>Service that saves groups</summary>
    public class GroupService : ServiceBase, IGroupService
    {
        /// <summary>The group service access to handle all group related database accesses</summary>
        private readonly IGroupServiceAccess _groupServiceAccess;

        /// <summary>
        /// Constructor with DI that initializes the services
        /// </summary>
        /// <param name="groupServiceAccess">The group service access to handle all group related database accesses</param>
        public GroupService(IGroupServiceAccess groupServiceAccess)
        {
            _groupServiceAccess = groupServiceAccess;
        }

        public void DeleteUserGroup(UserGroup group)
        {
            _groupServiceAccess.DeleteUserGroup(Mapper.Map<UserGroup, GroupDto>(group));
        }

        public UserAndGroupsTree GetUsersAndGroups()
        {
            // One call returns both users and groups. Each collection is mapped on its own, and
            // then the groups are passed to Add before the users.
            var tmp = _groupServiceAccess.GetUsersAndGroups();

            var userList = tmp.Users.Map<UserDto, User>();
            var groupList = tmp.Groups.Map<GroupDto, UserGroup>();
            UserAndGroupsTree result = new UserAndGroupsTree();
            result.Add(groupList, userList);
            return result;
        }

        public void RemoveUserFromGroup(int userId, int parentId)
        {
            _groupServiceAccess.RemoveUserFromGroup(userId, parentId);
        }

        public void SaveUserGroup(UserGroup group)
        {
            var dto = Mapper.Map<UserGroup, GroupDto>(group);
            dto = _groupServiceAccess.SaveUserGroup(dto);
            // Copies the saved DTO onto the existing group instance, so the caller sees the
            // updated values without a return value.
            Mapper.Map(dto, group);
        }

        public List<User> TryAddUsersToGroupAndReturnSuccessfullyAddedUsers(int groupId, List<int> usrIdList)
        {
            // The result is whatever the access call returns, mapped from UserDto to User. It is
            // not compared with usrIdList here.
            return Mapper.Map<IList<UserDto>, List<User>>(_groupServiceAccess.TryAddUsersToGroupAndReturnSuccessfullyAddedUsers(groupId, usrIdList));
        }
    }
}
