/*
 * Exposes the language list by forwarding to the injected WCF language service. The list it
 * returns is handed back unchanged and nothing is cached here, so each call reaches the service.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class LanguageServiceAccess : ILanguageServiceAccess
    {
        private readonly IWcfLanguageService _languageService;

        public LanguageServiceAccess(IWcfLanguageService languageService)
        {
            _languageService = languageService;
        }

        public IList<LanguageDto> GetLanguages()
        {
            return _languageService.GetLanguages();
        }
    }
}
