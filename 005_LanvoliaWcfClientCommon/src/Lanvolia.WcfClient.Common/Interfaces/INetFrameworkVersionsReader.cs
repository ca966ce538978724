/*
 * Lists the installed .NET Framework versions, either as Version objects or as strings.
 */
using System;
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface INetFrameworkVersionsReader
    {
        IEnumerable<Version> ReadInstalled();

        IEnumerable<string> ReadInstalledAsString();
    }
}
