/*
 * Server error for a query that returns too many parts list items. It carries the maximum the
 * server allows, fixed at construction.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    [Serializable]
    public class QueryReturnsTooManyPartsListItemsException : ServerException
    {
        #region Constructors and Destructors

        public QueryReturnsTooManyPartsListItemsException(string message, string serverStackTrace, Exception innerException, int maximalAmountOfPartsListItems)
            : base(message, serverStackTrace, innerException)
        {
            MaximalAmountOfPartsListItems = maximalAmountOfPartsListItems;
        }

        #endregion

        #region Public Properties

        public int MaximalAmountOfPartsListItems { get; private set; }

        #endregion
    }
}
