using System.Text;

namespace Lanvolia.WcfClient.Plugins.Eplan2.Data
{
    /// <summary>What creating parts in the parts database did: the counts and a line per part.</summary>
    public class ArticlesCreationLog
    {
        public bool Started { get; set; }

        public bool Cancelled { get; set; }

        public int Created { get; set; }

        public int AlreadyExisting { get; set; }

        public int Updated { get; set; }

        public int MissingManufacturers { get; set; }

        /// <summary>
        /// Exposed read-only so callers append to this one builder instead of replacing it.
        /// </summary>
        public StringBuilder Text { get; } = new StringBuilder();
    }
}
