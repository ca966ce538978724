namespace Lanvolia.WcfDto.Enums
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Hinter der Aufgabe steht der Entstehungsgrund wieso diese Erstellt wurde. (System)
    /// </summary>
    [DataContract]
    public enum TaskCreationOriginEnum
    {
        /// <summary>
        /// Das System ist die Herkunft.
        /// </summary>
        [EnumMember]
        System = 0,

        /// <summary>
        /// Der Nutzer ist die Herkunft.
        /// </summary>
        [EnumMember]
        User = 1,
    }
}
