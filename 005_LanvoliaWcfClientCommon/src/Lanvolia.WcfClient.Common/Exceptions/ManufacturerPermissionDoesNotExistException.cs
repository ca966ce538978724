/*
 * Server error for a manufacturer permission a user lacks. It carries the manufacturer id, the
 * user id and the ManufacturerPermissionFunction, all fixed at construction, so a handler can tell
 * which check failed for whom.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    using Lanvolia.WcfClient.Common.Enums;

    [Serializable]
    public class ManufacturerPermissionDoesNotExistException : ServerException
    {
        #region Constructors and Destructors

        public ManufacturerPermissionDoesNotExistException(string message, string serverStackTrace, Exception innerException, int manufacturerId, int userId, ManufacturerPermissionFunction manufacturerPermissionFunction)
            : base(message, serverStackTrace, innerException)
        {
            ManufacturerId = manufacturerId;
            UserId = userId;
            ManufacturerPermissionFunction = manufacturerPermissionFunction;
        }

        #endregion

        #region Public Properties

        public int ManufacturerId { get; private set; }

        public int UserId { get; private set; }

        public ManufacturerPermissionFunction ManufacturerPermissionFunction { get; private set; }

        #endregion
    }
}
