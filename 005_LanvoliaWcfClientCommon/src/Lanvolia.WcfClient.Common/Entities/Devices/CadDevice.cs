/*
 * Pairs a list of composed devices with a neutral flag, a neutralisation value and three strings.
 * The constructor starts Devices as an empty list, so callers can add to it at once.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Entities.Devices
{
    public class CadDevice
    {
        public CadDevice()
        {
            Devices = new List<ComposedDevice>();
        }

        public IList<ComposedDevice> Devices { get; set; }

        public bool IsNeutral { get; set; }

        public CadDeviceNeutralisation Neutralisation { get; set; }

        public string Td1 { get; set; }

        public string Td2 { get; set; }

        public string Tg1 { get; set; }
    }
}
