namespace Lanvolia.WcfDto.Enums
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The enum NodeTypeEnum defines all node types.
    /// </summary>
    [DataContract]
    public enum NodeTypeEnum
    {
        /// <summary>
        /// The undefined.
        /// </summary>
        [EnumMember]
        Undefined = 0,

        /// <summary>
        /// The master data root node in the hierarchical tree
        /// </summary>
        [EnumMember]
        Root = 1,

        /// <summary>
        /// The oem node as logical child, but without separate database node
        /// </summary>
        [EnumMember]
        Oem = 2,

        /// <summary>
        /// The pool root.
        /// </summary>
        [EnumMember]
        PoolRoot = 1001,

        /// <summary>
        /// The pool folder.
        /// </summary>
        [EnumMember]
        PoolFolder = 1002,

        /// <summary>
        /// pool section is used for the element in pool structure, which contains only device information
        /// without any other information
        /// </summary>
        [EnumMember]
        PoolSection = 1009,

        /// <summary>
        /// The mfl root.
        /// </summary>
        [EnumMember]
        MflRoot = 2001,

        /// <summary>
        /// The mfl folder.
        /// </summary>
        [EnumMember]
        MflFolder = 2004,

        /// <summary>
        /// The mfl plant.
        /// </summary>
        [EnumMember]
        MflPlant = 2005,

        /// <summary>
        /// The mfl item.
        /// </summary>
        [EnumMember]
        Mfl = 2006,

        /// <summary>
        /// The project equ no.
        /// </summary>
        [EnumMember]
        ProjectEquNo = 3000,

        /// <summary>
        /// The project root.
        /// </summary>
        [EnumMember]
        ProjectRoot = 3001,

        /// <summary>
        /// The project folder.
        /// </summary>
        [EnumMember]
        ProjectFolder = 3002,

        /// <summary>
        /// The project plant.
        /// </summary>
        [EnumMember]
        ProjectPlant = 3005,

        /// <summary>
        /// The project contract.
        /// </summary>
        [EnumMember]
        ProjectContract = 3010,

        /// <summary>
        /// The project.
        /// </summary>
        [EnumMember]
        Project = 3011,

        /// <summary>
        /// The project sub section.
        /// </summary>
        [EnumMember]
        ProjectSubSection = 3012,
        
        /// <summary>
        /// The project subsystem.
        /// </summary>
        [EnumMember]
        ProjectSubsystem = 3013,

        /// <summary>
        /// Entry point within the manufacturer group
        /// </summary>
        [EnumMember]
        ManufacturersOem = 4000,

        /// <summary>
        /// The root element in a manufacturer tree in the manufacturer group
        /// </summary>
        [EnumMember]
        ManufacturerRoot = 4001,

        /// <summary>
        /// Folder element below a manufacturers root element
        /// </summary>
        [EnumMember]
        ManufacturerFolder = 4002,

        /// <summary>
        /// A manufacturers list node is a specially named folder (default / first named "Devices")
        /// which displays devices from all its nodes in one list
        /// </summary>
        [EnumMember]
        ManufacturerDevicesList = 4003
    }
}
