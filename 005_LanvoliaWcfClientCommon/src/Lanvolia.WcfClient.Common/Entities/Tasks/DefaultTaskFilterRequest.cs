/*
 * Extends the base task filter with separate status lists for the sender side and the recipient
 * side.
 */
namespace Lanvolia.WcfClient.Common.Entities.Tasks
{
    using System.Collections.Generic;
    using Lanvolia.Common;

    public class DefaultTaskFilterRequest : TaskFilterRequest
    {
        /// <summary>
        /// Both lists start empty rather than null, so callers can add statuses at once; the base
        /// constructor has already created the type and read-state lists.
        /// </summary>
        public DefaultTaskFilterRequest()
        {
            this.SenderTaskStatus = new List<Enums.TaskStatus>();
            this.RecipientTaskStatus = new List<Enums.TaskStatus>();
        }

        public List<Enums.TaskStatus> RecipientTaskStatus { get; set; }

        public List<Enums.TaskStatus> SenderTaskStatus { get; set; }
    }
}
