namespace Lanvolia.WcfClient.Plugins.Common
{
    /// <summary>
    /// The answers of IPluginService.GetCurrentApplicationStatus: 1 once a session has loaded its main shell, else 0
    /// (while the client starts no session has a main shell yet, so a starting client and one without session both answer 0).
    /// </summary>
    public static class ApplicationStatus
    {
        public const int NoClientSession = 0;

        public const int Starting = NoClientSession;

        public const int Running = 1;
    }
}
