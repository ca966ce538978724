/*
 * Server error for a manufacturer without premium status. The base class reports the server's
 * stack trace as StackTrace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class ManufacturerHasNoPremiumStatusException : ServerException
    {
        #region Constructors and Destructors

        public ManufacturerHasNoPremiumStatusException(string message, string serverStackTrace, Exception innerException)
            : base(message, serverStackTrace, innerException)
        {
        }

        #endregion
    }
}
