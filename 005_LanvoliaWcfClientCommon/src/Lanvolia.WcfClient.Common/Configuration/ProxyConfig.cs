/*
 * Serializable proxy settings: server, port, access type and the Expect100Continue flag. A new
 * instance starts with Automatic access and Expect100Continue on. Server and Port stay null until
 * they are set.
 */
using System;

namespace Lanvolia.WcfClient.Common.Configuration
{
    [Serializable]
    public class ProxyConfig
    {
        #region Constructor

        /// <summary>
        /// create a new instance of the class <see cref="ProxyConfig"/>
        /// </summary>
        public ProxyConfig()
        {
            AccessType       = ProxyAccessType.Automatic;
            Expect100Continue = true;
        }

        #endregion

        #region properties

        public string          Port             { get; set; }
        public string          Server           { get; set; }
        public ProxyAccessType AccessType       { get; set; }
        public bool            Expect100Continue { get; set; }

        #endregion
    }
}
