/*
 * Three independent flags telling whether copy, cut and paste are currently allowed.
 */
namespace Lanvolia.WcfClient.Common.Entities.Clipboard
{
    public class ClipboardState
    {
        #region Public Properties

        public bool IsCopyAllowed { get; set; }

        public bool IsCutAllowed { get; set; }

        public bool IsPasteAllowed { get; set; }

        #endregion
    }
}
