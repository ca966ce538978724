/*
 * Serialized shape of the properties configuration: three arrays of key/id entries, each with an
 * optional write id, read and written as JSON.
 */
namespace Lanvolia.WcfClient.Plugins.Eplan2.Data.Properties
{
    public class LanvoliaProperties
    {
        public Property[] ProjectProperties { get; set; }
        public Property[] DeviceProperties { get; set; }
        public Property[] PartReferenceProperties { get; set; }

        public class Property
        {
            public string Key { get; set; }
            public string Id { get; set; }
            /// <summary>
            /// When saved, a null or "0" WriteId is left out, so "0" reads back as null.
            /// </summary>
            public string WriteId { get; set; }

            // ReSharper disable once UnusedMember.Global - NewtonSoft pattern method.
            public bool ShouldSerializeWriteId() => WriteId != null && WriteId != "0";
        }
    }
}
