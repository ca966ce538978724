/*
 * Formats a user's display text as "last, first", for example "L" and "F" give "L, F". If either
 * name is null or empty it returns userName unchanged, even when userName is null.
 */
namespace Lanvolia.WcfClient.Common.Helpers
{
    public static class UserDisplayTextFormatter
    {
        public static string FormatUserName(string userName, string lastName, string firstName)
        {
            if (string.IsNullOrEmpty(lastName) || string.IsNullOrEmpty(firstName))
                return userName;

            return $"{lastName}, {firstName}";
        }
    }
}
