using System.Collections.Generic;
using System.Linq;

namespace Lanvolia.WcfClient.Plugins.Eplan2.Dialogs
{
    /// <summary>
    /// A LANVOLIA manufacturer with the alternative names the user gave it (stored as JSON by the ManufacturersAlternativeNames window).
    /// The project's own class stands in ManufacturersAlternativeNames.cs, a WPF code-behind that is not built here:
    /// these are the members the rest of the add-in uses.
    /// </summary>
    public class Manufacturer
    {
        public int Id { get; set; }

        public string LanvoliaName { get; set; }

        /// <summary>The alternative names, separated with semicolons.</summary>
        public string Alternatives { get; set; } = string.Empty;

        public IEnumerable<string> GetAlternatives()
        {
            // Null counts as empty; parts are trimmed and empty ones dropped, so " A; ;B " gives
            // "A" and "B".
            return (Alternatives ?? string.Empty).Split(';').Select(x => x.Trim()).Where(x => x.Length > 0);
        }
    }
}
