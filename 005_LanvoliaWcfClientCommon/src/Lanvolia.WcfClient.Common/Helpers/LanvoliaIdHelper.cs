/*
 * Formats device version labels and Lanvolia IDs as display strings. A missing ID falls back to
 * "?" for the ID label and to null for the universal approval form.
 */
namespace Lanvolia.WcfClient.Common.Helpers
{
    public static class LanvoliaIdHelper
    {
        public static string BuildDeviceVersion(int deviceVersionMajor, int deviceVersionRevision)
        {
            // A zero revision is dropped, so (3, 0) gives "V3" and (3, 2) gives "V3.2".
            if(deviceVersionRevision != 0)
            {
                return "V" + deviceVersionMajor + "." + deviceVersionRevision;
            }
            return "V" + deviceVersionMajor;
        }

        public static string BuildLanvoliaId(int? id, string deviceVersion)
        {
            if(id == null)
            {
                return "?";
            }
            // For example, id 17 with "V3.2" gives "17 - V3.2".
            return id + " - " + deviceVersion;
        }
        
        public static string BuildLanvoliaIdForUniversalAppoval(int? id)
        {
            if(id == null)
            {
                return null;
            }
            return "<" + id + ">";
        }
    }
}
