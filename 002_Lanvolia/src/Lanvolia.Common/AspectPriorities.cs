/*
 * Defines eight integer priority constants, one per concern name, with distinct values spaced five
 * apart from 5 to 40.
 */
namespace Lanvolia.Common
{
    public static class AspectPriorities
    {
        public const int Caching = 25;
        public const int DisplayWaitCursorAttribute = 5;
        public const int ExceptionHandling = 30;
        public const int InvokeServiceOperation = 10;
        public const int PerformanceInstrumentation = 20;
        public const int SecurityAuthentication = 35;
        public const int Tracing = 15;
        public const int TransactionHandling = 40;
    }
}
