using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Lanvolia.WcfClient.Common.Entities.Users;

namespace Lanvolia.WcfClient.Common.Entities.Userrights
{
    ///<summary>
    /// User with groups binding list.
    ///</summary>
    public class UserAndGroupsTree : BindingList<UserTreeNode>
    {
        #region private variables
        private int _lastId;
        #endregion

        ///<summary>
        /// Add to internal binding list.
        ///</summary>
        ///<param name="user">User.</param>
        ///<param name="parentId">Parent id.</param>
        public UserTreeNode Add(User user, int? parentId)
        {
            var newUser = new UserTreeNode(user) { Id = --_lastId, ParentId = parentId, SortIndex = 2 };
            Add(newUser);
            return newUser;
        }

        ///<summary>
        /// Add to internal binding list.
        ///</summary>
        ///<param name="group">UserGroup.</param>
        public void Add(UserGroup group)
        {
            Add(new UserTreeNode(group) { Id = group.Id, ParentId = group.ParentGroupId, SortIndex = 1 });
        }

        ///<summary>
        /// Add to internal binding list.
        ///</summary>
        ///<param name="groups">UserGroup list.</param>
        ///<param name="users">Users.</param>
        public void Add(IList<UserGroup> groups, IList<User> users)
        {
            // Users without an Id are left out of the lookup but still reach the root through the
            // Except pass. Duplicate ids make ToDictionary throw ArgumentException.
            var userDictionary = (from x in users where x.Id.HasValue select x).ToDictionary(x => x.Id, x => x);
            var addedUsers = new List<User>();
            
            foreach (var group in groups)
            {
                Add(group);
                foreach (var userId in group.ChildrenUserIds)
                {
                    // Every id in ChildrenUserIds must be in users, or the indexer throws
                    // KeyNotFoundException. A user in two groups gets one node per group.
                    var user = userDictionary[userId];
                    Add(user, group.Id);
                    addedUsers.Add(user);
                }
            }
            // Except compares with the default equality and drops duplicates, so only users placed
            // in no group are added at the root, each once.
            foreach (var user in users.Except(addedUsers))
            {
                Add(user, null);
            }
        }
    }
}
