/*
 * String keys for local settings. GeneratePartsList reads PrefixInDtPartsIncluded with a default
 * of true, and LanvoliaProjectAssign reads DeviceSelectionFilterAuto with a default of false.
 */
namespace Lanvolia.WcfClient.Plugins.Eplan2
{
    // ReSharper disable once UnusedMember.Global
    // ReSharper disable once InconsistentNaming
    internal static class SettingsKeys
    {
        public const string ManufacturersAlternativeNames1 = "ManufacturersAlternativeNames#ColWidth1";

        public const string ManufacturersAlternativeNames2 = "ManufacturersAlternativeNames#ColWidth2";

        public const string UnusedArticlesVisible = "UnusedArticlesVisible";

        public const string AssemblyColumnVisible = "AssemblyColumnVisible";

        public const string PrefixInDtPartsIncluded = "PrefixInDtPartsIncluded";

        public const string DeviceSelectionFilterOnProjectOpening = "DeviceSelectionFilterOnProjectOpening";

        public const string IdentNumberPropertiesCount = "IdentNumberPropertiesCount";

        /// <summary>
        /// A format string: filling the {0} placeholder with 2 gives "IdentNumberProperty2".
        /// </summary>
        public const string IdentNumberProperty = "IdentNumberProperty{0}";

        public const string DeviceSelectionFilterAuto = "DeviceSelectionFilterAuto";
    }
}
