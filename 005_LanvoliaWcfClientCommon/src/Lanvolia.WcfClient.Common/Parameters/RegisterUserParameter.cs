using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class RegisterUserParameter : IViewParameter
    {
        /// <summary>
        /// IsReadOnly starts false unless the caller sets it.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Will be set. Later, the target view will be asked, if its ready for presentation, this will then be passed to it!
        /// </summary>
        public object CallingForm { get; set; }
    }
}
