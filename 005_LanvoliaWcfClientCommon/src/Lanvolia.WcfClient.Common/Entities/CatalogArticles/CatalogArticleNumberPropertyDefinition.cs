/*
 * Definition of an editable numeric property; GetClone maps into a new
 * CatalogArticleNumberPropertyDefinition and CloneTo fills an existing target, both through
 * AutoMapper's static Mapper.
 */
using AutoMapper;

namespace Lanvolia.WcfClient.Common.Entities.CatalogArticles
{
    public class CatalogArticleNumberPropertyDefinition : CatalogArticlePropertyDefinition
    {
        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }
        public override void CloneTo(CatalogArticlePropertyDefinition target)
        {
            Mapper.Map(this, target);
        }

        public override CatalogArticlePropertyDefinition GetClone()
        {
            return Mapper.Map<CatalogArticleNumberPropertyDefinition>(this);
        }
    }
}
