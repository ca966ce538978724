namespace Lanvolia.WcfClient.Common.Helpers
{
    using System;
    using System.Linq;
    using System.Windows.Forms;

    using Interfaces;

    /// <summary>
    /// Describes the screens of this PC (size, position, which is the primary one), for the client debug information sent at login.
    /// </summary>
    public class ReadDisplayLayout : IReadDisplayLayout
    {
        public string ForThisPc()
        {
            try
            {
                return string.Join("; ", Screen.AllScreens.Select(s =>
                    $"{s.Bounds.Width}x{s.Bounds.Height} at {s.Bounds.X},{s.Bounds.Y}" + (s.Primary ? " (primary)" : string.Empty)));
            }
            catch (Exception)
            {
                // no display to ask (e.g. Mono without an X server): nothing to describe
                return string.Empty;
            }
        }
    }
}
