/*
 * Text dynamic property storing a MultilanguageString, with DisplayValue reading and writing only
 * its "de" entry.
 */
using Lanvolia.Common;

namespace Lanvolia.WcfClient.Common.Entities.CatalogArticles
{
    public class CatalogArticleStringProperty : CatalogArticleProperty
    {
        #region Implementation of CatalogArticleProperty

        public MultilanguageString PropertyValue { get; set; }

        public override object DisplayValue
        {
            get
            {
                if (PropertyValue != null)
                {
                    return PropertyValue["de"];
                }

                // No value stored yet shows as null rather than an empty text.
                return null;
            }

            set
            {
                if (PropertyValue == null)
                {
                    // The first assignment builds the MultilanguageString from the string; later
                    // ones overwrite only the "de" entry and leave other languages as they are.
                    PropertyValue = new MultilanguageString((string)value);
                }
                else
                {
                    PropertyValue["de"] = (string)value;
                }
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
