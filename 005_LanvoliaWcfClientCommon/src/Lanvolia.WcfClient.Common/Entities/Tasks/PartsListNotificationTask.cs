namespace Lanvolia.WcfClient.Common.Entities.Tasks
{
    using AutoMapper;

    /// <summary>
    /// Tasks which notifies the user about new <see cref="PartsList" /> at his companies structure nodes
    /// </summary>
    /// <seealso cref="Lanvolia.WcfClient.Common.Entities.Tasks.Task" />
    public class PartsListNotificationTask : Task
    {
        /// <summary>
        /// Gets or sets the id of the new parts list
        /// </summary>
        /// <value>
        /// The parts list id.
        /// </value>
        public int PartsListId { get; set; }

        /// <summary>
        /// Clones this instance to another instance of same type.
        /// </summary>
        /// <param name="target">The target.</param>
        public override void CloneTo(Task target)
        {
            // The cast throws InvalidCastException if target is another Task subtype. The mapping
            // uses the PartsListNotificationTask map from the static AutoMapper configuration.
            Mapper.Map(this, (PartsListNotificationTask)target);
        }
    }
}
