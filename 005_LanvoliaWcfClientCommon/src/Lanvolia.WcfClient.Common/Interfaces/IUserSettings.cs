/*
 * Per-user settings that Save writes out: the last server, user name, language, file-dialog and
 * filter paths, custom servers, an optional auto-login token, and a flag for an application
 * restart.
 */
using System;
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Configuration;

namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface IUserSettings
    {
        bool ApplicationRestarted { get; set; }
        List<ServerSetting> CustomServers { get; set; }
        string LastFileDialogPath { get; set; }
        string Language { get; set; }
        string LastServer { get; set; }
        string Username { get; set; }
        Guid? AutoLoginTokenValue { get; set; }
        String LastFilterFileDialogPath { get; set; }

        void Save();
    }
}
