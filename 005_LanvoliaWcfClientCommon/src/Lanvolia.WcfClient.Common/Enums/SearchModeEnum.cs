/*
 * Device search modes numbered 0 to 3, so an unset field holds the first mode.
 */
namespace Lanvolia.WcfClient.Common.Enums
{
    public enum SearchMode
    {
        SearchByLanvoliaId = 0,
        SearchByManufacturer = 1,
        SearchByText = 2,
        SearchAllDevices = 3,
    }
}
