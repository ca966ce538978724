/*
 * Bit-style levels: Direct 1, FromUpper 2, FromLower 4; combinations sum, e.g. 3.
 */
namespace Lanvolia.WcfClient.Common.Enums
{
    public enum LevelIndicator
    {
        Undefined = 0,
        Direct = 1,
        FromUpper = 2,
        FromLower = 4,
        FromUpperAndDirect = 3,
        FromLowerAndDirect = 5
    }
}
