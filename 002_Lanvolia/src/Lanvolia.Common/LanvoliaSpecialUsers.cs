using System;
using System.Collections.Generic;
using System.Linq;

namespace Lanvolia.Common
{
    /// <summary>
    /// The accounts that are no person's: the guest user, under its German and English name.
    /// </summary>
    public static class LanvoliaSpecialUsers
    {
        public static IEnumerable<string> All
        {
            get { return new[] { "gast", "guest" }; }
        }

        public static bool IsSpecialUser(string userName)
        {
            return All.Contains(userName, StringComparer.OrdinalIgnoreCase);
        }
    }
}
