using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Lanvolia.WcfClient.Common.Entities.CatalogArticles
{
    /// <summary>
    /// Setup for the dynamic properties.
    /// Also keep the definitions: For each device class id there could be multiple definitions which all will be shown in the grid/column chooser
    /// </summary>
    public class CatalogArticlePropertyDefinitionSetup
    {
        private const string CatalogArticlePropertyColumnPrefix = "CatalogArticleProperty_";

        #region connection data
        /// <summary>
        /// Keyed by device class id, so the same definition object can sit under several keys. Null
        /// until InitCatalogArticlePropertyDefinitions runs.
        /// </summary>
        public static Dictionary<int, List<CatalogArticlePropertyDefinition>> All { get; private set; }
        #endregion

        public static string CreateCatalogArticlePropertyColumnKey(int? id)
        {
            // A null id becomes 0, which gives "CatalogArticleProperty_0".
            return CreateCatalogArticlePropertyColumnKey(id.GetValueOrDefault().ToString(CultureInfo.InvariantCulture));
        }

        public static string CreateCatalogArticlePropertyColumnKey(string id)
        {
            return CatalogArticlePropertyColumnPrefix + id;
        }

        /// <summary>
        /// Turns a column key back into its id, e.g. "CatalogArticleProperty_12 de-DE" gives 12.
        /// The name must start with the prefix.
        /// </summary>
        public static int GetCatalogArticlePropertyColumnId(string columnName)
        {
            var idKeyAndMaybeLang = columnName.Substring(CatalogArticlePropertyColumnPrefix.Length);
            var lang = GetCatalogArticlePropertyColumnLanguageSuffix(columnName);
            string idKey;
            if (lang == null)
            {
                idKey = idKeyAndMaybeLang.Substring(0, idKeyAndMaybeLang.Length);
            }
            else
            {
                // Removes the suffix together with its blank: "12 de-DE" has length 8, and 8 - 5 -
                // 1 = 2 leaves "12".
                idKey = idKeyAndMaybeLang.Substring(0, idKeyAndMaybeLang.Length - lang.Length - 1);
                // 'de-DE'.Length + 1 for the blank (since I take the IndexOf and not the LastIndexOf)
            }

            return Convert.ToInt32(idKey);
        }

        public static string GetCatalogArticlePropertyColumnLanguageSuffix(string columnName)
        {
            // Everything after the first blank counts as the language suffix; with no blank there
            // is no language.
            var blankPosition = columnName.IndexOf(' ');
            if (blankPosition == -1)
            {
                return null;
            }

            return columnName.Substring(blankPosition + 1);
        }

        /// <summary>
        /// Replaces All completely instead of merging. A definition with several device class ids
        /// is stored under each of them.
        /// </summary>
        public static void InitCatalogArticlePropertyDefinitions(IEnumerable<CatalogArticlePropertyDefinition> catalogArticlePropertyDefinitions)
        {
            // create a dictionary where for every deviceClass there are multiple definitions.
            // these will be shown in the columnChooser of the OemGrid
            All = catalogArticlePropertyDefinitions.SelectMany(x => x.DeviceClassIds.Select(d => new
                {
                    Definition = x,
                    DeviceClassId = d,
                })).GroupBy(x => x.DeviceClassId).ToDictionary(x => x.Key, x => x.Select(d => d.Definition).ToList());
        }
        public static bool IsCatalogArticlePropertyColumn(string columnName)
        {
            return columnName.StartsWith(CatalogArticlePropertyColumnPrefix);
        }
    }
}
