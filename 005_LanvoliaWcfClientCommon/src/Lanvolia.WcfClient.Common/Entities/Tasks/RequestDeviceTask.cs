namespace Lanvolia.WcfClient.Common.Entities.Tasks
{
    using AutoMapper;
    using Lanvolia.Common;
    using Lanvolia.WcfClient.Common.Interfaces;

    /// <summary>
    /// Represents a request task
    /// </summary>        
    public class RequestDeviceTask : Task, IHaveTaskDevice
    {
        /// <summary>
        /// Gets or sets the device id.
        /// </summary>
        public int DeviceId { get; set; }

        /// <summary>
        /// Gets or sets the requested node id.
        /// </summary>
        /// <value>
        /// The requested node id.
        /// </value>
        public int RequestedNodeId { get; set; }

        /// <summary>
        /// Path of the requested node, kept next to RequestedNodeId. Nothing here checks that the
        /// two agree.
        /// </summary>
        public MultilanguageString RequestedNodeNamePath { get; set; }

        /// <summary>
        /// Gets or sets the device
        /// </summary>
        public TaskDevice TaskDevice { get; set; }

        /// <summary>
        /// The target must be a RequestDeviceTask: any other Task subtype throws
        /// InvalidCastException. The mapping uses the RequestDeviceTask map from the static
        /// AutoMapper configuration.
        /// </summary>
        public override void CloneTo(Task target)
        {
            Mapper.Map(this, (RequestDeviceTask)target);
        }
    }

   
}
