namespace Lanvolia.WcfClient.Common.Entities.Tasks
{
    using AutoMapper;
    using Lanvolia.Common;
    using Lanvolia.WcfClient.Common.Interfaces;

    /// <summary>
    /// Represents a (new) device task
    /// </summary>        
    public class AddDeviceToMflTask : Task, IHaveTaskDevice, IHaveDeviceStatusForTasks
    {
        /// <summary>
        /// Gets or sets the device id.
        /// </summary>
        public int DeviceId { get; set; }

        /// <summary>
        /// Gets or sets the node id.
        /// </summary>
        public int NodeId { get; set; }

        public MultilanguageString NodeNamePath { get; set; }

        /// <summary>
        /// Gets or sets the requested node id.
        /// </summary>
        /// <value>
        /// The requested node id.
        /// </value>
        public int RequestedNodeId { get; set; }

        public MultilanguageString RequestedNodeNamePath { get; set; }

        /// <summary>
        /// Gets or sets the device
        /// </summary>
        public TaskDevice TaskDevice { get; set; }

        /// <summary>
        /// The target must be an AddDeviceToMflTask: any other Task subtype throws
        /// InvalidCastException before any member is copied. The mapping uses the
        /// AddDeviceToMflTask map registered in the static AutoMapper configuration.
        /// </summary>
        public override void CloneTo(Task target)
        {
            Mapper.Map(this, (AddDeviceToMflTask)target);
        }
    }

}
