namespace Lanvolia.WcfClient.Common.Entities.Tasks
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents a new token task
    /// </summary>        
    public class CreateTokenTaskRequest
    {
        #region Constructors and Destructors

        /// <summary>
        /// RecipientIds starts as an empty List, so recipients can be added without a null check
        /// first.
        /// </summary>
        public CreateTokenTaskRequest()
        {
            this.RecipientIds = new List<int>();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        public string Comment { get; set; }

        public int TokenId { get; set; }

        public IList<int> RecipientIds { get; set; }

        #endregion

    }
}
