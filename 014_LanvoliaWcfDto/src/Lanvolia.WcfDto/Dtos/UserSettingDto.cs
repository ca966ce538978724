using System.Collections.Generic;
using System.Runtime.Serialization;



namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// This contains information of user specific settings.
    /// </summary>
    [DataContract]
    public class UserSettingDto
    {
        /// <summary>
        /// The default oem node.
        /// <remarks>
        /// DefaultOemNode is only valid, if there the Custom element is empty.
        /// Otherwise use Custom['DefaultOemNode'] instead.
        /// </remarks>
        /// </summary>
        [DataMember(Order = 1)]
        public NodeDto Oem { get; set; }

        /// <summary>
        /// The Custom field.
        /// Custom is a a string that contains user specific information encoded as xml.
        /// There could be the following elements in Custom:
        /// * DefaultOemNode.
        /// * QNodeDevicesEptPreferencesView.
        /// * ShowAffectedQNodes.
        /// * DevicesView. Contains the current layout.
        /// All other layouts are contained in the above mentionend GridLayouts.
        /// * CustomData.CustomerIndividualDeviceFieldCaptions. Individual field captions and hiding flags for all Oems.
        /// * CustomData.CustomerIndividualDeviceFieldCaptions_CurrentOem. Only valid for service users.
        /// Individual field captions and hiding flags for the the current Oem.
        /// </summary>
        [DataMember(Order=2)]
        public string Custom { get; set; }

        /// <summary>
        /// The GridLayouts field.
        /// GridLayouts is a byte array with compressed data (zip).
        /// After decompression there comes the content as a string that is encoded as xml.
        /// Attention: This xml contains also information with type of IList&lt;CustomGridLayoutDto&gt;.
        /// </summary>
        [DataMember(Order=3)]
        public byte[] GridLayouts { get; set; }

        /// <summary>
        /// The UserData field.
        /// UserData contains specific settings of a the user at runtime.
        /// Here all commands are kept.
        /// </summary>
        [DataMember(Order=4)]
        public byte[] UserData { get; set; }

        /// <summary>
        /// True if the user supports the new version 2.3 and higher. Otherwise false.
        /// </summary>
        [DataMember(Order=5)]
        public bool IsNewVersion { get; set; }

    }

}
