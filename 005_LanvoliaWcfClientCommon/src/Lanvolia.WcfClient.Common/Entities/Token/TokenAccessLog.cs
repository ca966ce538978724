namespace Lanvolia.WcfClient.Common.Entities.Token
{
    using System;
    using Lanvolia.Common;
    using Lanvolia.WcfClient.Common.Interfaces;

    /// <summary>
    /// Represents a single log entry for a token and its access by an user
    /// </summary>
    public class TokenAccessLog : IBaseItem
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the accessed at.
        /// </summary>
        /// <value>
        /// The accessed at.
        /// </value>
        public DateTime AccessedAt { get; set; }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public int? Id { get; set; }

        /// <summary>
        /// Gets the key of the image.
        /// </summary>
        /// <value>
        /// The key of the image.
        /// </value>
        public string ImageKey
        {
            // Constant key shared by every log entry. Text is derived from it, so changing it
            // changes every Text value.
            get
            {
                return "TokenAccessLog";
            }
        }

        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string Text
        {
            // Id 15 gives "TokenAccessLog15". A null Id adds nothing, giving just
            // "TokenAccessLog".
            get
            {
                return this.ImageKey + this.Id;
            }
        }

        /// <summary>
        /// Gets or sets the token id.
        /// </summary>
        /// <value>
        /// The token id.
        /// </value>
        public int TokenId { get; set; }

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        /// <value>
        /// The user id.
        /// </value>
        public int UserId { get; set; }

        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>
        /// The name of the user.
        /// </value>
        public string UserName { get; set; }

        #endregion
    }
}
