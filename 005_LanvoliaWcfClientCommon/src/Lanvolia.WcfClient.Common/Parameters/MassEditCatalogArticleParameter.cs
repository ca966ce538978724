/*
 * Passes the catalog articles to edit together, an edit-mode flag and a save callback to a view.
 */
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Interfaces;
using System;
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class MassEditCatalogArticleParameter : IViewParameter
    {
        public List<CatalogArticle> CatalogArticles { get; set; }

        public bool EditMode { get; set; }

        /// <summary>
        /// Takes a list of objects and returns a nullable bool.
        /// </summary>
        public Func<List<object>, bool?> SaveCallback { get; set; }

        public object CallingForm { get; set; }
    }
}
