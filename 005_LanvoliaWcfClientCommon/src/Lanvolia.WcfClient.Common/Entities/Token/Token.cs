namespace Lanvolia.WcfClient.Common.Entities.Token
{
    using System;
    using AutoMapper;
    using Lanvolia.Common;
    using Interfaces;

    /// <summary>
    ///     Token for node data access
    /// </summary>
    public class Token : IBaseItem, IGetClone<Token>
    {
        #region Constructors and Destructors

        /// <summary>
        /// Both multilanguage members start as empty instances, so a fresh token needs no null
        /// check on them. A setter or mapper can still assign null later.
        /// </summary>
        public Token()
        {
            TokenDescription = new MultilanguageString();
            NodeName = new MultilanguageString();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the date created.
        /// </summary>
        /// <value>
        /// The date created.
        /// </value>
        public DateTime DateCreated { get; set; }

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
            // Fixed per type and never stored. Text is built from it, so changing this changes
            // every token's Text.
            get
            {
                return "Token";
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is expired.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is expired; otherwise, <c>false</c>.
        /// </value>
        public bool IsExpired { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is inactive.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is inactive; otherwise, <c>false</c>.
        /// </value>
        public bool IsInactive { get; set; }

        /// <summary>
        /// Gets or sets the node id.
        /// </summary>
        /// <value>
        /// The node id.
        /// </value>
        public int NodeId { get; set; }

        /// <summary>
        /// Gets or sets the name of the node.
        /// </summary>
        /// <value>
        /// The name of the node.
        /// </value>
        public MultilanguageString NodeName { get; set; }

        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string Text
        {
            // Id 3 gives "Token3". A null Id adds nothing, giving just "Token".
            get
            {
                return this.ImageKey + this.Id;
            }
        }

        /// <summary>
        /// Gets or sets the token description.
        /// </summary>
        /// <value>
        /// The token description.
        /// </value>
        public MultilanguageString TokenDescription { get; set; }

        /// <summary>
        /// Gets or sets the token expires at.
        /// </summary>
        /// <value>
        /// The token expires at.
        /// </value>
        public DateTime TokenExpiresAt { get; set; }

        /// <summary>
        /// Gets or sets the name of the token.
        /// </summary>
        /// <value>
        /// The name of the token.
        /// </value>
        public string TokenName { get; set; }

        /// <summary>
        /// Gets or sets the token value.
        /// </summary>
        /// <value>
        /// The token value.
        /// </value>
        public Guid TokenValue { get; set; }

        /// <summary>
        /// Gets or sets the name of the user created.
        /// </summary>
        /// <value>
        /// The name of the user created.
        /// </value>
        public string UserNameCreated { get; set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Clones to the specified target.
        /// </summary>
        /// <param name="target">The target.</param>
        public void CloneTo(Token target)
        {
            // Overwrites target's mapped members through the static AutoMapper configuration,
            // which must contain a Token map before the first call.
            Mapper.Map(this, target);
        }

        /// <summary>
        /// Gets the clone.
        /// </summary>
        /// <returns>A clone of the object.</returns>
        public Token GetClone()
        {
            // New Token from the same map. This instance is left unchanged.
            return Mapper.Map<Token>(this);
        }

        #endregion
    }
}
