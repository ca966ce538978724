/*
 * Abstract base for dynamic property definitions, each tied to a manufacturer and one or more
 * device class ids. Subclasses supply read-only status and AutoMapper-based cloning.
 * CatalogArticlePropertyDefinitionSetup indexes definitions under every entry of DeviceClassIds,
 * and CatalogArticle creates one property per definition Id.
 */
using System;
using System.Collections.Generic;
using Lanvolia.Common;
using Lanvolia.Common.Interfaces;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Entities.CatalogArticles
{
    /// <summary>
    /// Holds all necessary definitions necessary to create a valid dynamic property
    /// </summary>
    public abstract class CatalogArticlePropertyDefinition : IBaseItem, IIdentity, ICloneable<CatalogArticlePropertyDefinition>, ICloneTo<CatalogArticlePropertyDefinition>, IGetClone<CatalogArticlePropertyDefinition>
    {
        #region Implementation of ICloneable<CatalogArticlePropertyDefinition>

        public abstract bool IsReadOnly { get; }
        public abstract void CloneTo(CatalogArticlePropertyDefinition target);
        public abstract CatalogArticlePropertyDefinition GetClone();

        #endregion

        #region special access methods

        public string ImageKey { get; private set; }
        public string Text { get; private set; }

        #endregion special access methods

        /// <summary>
        /// Definitions with a null Id are skipped by CatalogArticle.EnsureDynamicProperties and
        /// never get a property.
        /// </summary>
        public int? Id { get; set; }
        public int ManufacturerId { get; set; }
        /// <summary>
        /// InitCatalogArticlePropertyDefinitions enumerates this list, so null throws there; an
        /// empty list leaves the definition out of All.
        /// </summary>
        public List<int> DeviceClassIds { get; set; }
        public string KeyName { get; set; }
        public MultilanguageString PropertyName { get; set; }
        public CatalogArticlePropertyDefinitionFormatType FormatType { get; set; }
        public DateTime DateCreated { get; set; }
        public string UserNameCreated { get; set; }
        public DateTime DateUpdated { get; set; }
        public string UserNameUpdated { get; set; }
    }
}
