using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    /// <summary>
    /// The favorite nodes parameter is an empty parameter, because we don't need any further parameters.
    /// This class only exists, so that we can return some bool corresponding to a button state or an ok/cancel button.
    /// </summary>
    public class FavoriteNodesParameter : IViewParameter
    {
        /// <summary>
        /// CallingForm is the only member. The class adds no state of its own.
        /// </summary>
        public object CallingForm { get; set; }
    }
}
