/*
 * Client-side exception derived directly from Exception. It carries no message, no data and no
 * server stack trace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class InvalidHashOfDownloadedFileException : Exception
    {
        #region Constructors and Destructors

        public InvalidHashOfDownloadedFileException()
        {
        }

        #endregion
    }
}
