/*
 * CAD system types with explicit values, Ruplan zero and Eplan one.
 */
namespace Lanvolia.WcfClient.Common.Enums
{
    public enum CadType
    {
        Ruplan = 0,
        Eplan = 1,
    }
}
