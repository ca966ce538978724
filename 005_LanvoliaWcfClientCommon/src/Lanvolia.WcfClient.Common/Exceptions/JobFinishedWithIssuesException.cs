/*
 * Parameterless exception derived directly from Exception, with no message or data.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    public class JobFinishedWithIssuesException : Exception
    {
        #region Constructors and Destructors

        public JobFinishedWithIssuesException()
        {
        }

        #endregion
    }
}
