// Stand-in of the Lanvolia server: IWcfLanguageService over the in-memory Store; calls belong to the Session's user.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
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
            // The translations are not kept by this stand-in: the status names, as words, in each of its languages, in the client's
            // multilanguage form (<MultilanguageString><Translation Language="de">…).
            IList<LanguageDto> languages = GetLanguages();
            return Enum.GetValues(typeof(DeviceStatusTextEnum)).Cast<DeviceStatusTextEnum>()
                .ToDictionary(s => s, s => new XElement("MultilanguageString", languages.Select(l => new XElement("Translation", new XAttribute("Language", l.LanguageCode),
                    System.Text.RegularExpressions.Regex.Replace(s.ToString(), "(?<=[a-z])(?=[A-Z])", " ")))).ToString(SaveOptions.DisableFormatting));
        }

        public IList<LanguageDto> GetLanguages() => Store.All<LanguageDto>().ToList();

        public LanguageDto SaveLanguage(LanguageDto dto) => Store.Save(dto);
    }
}
