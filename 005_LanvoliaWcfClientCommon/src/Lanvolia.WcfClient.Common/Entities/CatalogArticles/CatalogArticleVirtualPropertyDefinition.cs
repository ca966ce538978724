/*
 * Read-only definition for virtual properties, adding a FormatString to the base definition.
 * GetClone maps into a new CatalogArticleVirtualPropertyDefinition and CloneTo fills an existing
 * target, both through AutoMapper's static Mapper.
 */
using AutoMapper;

namespace Lanvolia.WcfClient.Common.Entities.CatalogArticles
{
    public class CatalogArticleVirtualPropertyDefinition : CatalogArticlePropertyDefinition
    {
        #region Definition For The Virtual Property

        /// <summary>
        /// Define the virtual propertys way of display
        /// </summary>
        public string FormatString { get; set; }

        #endregion

        #region Implementation of ICloneable<CatalogArticlePropertyDefinition>

        /// <summary>
        /// Matches CatalogArticleVirtualProperty, which is read-only as well.
        /// </summary>
        public override bool IsReadOnly
        {
            get
            {
                return true;
            }
        }
        public override void CloneTo(CatalogArticlePropertyDefinition target)
        {
            Mapper.Map(this, target);
        }

        public override CatalogArticlePropertyDefinition GetClone()
        {
            return Mapper.Map<CatalogArticleVirtualPropertyDefinition>(this);
        }

        #endregion
    }
}
