namespace Lanvolia.WcfClient.Common.Entities.Tasks
{
    using AutoMapper;
    using Lanvolia.WcfClient.Common.Interfaces;

    /// <summary>
    /// Represents a deviceAdd or requestAdd task
    /// </summary>        
    public class DeviceTask : Task, IHaveTaskDevice
    {
        /// <summary>
        /// Gets or sets the device id.
        /// </summary>
        public int DeviceId { get; set; }

        
        /// <summary>
        /// Gets or sets the device
        /// </summary>
        public TaskDevice TaskDevice { get; set; }

        /// <summary>
        /// The target must be a DeviceTask: any other Task subtype throws InvalidCastException
        /// before mapping starts.
        /// </summary>
        public override void CloneTo(Task target)
        {
            Mapper.Map(this, (DeviceTask)target);
        }
    }

}
