/*
 * Numeric dynamic property holding a nullable decimal. Writing DisplayValue parses the text with
 * the current thread's culture name, so the same text can give different numbers under different
 * cultures.
 */
using System.Threading;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Common.Entities.CatalogArticles
{
    public class CatalogArticleNumberProperty : CatalogArticleProperty
    {
        #region Implementation of CatalogArticleProperty

        public decimal? PropertyValue { get; set; }

        public override object DisplayValue
        {
            get
            {
                return PropertyValue;
            }

            set
            {
                // The assigned value must be a string or null; any other type throws
                // InvalidCastException on the cast.
                PropertyValue = ((string)value).TryParseDecimal(Thread.CurrentThread.CurrentCulture.Name);
            }
        }

        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        #endregion
    }
}
