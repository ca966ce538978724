/*
 * Returns the composed devices found for a token, together with the token's name and multilanguage
 * description.
 */
using System.Collections.Generic;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Entities.Devices;

namespace Lanvolia.WcfClient.Common.Entities.Responses
{
    public class DevicesForTokenResponse
    {
        public List<ComposedDevice> ComposedDevices { get; set; }

        public MultilanguageString TokenDescription { get; set; }

        public string TokenName { get; set; }
        
    }
}
