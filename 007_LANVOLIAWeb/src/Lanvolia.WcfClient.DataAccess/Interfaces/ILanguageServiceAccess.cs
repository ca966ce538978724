/*
 * Declares one call that returns the available languages as an IList.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface ILanguageServiceAccess : IServiceAccess
    {
        IList<LanguageDto> GetLanguages();
    }
}
