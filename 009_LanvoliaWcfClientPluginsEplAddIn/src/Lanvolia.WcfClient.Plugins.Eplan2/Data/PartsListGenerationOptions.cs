using System.Collections.Generic;
using Lanvolia.WcfClient.Plugins.Eplan2.Dialogs;

namespace Lanvolia.WcfClient.Plugins.Eplan2.Data
{
    /// <summary>How the parts list items are made from the project's articles.</summary>
    public class PartsListGenerationOptions
    {
        /// <summary>Whether the device tags are written with their prefixes (the names) rather than the ids.</summary>
        public bool IncludePrefixInDtParts { get; set; }

        /// <summary>LANVOLIA manufacturer name per alternative name (lower case), as used in EPLAN.</summary>
        public Dictionary<string, string> AlternativeManufacturerNames { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Rebuilds the map from scratch, and null leaves it empty. Keys are lower-cased to match
        /// the lookup in GetManufacturerName. If two manufacturers share an alternative name, the
        /// later one wins because the indexer overwrites.
        /// </summary>
        public void SetAlternativeManufacturerNames(IEnumerable<Manufacturer> manufacturers)
        {
            AlternativeManufacturerNames.Clear();
            if (manufacturers == null)
            {
                return;
            }

            foreach (var manufacturer in manufacturers)
            {
                foreach (var alternative in manufacturer.GetAlternatives())
                {
                    AlternativeManufacturerNames[alternative.ToLowerInvariant()] = manufacturer.LanvoliaName;
                }
            }
        }
    }
}
