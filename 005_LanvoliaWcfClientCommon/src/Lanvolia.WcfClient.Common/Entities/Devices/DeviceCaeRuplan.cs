/*
 * Holds an optional id and five strings. ComposedDevice creates a default instance when its own
 * DeviceCaeRuplan is null, so such a fresh instance has a null Id and null strings.
 */
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Helpers;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using AutoMapper;

namespace Lanvolia.WcfClient.Common.Entities.Devices
{
    public class DeviceCaeRuplan
    {
        public int? Id { get; set; }

        public string Td1 { get; set; }

        public string Td2 { get; set; }

        public string Tg1 { get; set; }

        public string Tg2 { get; set; }

        public string Tg3 { get; set; }
    }
}
