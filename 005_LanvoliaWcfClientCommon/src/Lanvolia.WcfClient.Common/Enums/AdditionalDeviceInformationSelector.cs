/*
 * Bit values choosing which device data to fetch; combined members are sums, e.g. 159 =
 * 1+2+4+8+16+128 leaves out Nodes and NodeDeviceLinks, and 256 lies outside All.
 */
namespace Lanvolia.WcfClient.Common.Enums
{
    public enum AdditionalDeviceInformationSelector
    {
        Devices = 1,
        DeviceCaeData = 2,
        DeviceProperties = 4,
        DocumentLinks = 8,
        Documents = 16,
        NodeDeviceLinks = 32,
        Nodes = 64,
        SuccessorsAndCompareable = 128,
        AlwaysIncludeAllChildNodesAlsoIfNoLinkToNodeExists = 256,
        All = 255,
        WithoutNodeAndNodeDeviceLinks = 159,
        WithoutDocumentsAndDocumentLinks = 231,
        DeviceInformationOnly = 7,
        DeviceDataForDetailShell = 7 + 8 + 16,

    }
}
