/*
 * Excel file versions, numbered from zero in declaration order.
 */
namespace Lanvolia.WcfClient.Common.Enums
{
    public enum ExcelVersion
    {
        Excel97To2003, // .xls
        Excel2007, // .xlsx
        Excel2010,
    }
}
