using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class XmlGridExportParameter : IViewParameter
    {
        public string Caption { get; set; }

        public bool CreateUniqueFileName { get; set; }

        public string DefaultFileName { get; set; }

        /// <summary>
        /// Typed object. The receiver must cast it to its concrete grid type.
        /// </summary>
        public object GridEx { get; set; }

        public object CallingForm { get; set; }

        /// <summary>
        /// If true, the default export format is shown. If false, the last used.
        /// </summary>
        public bool AllowDefaultExportFormat { get; set; }
    }
}
