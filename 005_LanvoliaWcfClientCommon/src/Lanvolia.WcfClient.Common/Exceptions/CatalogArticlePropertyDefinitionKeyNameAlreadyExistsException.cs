/*
 * Server error for a property definition key name that already exists. The base class reports the
 * server's stack trace as StackTrace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class CatalogArticlePropertyDefinitionKeyNameAlreadyExistsException : ServerException
    {
        #region Constructors and Destructors

        public CatalogArticlePropertyDefinitionKeyNameAlreadyExistsException(string message, string serverStackTrace, Exception innerException)
            : base(message, serverStackTrace, innerException)
        {
        }

        #endregion
    }
}
