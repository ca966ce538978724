/*
 * Holds a comment and device and node id lists, the same shape as the Mfl request; both lists
 * start null.
 */
namespace Lanvolia.WcfClient.Common.Entities.Tasks
{
    using System.Collections.Generic;

    public class CreateProjectTaskRequest
    {
        #region Public Properties

        public string Comment { get; set; }

        public List<int> DeviceIds { get; set; }

        public List<int> NodeIds { get; set; }

        #endregion Public Properties
    }
}
