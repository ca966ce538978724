/*
 * Checks the proxy configuration loader against the user's saved file. The test saves and reloads
 * a custom setup, then saves two old global setups to see how loading converts them. Last, it
 * writes an unreadable file. The file's earlier bytes are restored in finally, or the file is
 * deleted if none existed.
 */
using System;
using System.IO;
using Lanvolia.WcfClient.Common.Configuration;
using Lanvolia.WcfClient.ProxyServer.Helper;
using Xunit;

namespace Lanvolia.Tests.ProxyServer
{
    // The saved proxy configuration is the user's, read by every sign-in: no other test runs while this one changes it.
    [CollectionDefinition("ProxyConfig", DisableParallelization = true)]
    public class ProxyConfigCollection
    {
    }

    [Collection("ProxyConfig")]
    public class ProxyConfigLoaderTests
    {
        private static readonly string ProxyConfigFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EVLEVEL", "LANVOLIA", "Proxy.config");

        [Fact]
        public void ReadsTheSavedConfigurationAndMigratesAnOldGlobalOneByItsServer()
        {
            // A null backup means no file existed, so finally deletes the file instead of
            // rewriting it.
            var saved = File.Exists(ProxyConfigFile) ? File.ReadAllBytes(ProxyConfigFile) : null;
            // The folder is created first so that Save can write into it.
            Directory.CreateDirectory(Path.GetDirectoryName(ProxyConfigFile));
            var loader = new ProxyConfigLoader();
            try
            {
                Assert.True(loader.Save(new ProxyConfig { AccessType = ProxyAccessType.Custom, Server = "proxy.example", Port = "3128", Expect100Continue = false }));
                var read = loader.Load();
                Assert.Equal(ProxyAccessType.Custom, read.AccessType);
                Assert.Equal("proxy.example", read.Server);
                Assert.Equal("3128", read.Port);
                Assert.False(read.Expect100Continue);

                loader.Save(new ProxyConfig { AccessType = ProxyAccessType.Global, Server = "proxy.example" });
                // A global configuration that names a server is loaded back as Custom.
                Assert.Equal(ProxyAccessType.Custom, loader.Load().AccessType);
                loader.Save(new ProxyConfig { AccessType = ProxyAccessType.Global, Server = " " });
                // A server of only white space counts as none, so the configuration is loaded as
                // System.
                Assert.Equal(ProxyAccessType.System, loader.Load().AccessType);

                File.WriteAllText(ProxyConfigFile, "not xml");
                // An unreadable file makes Load return null. LoadOrCreateNew then falls back to a
                // new configuration's default access type.
                Assert.Null(loader.Load());
                Assert.Equal(new ProxyConfig().AccessType, loader.LoadOrCreateNew().AccessType);
            }
            finally
            {
                if (saved == null)
                {
                    File.Delete(ProxyConfigFile);
                }
                else
                {
                    File.WriteAllBytes(ProxyConfigFile, saved);
                }
            }
        }
    }
}
