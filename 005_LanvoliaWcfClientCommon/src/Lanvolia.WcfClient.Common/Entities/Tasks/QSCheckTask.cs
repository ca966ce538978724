namespace Lanvolia.WcfClient.Common.Entities.Tasks
{
    using AutoMapper;
    using Lanvolia.WcfClient.Common.Interfaces;

    /// <summary>
    /// Represents a QS check task
    /// </summary>        
    public class QSCheckTask : Task, IHaveTaskDevice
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
        /// The target must be a QSCheckTask: any other Task subtype throws InvalidCastException
        /// before mapping starts.
        /// </summary>
        public override void CloneTo(Task target)
        {
            Mapper.Map(this, (QSCheckTask)target);
        }
    }
}
