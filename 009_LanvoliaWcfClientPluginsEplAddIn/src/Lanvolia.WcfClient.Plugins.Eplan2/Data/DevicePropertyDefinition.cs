using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.Plugins.Eplan2.Data
{
    /// <summary>A device property of a LANVOLIA node that can hold the ident number (an entry of the options' list).</summary>
    public class DevicePropertyDefinition
    {
        public DevicePropertyDefinition(DevicePropertyDefinitionDto dto)
        {
            // A missing id becomes 0, so a definition without an id still loads.
            Id = dto.Id.GetValueOrDefault();
            PropertyName = dto.PropertyName;
        }

        public int Id { get; }

        public string PropertyName { get; }

        /// <summary>
        /// The name is what a list or combo box shows for this entry.
        /// </summary>
        public override string ToString() => PropertyName;
    }
}
