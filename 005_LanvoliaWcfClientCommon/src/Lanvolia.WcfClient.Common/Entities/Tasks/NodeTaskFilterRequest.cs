namespace Lanvolia.WcfClient.Common.Entities.Tasks
{
    using System.Collections.Generic;
    using Lanvolia.Common;

    /// <summary>
    /// Task filter request for node tasks.
    /// </summary>
    public class NodeTaskFilterRequest : TaskFilterRequest
    {
        /// <summary>
        /// The base constructor runs first. These lines replace its TaskTypes and TaskReadStates
        /// lists with new empty ones and add an empty TaskStatus list.
        /// </summary>
        public NodeTaskFilterRequest()
        {
            this.TaskTypes = new List<Enums.TaskType>();
            this.TaskStatus = new List<Enums.TaskStatus>();
            this.TaskReadStates = new List<Enums.TaskReadState>();
        }

        /// <summary>
        /// Gets or sets the task status.
        /// </summary>
        public IList<Enums.TaskStatus> TaskStatus { get; set; }

        /// <summary>
        /// Gets or sets the node id.
        /// </summary>
        /// <value>
        /// The node id.
        /// </value>
        public int NodeId { get; set; }
    }
}
