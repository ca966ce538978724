using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// OrderListItemDto members come first; Orders 1, 2 and 4 then sort these, and gaps are
    /// allowed.
    /// </summary>
    [DataContract]
    public class OrderListValidationItemDto : OrderListItemDto
    {
        [DataMember(Order = 1)]
        public bool HasCompareable { get; set; }

        [DataMember(Order = 2)]
        public bool HasSuccessor { get; set; }
        /// <summary>
        /// Ergibt <code>true</code>, wenn im konsolidierten Artikelstamm ein Gerät mit diesen Importdaten existiert. Ansonsten <code>false</code>.
        /// </summary>
        [DataMember(Order = 4)]
        public bool IsExisting { get; set; }
    }
}
