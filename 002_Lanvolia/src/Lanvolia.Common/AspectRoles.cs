/*
 * Defines six string constants, each equal to its own member name, covering six of the eight
 * concern names that carry priorities in AspectPriorities.
 */
namespace Lanvolia.Common
{
    public static class AspectRoles
    {
        public const string Caching = "Caching";
        public const string ExceptionHandling = "ExceptionHandling";
        public const string PerformanceInstrumentation = "PerformanceInstrumentation";
        public const string SecurityAuthentication = "SecurityAuthentication";
        public const string Tracing = "Tracing";
        public const string TransactionHandling = "TransactionHandling";
    }
}
