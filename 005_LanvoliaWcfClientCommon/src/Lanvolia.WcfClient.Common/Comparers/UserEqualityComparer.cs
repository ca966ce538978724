/*
 * Two users are equal exactly when their Id values match, and the hash comes from Id alone, so
 * hash-based collections group users the same way.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Users;

namespace Lanvolia.WcfClient.Common.Comparers
{
    public class UserEqualityComparer : IEqualityComparer<User>
    {
        #region implementation of IEqualityComparer<User>

        public bool Equals(User x, User y)
        {
            if (x.Id == y.Id)
                return true;

            return false;
        }

        public int GetHashCode(User obj)
        {
            return obj.Id.GetHashCode();
        }

        #endregion
    }
}
