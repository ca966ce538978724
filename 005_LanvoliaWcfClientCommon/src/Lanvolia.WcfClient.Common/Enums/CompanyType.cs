/*
 * Kinds of company; Operator is zero, the default value.
 */
namespace Lanvolia.WcfClient.Common.Enums
{
    public enum CompanyType
    {
        Operator = 0,
        Supplier,
        Manufacturer
    }
}
