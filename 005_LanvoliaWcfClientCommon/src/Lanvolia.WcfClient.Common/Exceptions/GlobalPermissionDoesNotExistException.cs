/*
 * Server error for a global permission a user lacks. It carries the user id and the
 * GlobalPermissionFunction involved, both fixed at construction.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    using Lanvolia.WcfClient.Common.Enums;

    [Serializable]
    public class GlobalPermissionDoesNotExistException : ServerException
    {
        #region Constructors and Destructors

        public GlobalPermissionDoesNotExistException(string message, string serverStackTrace, Exception innerException, int userId, GlobalPermissionFunction globalPermissionFunction)
            : base(message, serverStackTrace, innerException)
        {
            UserId = userId;
            GlobalPermissionFunction = globalPermissionFunction;
        }

        #endregion

        #region Public Properties

        public int UserId { get; private set; }

        public GlobalPermissionFunction GlobalPermissionFunction { get; private set; }

        #endregion
    }
}
