namespace Lanvolia.WcfClient.Common.Entities.Tasks
{
    using System;
    using AutoMapper;

    /// <summary>
    /// Represents a (new) token task
    /// </summary>
    public class TokenTask : Task
    {
        #region Public Properties and Indexers

        /// <summary>
        /// Gets or sets the token id.
        /// </summary>
        public int TokenId { get; set; }

        /// <summary>
        /// Nullable here, unlike the non-nullable Token.TokenValue.
        /// </summary>
        public Guid? TokenValue { get; set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The target must be a TokenTask; any other Task subtype throws InvalidCastException.
        /// </summary>
        public override void CloneTo(Task target)
        {
            Mapper.Map(this, (TokenTask)target);
        }

        #endregion
    }
}
