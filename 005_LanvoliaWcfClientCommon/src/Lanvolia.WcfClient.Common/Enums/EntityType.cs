namespace Lanvolia.WcfClient.Common.Enums
{
    /// <summary>
    /// enum <see cref="EntityType"/>
    /// </summary>
    /// <remarks>
    /// In this enum the various entities are listed.
    /// </remarks> 
    public enum EntityType
    {
        /// <summary>
        /// Undefined is 0; the other entities count up from 1 in the listed order.
        /// </summary>
        Undefined = 0,
        User,
        Node,
        Manufacturer,
        Device,
        UserGroup,
        ManufacturerGroup
    }
}
