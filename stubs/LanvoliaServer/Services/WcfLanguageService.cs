// Stand-in of the Lanvolia server: IWcfLanguageService over the in-memory Store; calls belong to the Session's user.
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Faults;
using Lanvolia.WcfDto.ServiceContract;

namespace LanvoliaServer.Services
{
    public class WcfLanguageService : IWcfLanguageService
    {
        public IDictionary<DeviceStatusTextEnum, string> GetDeviceStatusTexts()
        {
            // The texts in the language of the logged on user's settings are not kept by this stand-in: the status names, as words.
            return Enum.GetValues(typeof(DeviceStatusTextEnum)).Cast<DeviceStatusTextEnum>()
                .ToDictionary(s => s, s => System.Text.RegularExpressions.Regex.Replace(s.ToString(), "(?<=[a-z])(?=[A-Z])", " "));
        }

        public IList<LanguageDto> GetLanguages() => Store.All<LanguageDto>().ToList();

        public LanguageDto SaveLanguage(LanguageDto dto) => Store.Save(dto);
    }
}
