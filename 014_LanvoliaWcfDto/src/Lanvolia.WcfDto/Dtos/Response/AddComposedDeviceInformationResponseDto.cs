namespace Lanvolia.WcfDto.Dtos.Response
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The add composed device information response DTO.
    /// </summary>
    [DataContract]
    public class AddComposedDeviceInformationResponseDto : ComposedDeviceInformationResponseDto
    {
    }
}
