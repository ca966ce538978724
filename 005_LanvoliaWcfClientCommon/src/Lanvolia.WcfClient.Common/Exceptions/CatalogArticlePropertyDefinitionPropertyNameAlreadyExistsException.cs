/*
 * Server error for a property definition property name that already exists. The base class reports
 * the server's stack trace as StackTrace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class CatalogArticlePropertyDefinitionPropertyNameAlreadyExistsException : ServerException
    {
        #region Constructors and Destructors

        public CatalogArticlePropertyDefinitionPropertyNameAlreadyExistsException(string message, string serverStackTrace, Exception innerException)
            : base(message, serverStackTrace, innerException)
        {
        }

        #endregion
    }
}
