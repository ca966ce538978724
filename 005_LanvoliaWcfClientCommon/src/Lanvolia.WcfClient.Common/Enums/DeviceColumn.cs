/*
 * Device columns by name, numbered from zero in declaration order, so reordering changes their
 * numbers.
 */
namespace Lanvolia.WcfClient.Common.Enums
{
    public enum DeviceColumn
    {
        LanvoliaId,
        DeviceTypeName,
        ManufacturerName,
        DeviceClassName,
        ArticleNumber,
        ArticleType,
        Description,
        Remark,
        Note,
        Denomination,
        CaeBlock
    }
}
