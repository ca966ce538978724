using System.Runtime.Serialization;





namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// Debug information of the client.
    /// </summary>
    [DataContract]
    public class ClientDebugInformationDto
    {


        /// <summary>
        /// The client gui language.
        /// </summary>
        [DataMember(Order=1)]
        public string ClientGuiLanguage { get; set; }

        /// <summary>
        /// The display layout.
        /// </summary>
        [DataMember(Order=2)]
        public string DisplayLayout { get; set; }

        /// <summary>
        /// The installed .net versions as a collections that are comma separated.
        /// </summary>
        [DataMember(Order=3)]
        public string InstalledDotNetVersions { get; set; }

        /// <summary>
        /// True of the OS is 64 bit. Otherwise false (32 bit).
        /// </summary>
        [DataMember(Order=4)]
        public bool? Is64BitOperatingSystem { get; set; }

        /// <summary>
        /// The local host name of the client.
        /// </summary>
        [DataMember(Order=5)]
        public string LocalHostname { get; set; }

        /// <summary>
        /// The local IP address of the client.
        /// </summary>
        [DataMember(Order=6)]
        public string LocalIpAddress { get; set; }

        /// <summary>
        /// The local user name of the client.
        /// </summary>
        [DataMember(Order=7)]
        public string LocalUsername { get; set; }

        /// <summary>
        /// The version of the operating system.
        /// </summary>
        [DataMember(Order=8)]
        public string OperatingSystemVersion { get; set; }

        /// <summary>
        /// The proxy access type, if it is set.
        /// </summary>
        [DataMember(Order=9)]
        public string ProxyAccessType { get; set; }

        /// <summary>
        /// The proxy Expect100Continue, if it is set.
        /// </summary>
        [DataMember(Order=10)]
        public bool? ProxyExpect100Continue { get; set; }

        /// <summary>
        /// The proxy port, if it is set.
        /// </summary>
        [DataMember(Order=11)]
        public int? ProxyPort { get; set; }

        /// <summary>
        /// The proxy server name, if it is set.
        /// </summary>
        [DataMember(Order=12)]
        public string ProxyServerName { get; set; }

        /// <summary>
        /// The client version.
        /// </summary>
        [DataMember(Order=13)]
        public string SoftwareVersionClient { get; set; }

    }

}
