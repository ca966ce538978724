/*
 * Manufacturer ranking levels; Undefined is zero, then Premium and Limited.
 */
namespace Lanvolia.WcfClient.Common.Enums
{
    public enum ManufacturerRanking
    { 
        Undefined = 0,
        Premium,
        Limited
    }
}
