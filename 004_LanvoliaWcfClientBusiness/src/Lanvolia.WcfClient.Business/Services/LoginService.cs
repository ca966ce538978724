using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Caching;
using System.Text;
using AutoMapper;
using Evlevel.Common.Extensions;
using Lanvolia.Common.Json;
using Lanvolia.WcfClient.Common.Configuration;
using Lanvolia.WcfClient.Common.Entities.Settings;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Helpers;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Response;
using Microsoft.Win32;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Business.Services
{
    /// <summary>
    /// The login service.
    /// </summary>
    /// <seealso cref="Lanvolia.WcfClient.Business.Services.ServiceBase" />
    /// <seealso cref="Lanvolia.WcfClient.Business.Interfaces.ILoginService" />
    [SuppressMessage("ReSharper", "StyleCop.SA1650", Justification = "All methods are documented. However uses wrong namespace.")]
    public class LoginService : ServiceBase, Interfaces.ILoginService
    {
        /// <summary>
        /// The application context provider.
        /// </summary>
        private readonly IApplicationContextProvider applicationContextProvider;

        /// <summary>
        /// The binary serialization helper.
        /// </summary>
        private readonly IBinarySerializationHelper binarySerializationHelper;

        /// <summary>
        /// The login service access.
        /// </summary>
        private readonly ILoginServiceAccess loginServiceAccess;

        /// <summary>
        /// The user service access.
        /// </summary>
        private readonly IUserServiceAccess userServiceAccess;

        /// <summary>
        /// The node service access.
        /// </summary>
        private readonly INodeServiceAccess nodeServiceAccess;

        /// <summary>
        /// The net framework versions reader.
        /// </summary>
        private readonly INetFrameworkVersionsReader netFrameworkVersionsReader;

        /// <summary>
        /// The read display layout.
        /// </summary>
        private readonly IReadDisplayLayout readDisplayLayout;

        /// <summary>
        /// The deserialize.
        /// </summary>
        private readonly IDeserialize deserialize;

        /// <summary>
        /// The proxy config loader.
        /// </summary>
        private readonly IProxyConfigLoader proxyConfigLoader;

        /// <summary>
        /// Initializes a new instance of the <see cref="Lanvolia.WcfClient.Business.Services.LoginService"/> class.
        /// </summary>
        /// <param name="loginServiceAccess">The login service access.</param>
        /// <param name="userServiceAccess">The user service access.</param>
        /// <param name="nodeServiceAccess">The node service access.</param>
        /// <param name="applicationContextProvider">The application context provider.</param>
        /// <param name="binarySerializationHelper">The binary serialization helper.</param>
        /// <param name="netFrameworkVersionsReader">The net framework versions reader.</param>
        /// <param name="readDisplayLayout">The read display layout.</param>
        /// <param name="deserialize">The deserialize.</param>
        /// <param name="proxyConfigLoader">The proxy config loader.</param>
        public LoginService(ILoginServiceAccess loginServiceAccess, IUserServiceAccess userServiceAccess, INodeServiceAccess nodeServiceAccess, IApplicationContextProvider applicationContextProvider, IBinarySerializationHelper binarySerializationHelper, INetFrameworkVersionsReader netFrameworkVersionsReader, IReadDisplayLayout readDisplayLayout, IDeserialize deserialize, IProxyConfigLoader proxyConfigLoader)
        {
            this.loginServiceAccess = loginServiceAccess;
            this.userServiceAccess = userServiceAccess;
            this.nodeServiceAccess = nodeServiceAccess;
            this.applicationContextProvider = applicationContextProvider;
            this.binarySerializationHelper = binarySerializationHelper;
            this.netFrameworkVersionsReader = netFrameworkVersionsReader;
            this.readDisplayLayout = readDisplayLayout;
            this.deserialize = deserialize;
            this.proxyConfigLoader = proxyConfigLoader;
        }

        /// <summary>
        /// Lords the user name and password to the Web Service.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        /// <param name="autoLoginTokenValue">The auto login token value.</param>
        /// <param name="systemUserNameAndDomain">The system user name and domain.</param>
        /// <param name="guiLanguage">The GUI language.</param>
        /// <param name="servername">The servername.</param>
        /// <exception cref="System.Exception">If the login failed.</exception>
        public void Login(string userName, string password, Guid? autoLoginTokenValue, string systemUserNameAndDomain, string guiLanguage, string servername)
        {
            var clientDebugInformations = this.GetClientDebugInformations();
            clientDebugInformations.LocalUsername = systemUserNameAndDomain.ToLower();
            // Only five-character codes such as "de-DE" are cut to their two-letter prefix ("de").
            // Any other value leaves ClientGuiLanguage unset.
            if (guiLanguage != null && guiLanguage.Length == 5)
            {
                clientDebugInformations.ClientGuiLanguage = guiLanguage.Substring(0, 2);
            }

            LoginResponseDto loginResponse;
            var loginUser = new LoginUserName(userName);

            // When the entered name yields a separate login-as name, that name is passed first and
            // the account name second.
            if (loginUser.HasLoginAsUserName)
            {
                loginResponse = this.loginServiceAccess.LoginAs(loginUser.LoginAsUserName, loginUser.UserName, password, autoLoginTokenValue, clientDebugInformations);
            }
            else
            {
                loginResponse = this.loginServiceAccess.Login(loginUser.UserName, password, autoLoginTokenValue, clientDebugInformations);
            }

            // The mapping runs before the settings fallback below, so it sees
            // UserSettingsForLoggedInUser as the server sent it. ConfigData is then set explicitly
            // from the settings afterwards.
            CurrentUser currentUser = Mapper.Map<LoginResponseDto, CurrentUser>(loginResponse);
            if (loginResponse.UserSettingsForLoggedInUser == null)
            {
                // A user without own settings starts from the defaults. After this both ConfigData
                // and DefaultConfigData are built from the same DTO but as separate objects, and
                // the old-version check further down reads the defaults' IsNewVersion.
                loginResponse.UserSettingsForLoggedInUser = loginResponse.DefaultUserSettings;
            }

            currentUser.ConfigData = this.DeserializeUserSettings(loginResponse.UserSettingsForLoggedInUser);
            currentUser.DefaultConfigData = this.DeserializeUserSettings(loginResponse.DefaultUserSettings);

            this.LoadOemNodeWithAllNodeDetails(currentUser.ConfigData);
            this.LoadOemNodeWithAllNodeDetails(currentUser.DefaultConfigData);

            // User is published only after both OEM nodes are loaded, so a reader of it never sees
            // the partial OEM read from stored settings. If any earlier step throws, the previous
            // User stays in place.
            this.applicationContextProvider.User = currentUser;

            // Be sure to have all languages available
            this.applicationContextProvider.Languages = loginResponse.Languages.Map<LanguageDto, Common.Entities.Language.Language>();
            this.applicationContextProvider.AreNewTasksAvailable = loginResponse.AreNewTasksAvailable;
            this.applicationContextProvider.ConnectedToServer = servername;

            // Only old-format settings reach this. ConfigData.Oem can be null here when the node
            // lookup found nothing, and an OEM without an id is not sent.
            if (!loginResponse.UserSettingsForLoggedInUser.IsNewVersion && currentUser.ConfigData != null && currentUser.ConfigData.Oem != null)
            {
                // Save OEM for new version to switch interfaces after login.
                if (currentUser.ConfigData.Oem.Id != null)
                {
                    this.userServiceAccess.ChangeOemIdForCurrentUser(currentUser.ConfigData.Oem.Id.Value);
                }
            }
        }

        /// <summary>
        /// Logouts the user and sets the current user to null.
        /// </summary>
        /// <returns>The true if the logout went well otherwise false.</returns>
        public bool Logout()
        {
            // The server logout comes first. If it throws, User stays set and nothing is returned;
            // otherwise the result is always true.
            this.loginServiceAccess.Logout();

            this.applicationContextProvider.User = null;

            return true;
        }

        /// <summary>
        /// Requests a new password.
        /// </summary>
        /// <param name="username">The username or email address.</param>
        /// <returns>An exception is thrown if failed otherwise true.</returns>
        /// <exception cref="System.Exception">If the request failed.</exception>
        public bool RequestNewPassword(string username)
        {
            return this.loginServiceAccess.RequestNewPassword(username);
        }

        /// <summary>
        /// Registers the new user.
        /// </summary>
        /// <param name="contact">Contact data.</param>
        /// <exception cref="System.Exception">If registration fails.</exception>
        public void RegisterNewUser(ContactData contact)
        {
            ContactDataDto contactDto = Mapper.Map<ContactData, ContactDataDto>(contact);

            this.loginServiceAccess.RegisterNewUser(contactDto);
        }

        /// <summary>
        /// Gets the all available ip addresses for host.
        /// </summary>
        /// <param name="hostName">Name of the host.</param>
        /// <returns>The all ip available addresses for the given host name.</returns>
        private static string GetAllAvailableIpAddressesForHost(string hostName)
        {
            var hostAdresses = from s in Dns.GetHostEntry(hostName).AddressList where s.ToString().IndexOf('.') > 0 select s.ToString();

            return string.Join(", ", hostAdresses);
        }

        /// <summary>
        /// Gets the installed net versions fallback.
        /// </summary>
        /// <returns>The installed fallback .NET versions as string.</returns>
        private static string GetInstalledNetVersionsFallback()
        {
            StringBuilder net = new StringBuilder();

            try
            {
                // Any failure ends the loop, including a missing key that makes OpenSubKey return
                // null. Versions gathered up to that point are still returned.
                RegistryKey ndpKeyLocalMachine = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\.NETFramework\\policy", false);
                foreach (string versionKeyName in ndpKeyLocalMachine.GetSubKeyNames())
                {
                    if (versionKeyName.StartsWith("v"))
                    {
                        RegistryKey subKeyLocalMachine = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\.NETFramework\\policy\\" + versionKeyName, false);
                        foreach (string subVersion in subKeyLocalMachine.GetValueNames())
                        {
                            // The separator goes only between entries, so the result never starts
                            // with ", ".
                            if (net.Length > 0)
                            {
                                net.Append(", ");
                            }

                            // Each value name under a version key becomes one entry. For example
                            // key "v4.0" with value "30319" gives "v4.0.30319".
                            net.Append(versionKeyName + "." + subVersion);
                        }
                    }
                }
            }
            catch
            {
                // Just ignore it if reading does not work.
            }

            return net.ToString();
        }

        /// <summary>
        /// Gets the operating system version.
        /// </summary>
        /// <returns>The operating system version as string.</returns>
        private static string GetOperatingSystemVersion()
        {
            string operationSystem = Environment.OSVersion.Version.ToString();
            // The service pack is appended in parentheses only when present, e.g. "6.1.7601
            // (Service Pack 1)".
            if (!string.IsNullOrWhiteSpace(Environment.OSVersion.ServicePack))
            {
                operationSystem = string.Format("{0} ({1})", operationSystem, Environment.OSVersion.ServicePack);
            }

            return operationSystem;
        }

        /// <summary>
        /// Deserializes the user settings.
        /// </summary>
        /// <param name="userSetting">The user setting.</param>
        /// <returns>The user settings.</returns>
        private UserSetting DeserializeUserSettings(UserSettingDto userSetting)
        {
            // Old-format settings keep everything in one binary UserData blob. The new format
            // carries Custom, GridLayouts and Oem as separate parts, each read with its own
            // reader.
            if (!userSetting.IsNewVersion)
            {
                // This is the old handling of user settings in the UserData.
                CustomUserSettings userDataOldStyle = this.binarySerializationHelper.Deserialize<CustomUserSettings>(userSetting.UserData, new CustomUserSettings());

                // Fields are copied one by one into a fresh object, so any CustomUserSettings
                // member not listed here keeps its default value. Oem gets only the stored id and
                // name; the rest is loaded after login.
                var result = new UserSetting
                {
                    Custom = new CustomUserSettings
                    {
                        CheckOpenTasks = userDataOldStyle.CheckOpenTasks, 
                        DoNotFadeSplash = userDataOldStyle.DoNotFadeSplash, 
                        DataLanguage = userDataOldStyle.DataLanguage, 
                        DoNotShowSplash = userDataOldStyle.DoNotShowSplash, 
                        GuiLanguage = userDataOldStyle.GuiLanguage, 
                        HideNodesTooltip = userDataOldStyle.HideNodesTooltip, 
                        ShowContactData = userDataOldStyle.ShowContactData, 
                        ShowDebugIds = userDataOldStyle.ShowDebugIds,
                        ColorStyle = userDataOldStyle.ColorStyle,
                    },
                    GridLayouts = userDataOldStyle.GridLayouts,
                    Oem = new Common.Entities.Nodes.Node { Id = userDataOldStyle.PreviousSelectedOemId, NodeName = userDataOldStyle.PreviousSelectedOemName }
                };
                
                return result;
            }

            return new UserSetting
            {
                Custom = this.deserialize.Content(userSetting.Custom, new CustomUserSettings()),
                GridLayouts = this.binarySerializationHelper.Deserialize(userSetting.GridLayouts, new Dictionary<string, string>()),
                Oem = Mapper.Map<NodeDto, Common.Entities.Nodes.Node>(userSetting.Oem)
            };
        }

        /// <summary>
        /// Gets the client debug informations.
        /// </summary>
        /// <returns>The client debug information.</returns>
        private ClientDebugInformationDto GetClientDebugInformations()
        {
            // The DTO is returned even if collecting fails partway. Fields set before the
            // exception keep their values and later ones stay at their defaults. The proxy config
            // is loaded first, so a failure there leaves every field empty.
            ClientDebugInformationDto result = new ClientDebugInformationDto();

            try
            {
                ProxyConfig pc = this.proxyConfigLoader.LoadOrCreateNew();

                result.SoftwareVersionClient = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                result.LocalHostname = Dns.GetHostName();
                result.Is64BitOperatingSystem = Environment.Is64BitOperatingSystem;
                result.OperatingSystemVersion = GetOperatingSystemVersion();
                result.InstalledDotNetVersions = this.GetInstalledNetVersions();
                // Relies on LocalHostname having been set above.
                result.LocalIpAddress = GetAllAvailableIpAddressesForHost(result.LocalHostname);

                result.ProxyServerName = pc.Server;
                result.ProxyPort = pc.Port.TryParseInt();
                result.ProxyAccessType = pc.AccessType.ToString();
                result.ProxyExpect100Continue = pc.Expect100Continue;

                // Get information saved by the start screen.
                result.DisplayLayout = this.readDisplayLayout.ForThisPc();
            }
            catch
            {
                // Just ignore it if we cant read them since this is only debug information.
            }

            return result;
        }

        /// <summary>
        /// Loads the oem node with all node details which are not loaded by the login after new version.
        /// </summary>
        /// <param name="userSetting">The user setting.</param>
        private void LoadOemNodeWithAllNodeDetails(UserSetting userSetting)
        {
            // Settings without an OEM id are left untouched and cost no server call. Otherwise
            // there is one node lookup per call, so a login makes up to two.
            if (!userSetting.Oem.Id.HasValue)
            {
                return;
            }

            var oemDto = this.nodeServiceAccess.LoadNodeById(userSetting.Oem.Id.Value);
            // The partial OEM from the settings is replaced by the full node from the server, or
            // by null when the server returns nothing for that id.
            userSetting.Oem = oemDto != null ? oemDto.MapToNode() : null;
        }

        /// <summary>
        /// Gets the installed net versions.
        /// </summary>
        /// <returns>The .NET version installed on this pc.</returns>
        private string GetInstalledNetVersions()
        {
            // An empty or whitespace-only result from the reader falls back to reading the
            // registry.
            string result = string.Join(", ", this.netFrameworkVersionsReader.ReadInstalledAsString());

            if (!string.IsNullOrWhiteSpace(result))
            {
                return result;
            }

            return GetInstalledNetVersionsFallback();
        }
    }
}
