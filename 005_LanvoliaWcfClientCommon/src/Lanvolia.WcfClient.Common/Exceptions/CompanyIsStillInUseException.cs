/*
 * Server error for a company that is still in use. It carries a CompanyUsage object alongside the
 * message and the server stack trace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    using Lanvolia.WcfClient.Common.Entities.Companies;

    [Serializable]
    public class CompanyIsStillInUseException : ServerException
    {
        #region Constructors and Destructors

        public CompanyIsStillInUseException(string message, string serverStackTrace, Exception innerException, CompanyUsage companyUsage)
            : base(message, serverStackTrace, innerException)
        {
            CompanyUsage = companyUsage;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Fixed once the constructor has run, because the setter is private.
        /// </summary>
        public CompanyUsage CompanyUsage { get; private set; }

        #endregion
    }
}
