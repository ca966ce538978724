/*
 * Declares a WCF contract with a single operation, Export, which takes a request DTO and returns a
 * response DTO.
 */
using System.ServiceModel;
using Lanvolia.WcfDto.Attributes;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;

namespace Lanvolia.WcfDto.ServiceContract
{
    [StandardFaults]
    [ServiceContract]
    public interface IWcfRuplanService : IContract
    {
        [OperationContract]
        RuplanExportResponseDto Export(RuplanExportRequestDto dto);
    }
}
