/*
 * Read-only dynamic property whose DisplayValue returns the stored MultilanguageString object
 * itself rather than one language's text.
 */
using Lanvolia.Common;

namespace Lanvolia.WcfClient.Common.Entities.CatalogArticles
{
    public class CatalogArticleVirtualProperty : CatalogArticleProperty
    {
        #region Implementation of CatalogArticleProperty

        public MultilanguageString PropertyValue { get; set; }

        public override object DisplayValue
        {
            get
            {
                return PropertyValue;
            }

            set
            {
                // Compiles through an implicit conversion from string to MultilanguageString,
                // replacing any value stored before.
                PropertyValue = (string)value;
            }
        }

        public override bool IsReadOnly
        {
            get
            {
                return true;
            }
        }

        #endregion
    }
}
