namespace Lanvolia.WcfClient.Common.Entities.Tasks
{
    using System.Collections.Generic;
    using AutoMapper;
    using Lanvolia.Common;
    using Interfaces;

    /// <summary>
    /// Represents a device task
    /// </summary>        
    public class CreateDeviceTaskRequest : IGetClone<CreateDeviceTaskRequest>
    {
        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets the device ids.
        /// </summary>
        public List<int> DeviceIds { get; set; }       

        /// <summary>
        /// Gets or sets a value indicating whether the recipient should get only one task per user.
        /// </summary>
        public bool IsOneTaskPerUserCreated { get; set; }

        /// <summary>
        /// Gets or sets the recipients
        /// </summary>
        public List<int> RecipientIds { get; set; }

        /// <summary>
        ///  Clones to.
        /// </summary>
        /// <param name="target">The target.</param>
        public void CloneTo(CreateDeviceTaskRequest target)
        {
            // Copies members onto an existing target through the static AutoMapper configuration,
            // which must contain a CreateDeviceTaskRequest map.
            Mapper.Map(this, target);
        }

        /// <summary>
        /// Gets the clone.
        /// </summary>
        /// <returns>
        /// A clone of the object.
        /// </returns>
        public CreateDeviceTaskRequest GetClone()
        {
            // New instance from the same map. DeviceIds and RecipientIds are null unless set,
            // because no constructor creates them.
            return Mapper.Map<CreateDeviceTaskRequest>(this);
        }
    }
}
