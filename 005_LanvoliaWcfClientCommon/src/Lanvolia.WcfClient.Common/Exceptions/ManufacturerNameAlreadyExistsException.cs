/*
 * Server error for a manufacturer name that already exists. The base class reports the server's
 * stack trace as StackTrace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class ManufacturerNameAlreadyExistsException : ServerException
    {
        #region Constructors and Destructors

        public ManufacturerNameAlreadyExistsException(string message, string serverStackTrace, Exception innerException)
            : base(message, serverStackTrace, innerException)
        {
        }

        #endregion
    }
}
