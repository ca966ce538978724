/*
 * Abstract base for dynamic properties attached to a catalog article, linking an article id to a
 * definition id and carrying the definition's name. Subclasses decide how DisplayValue converts to
 * their stored value and whether it is read-only.
 */
using Lanvolia.Common;
using Lanvolia.Common.Interfaces;
using Lanvolia.WcfClient.Common.Interfaces;
using AutoMapper;

namespace Lanvolia.WcfClient.Common.Entities.CatalogArticles
{
    public abstract class CatalogArticleProperty : IBaseItem, IIdentity, ICloneable<CatalogArticleProperty>, ICloneTo<CatalogArticleProperty>, IGetClone<CatalogArticleProperty>
    {
        #region special access methods

        public string ImageKey { get; private set; }
        public string Text { get; private set; }

        #endregion special access methods

        public abstract object DisplayValue { get; set; }
        public abstract bool IsReadOnly { get; }
        public int CatalogArticleId { get; set; }
        public int PropertyDefinitionId { get; set; }
        public MultilanguageString PropertyName { get; set; }
        public int? Id { get; set; }


        public void CloneTo(CatalogArticleProperty target)
        {
            Mapper.Map(this, target);
        }

        public CatalogArticleProperty GetClone()
        {
            // Names the abstract base as destination type, so AutoMapper can only build the result
            // if its configuration states a concrete type to create.
            return Mapper.Map<CatalogArticleProperty>(this);
        }
    }
}
