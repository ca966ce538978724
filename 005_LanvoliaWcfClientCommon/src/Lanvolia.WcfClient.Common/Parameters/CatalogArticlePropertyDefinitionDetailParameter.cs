/*
 * Carries what a view needs to open one catalog article property definition: the definition
 * itself, edit flags, a manufacturer id and a format type.
 */
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class CatalogArticlePropertyDefinitionDetailParameter: IViewParameter
    {
        public bool AllowSwitchEditMode { get; set; }

        public CatalogArticlePropertyDefinition CatalogArticlePropertyDefinition { get; set; }

        public bool EditMode { get; set; }

        public object CallingForm { get; set; }

        /// <summary>
        /// A plain int, so it reads 0 until a caller sets it.
        /// </summary>
        public int ManufacturerId { get; set; }

        public CatalogArticlePropertyDefinitionFormatType FieldType { get; set; }
    }
}
