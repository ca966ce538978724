/*
 * Format of a property definition: number, string or virtual, from zero.
 */
namespace Lanvolia.WcfClient.Common.Enums
{
    public enum CatalogArticlePropertyDefinitionFormatType
    {
        Number,
        String,
        Virtual
    }
}
