/*
 * Size limits per upload kind, as ints: 5242880 equals 5 × 1024 × 1024; node documents allow ten
 * times that, parts list manuals twenty times.
 */
namespace Lanvolia.Common.Helper
{
    public static class MaximumAllowedUploadFileSizeFor
    {
        public const int EdpDocument = 5242880;
        public const int DeviceDocument = 5242880;
        public const int ManufacturerDocument = 5242880;
        public const int UniversalApprovalDocument = 5242880;
        public const int NodeDocument = 52428800;
        public const int PartsListManualDocument = 104857600;
    }
}
