/*
 * Collects details about the client machine: host name, IP address, local user name, GUI language,
 * display layout, installed .NET versions, client version and proxy settings.
 */
namespace Lanvolia.WcfClient.Common.Entities.Users
{

  public class ClientDebugInformation
  {
    #region Public Properties

    public string ClientGuiLanguage { get; set; }

    public string DisplayLayout { get; set; }

    public string InstalledDotNetVersions { get; set; }

    public string LocalHostname { get; set; }

    public string LocalIpAddress { get; set; }

    public string LocalUsername { get; set; }

    public string ProxyAccessType { get; set; }

    /// <summary>
    /// The proxy flag and port are nullable and stay null when no value is set.
    /// </summary>
    public bool? ProxyExpect100Continue { get; set; }

    public int? ProxyPort { get; set; }

    public string ProxyServerName { get; set; }

    public string SoftwareVersionClient { get; set; }

    #endregion
  }
}
