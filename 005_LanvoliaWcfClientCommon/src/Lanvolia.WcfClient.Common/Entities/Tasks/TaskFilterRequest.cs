namespace Lanvolia.WcfClient.Common.Entities.Tasks
{
    using System.Collections.Generic;
    using Lanvolia.Common;

    /// <summary>
    /// Represents a root element for all TaskFilterRequest types
    /// </summary>
    public abstract class TaskFilterRequest
    {
        /// <summary>
        /// Protected, so only subclasses construct it. Both lists start empty, not null, so filters
        /// can be added directly.
        /// </summary>
        protected TaskFilterRequest()
        {
            this.TaskTypes = new List<Enums.TaskType>();
            this.TaskReadStates = new List<Enums.TaskReadState>();
        }

        /// <summary>
        /// Task read state
        /// </summary>
        /// <value>
        /// The task read state.
        /// </value>
        public List<Enums.TaskReadState> TaskReadStates { get; set; }

        /// <summary>
        /// Bit field to filter requested tasks types.
        /// </summary>
        /// <value>
        /// The task types.
        /// </value>
        public List<Enums.TaskType> TaskTypes { get; set; }
    }
}
