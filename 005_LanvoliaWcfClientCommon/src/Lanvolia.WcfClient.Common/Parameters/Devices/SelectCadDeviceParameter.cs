/*
 * Carries a CadDevice with an optional node ID, CAD type, plant and identification strings, and a
 * read-only flag. SelectionFinished is a flag with no logic of its own.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Devices
{
    using Interfaces;
    using Lanvolia.WcfClient.Common.Entities.Devices;
    using Lanvolia.WcfClient.Common.Enums;

    public class SelectCadDeviceParameter : IViewParameter
    {
        public CadDevice CadDevice { get; set; }

        public int? NodeId { get; set; }

        public CadType CadType { get; set; }

        public string Plant { get; set; }

        public string Identification { get; set; }

        public bool IsReadOnly { get; set; }

        public bool SelectionFinished { get; set; }

        public object CallingForm { get; set; }
    }
}
