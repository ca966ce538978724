namespace Lanvolia.WcfClient.Common.Entities.Tasks
{
    using System.Collections.Generic;
    using AutoMapper;
    using Lanvolia.Common;
    using Interfaces;

    /// <summary>
    /// Represents a request to create an inquiry task
    /// </summary>        
    public class CreateInquiryTaskRequest : IGetClone<CreateInquiryTaskRequest>
    {
        /// <summary>
        /// Gets or sets the task id about which will be inquired.
        /// </summary>
        public int InquiredTaskId { get; set; }

        /// <summary>
        /// Gets or sets the recipient ids.
        /// </summary>
        public IList<int> RecipientIds { get; set; }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Clones to.
        /// </summary>
        public void CloneTo(CreateInquiryTaskRequest target)
        {
            // Copies members onto an existing target through the static AutoMapper configuration,
            // which must contain a CreateInquiryTaskRequest map.
            Mapper.Map(this, target);
        }

        /// <summary>
        /// Gets the clone.
        /// </summary>
        /// <returns>
        /// A clone of the object.
        /// </returns>
        public CreateInquiryTaskRequest GetClone()
        {
            // New instance from the same map. RecipientIds is null unless set, because no
            // constructor creates it.
            return Mapper.Map<CreateInquiryTaskRequest>(this);
        }
    }

}
