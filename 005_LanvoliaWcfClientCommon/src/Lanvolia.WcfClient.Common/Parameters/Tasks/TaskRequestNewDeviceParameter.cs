using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters.Tasks
{
    /// <summary>
    /// Node and ComposedDevice stay null until assigned. IsNewDeviceFromCatalogArticle is a
    /// separate flag and is not checked against them.
    /// </summary>
    public class TaskRequestNewDeviceParameter: IViewParameter
    {        
        /// <summary>
        /// Getter/Setter for  SelectedItem
        /// </summary>
        public Node Node { get; set; }

        /// <summary>
        /// Description of IViewParameter.CallingForm
        /// </summary>
        public object CallingForm { get; set; }

        /// <summary>
        /// Composed device of a new device only to be filled on creation of a new device
        /// </summary>
        public ComposedDevice ComposedDevice { get; set; }

        /// <summary>
        /// True if is is from a catalog article.
        /// </summary>
        public bool IsNewDeviceFromCatalogArticle { get; set; }
    }
}
