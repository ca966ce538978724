/*
 * Builds per-language column IDs and holds late-bound delegates to the GetString and SetString
 * methods of MultilanguageString. The delegates are resolved once by reflection when the class is
 * first used.
 */
namespace Lanvolia.WcfClient.Common.Helpers
{
    using System.Reflection;
    using Lanvolia.Common;

    public static class MultilanguageStringHelper
    {
        public static string CreateColumnId(string propertyName, string languageCode)
        {
            // For example, "Name" and "de" give "Name (de)".
            return string.Format("{0} ({1})", propertyName, languageCode);
        }

        public static readonly LateBoundFunc MultilanguageStringGetter =
            DelegateFactory.CreateFunc(typeof(MultilanguageString).GetMethod("GetString", new[] { typeof(string) }));

        public static readonly LateBoundAction MultilanguageStringSetter =
            DelegateFactory.CreateAction(typeof(MultilanguageString).GetMethod("SetString", new[] { typeof(string), typeof(string) }));
    }
}
