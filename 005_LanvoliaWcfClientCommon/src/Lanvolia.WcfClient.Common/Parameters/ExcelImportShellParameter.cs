/*
 * Passes only the calling form; it carries no import settings itself.
 */
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class ExcelImportShellParameter: IViewParameter
    {
        public object CallingForm { get; set; }
    }
}
