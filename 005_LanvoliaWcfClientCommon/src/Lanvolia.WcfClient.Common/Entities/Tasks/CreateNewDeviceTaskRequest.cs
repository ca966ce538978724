namespace Lanvolia.WcfClient.Common.Entities.Tasks
{
    using AutoMapper;
    using System.Collections.Generic;
    using Lanvolia.WcfClient.Common.Entities.Devices;
    using Lanvolia.WcfClient.Common.Entities.Documents;

    /// <summary>
    /// Request to add a new device to node NodeId. Device and DeviceDocumentLinks stay null until
    /// set.
    /// </summary>
    public class CreateNewDeviceTaskRequest
    {
        #region Public Properties

        public string Comment { get; set; }

        public Device Device { get; set; }

        public List<DeviceDocumentLink> DeviceDocumentLinks { get; set; }

        /// <summary>
        /// Gets or sets the node id. To which node device gets added.
        /// </summary>
        /// <value>The node id.</value>
        public int NodeId { get; set; }

        #endregion Public Properties
    }
}
