/*
 * Resolves a MultilanguageString to its text in the current user's data language, read from a
 * static application context provider. SetApplicationContextProvider must run before either
 * conversion, and the provider is shared by the whole process. The two conversions differ only
 * when the string or the current user is null: ToString returns an empty string and ToStringOrNull
 * returns null.
 */
using System;

using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Helpers
{
    public class CommonMultilanguageStringConverter
    {
        private static IApplicationContextProvider _applicationContextProvider;

        public static void SetApplicationContextProvider(IApplicationContextProvider applicationContextProvider)
        {
            _applicationContextProvider = applicationContextProvider;
        }

        public static string ToString(MultilanguageString multilanguageString)
        {
            // Called before SetApplicationContextProvider, this throws InvalidOperationException
            // with no message.
            if(_applicationContextProvider == null)
            {
                throw new InvalidOperationException();
            }

            if (multilanguageString == null || _applicationContextProvider.User == null)
                return string.Empty;

            return multilanguageString[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
        }

        public static string ToStringOrNull(MultilanguageString multilanguageString)
        {
            if (_applicationContextProvider == null)
            {
                throw new InvalidOperationException();
            }

            if (multilanguageString == null || _applicationContextProvider.User == null)
                return null;

            return multilanguageString[_applicationContextProvider.User.ConfigData.Custom.DataLanguage];
        }
    }
}
