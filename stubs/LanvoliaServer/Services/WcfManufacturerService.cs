// Stand-in of the Lanvolia server: IWcfManufacturerService over the in-memory Store; calls belong to the Session's user.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Faults;
using Lanvolia.WcfDto.ServiceContract;

namespace LanvoliaServer.Services
{
    public class WcfManufacturerService : IWcfManufacturerService
    {
        public void DeleteManufacturer(ManufacturerDto dto)
        {
            var usage = new ManufacturerUsageDto
            {
                UsedInAnyDevice = Store.Where<DeviceDto>(("ManufacturerId", dto.Id)).Any(),
                UsedInAnyDeviceClass = Store.Where<DeviceClassDto>(("ManufacturerId", dto.Id)).Any(),
                UsedInAnyDeviceDocument = Store.Where<DeviceDocumentDto>(("ManufacturerId", dto.Id)).Any(),
                UsedInAnyContactData = Store.Accounts.Any(a => a.ContactData?.ManufacturerId == dto.Id),
            };
            if (usage.UsedInAnyDevice || usage.UsedInAnyDeviceClass || usage.UsedInAnyDeviceDocument || usage.UsedInAnyContactData)
            {
                throw new FaultException<ManufacturerIsStillInUseFault>(new ManufacturerIsStillInUseFault { ManufacturerId = dto.Id.Value, ManufacturerUsage = usage }, "ManufacturerIsStillInUseException");
            }

            Store.Delete(dto);
        }

        public void DeleteManufacturerNameMapping(ManufacturerNameMappingDto manufacturerNameMappingDto) => Store.Delete(manufacturerNameMappingDto);

        public IList<ManufacturerDto> GetFilteredManufacturersByManufacturerPermissionFunctions(ManufacturersByManufacturerPermissionFunctionsRequestDto dto)
        {
            return GetManufacturers().Where(m => dto.ManufacturerPermissionFunctions == null || dto.ManufacturerPermissionFunctions.Count == 0 || m.ManufacturerPermissionsForCurrentUser.Any(dto.ManufacturerPermissionFunctions.Contains)).ToList();
        }

        public IList<ManufacturerNameMappingDto> GetManufacturersNameMappings(IList<int> manufacturerIds) => Store.Where<ManufacturerNameMappingDto>(("manufacturerId", manufacturerIds));

        public IList<ManufacturerDto> GetManufacturers() => Store.All<ManufacturerDto>().Select(WithRights).ToList();

        public ManufacturerDto SaveManufacturer(ManufacturerDto dto)
        {
            if (Store.All<ManufacturerDto>().Any(m => m.Id != dto.Id && string.Equals(m.ManufacturerName?.Trim(), dto.ManufacturerName?.Trim(), StringComparison.OrdinalIgnoreCase)))
            {
                throw Session.Fault<ManufacturerNameAlreadyExistsFault>();
            }

            if (dto.Id == null)
            {
                // A new manufacturer comes with its (empty) company data, which the client fills in after saving.
                WcfDocumentUploadService.AddTo("Manufacturer", Store.Save(dto).Id.Value, new CompanyDataDto());
            }

            return WithRights(Store.Save(dto));
        }

        public ManufacturerNameMappingDto AddManufacturerNameMapping(ManufacturerNameMappingDto manufacturerNameMappingDto)
        {
            if (Store.All<ManufacturerNameMappingDto>().Any(m => string.Equals(m.EplanName, manufacturerNameMappingDto.EplanName, StringComparison.OrdinalIgnoreCase)))
            {
                throw Session.Fault<ManufacturerNameMappingAlreadyExistsFault>();
            }

            return Store.Save(manufacturerNameMappingDto);
        }

        public ManufacturerDto GetManufacturerById(int manufacturerId) => WithRights(Store.Get<ManufacturerDto>(manufacturerId));

        public ManufacturerDto GetManufacturerByCompany(int companyId)
        {
            CompanyDto company = Store.Get<CompanyDto>(companyId);
            return company == null ? null : GetManufacturers().FirstOrDefault(m => IsCompanyOf(company, m));
        }

        public IList<ManufacturerManagerDto> GetAllManufacturerManagers()
        {
            return new WcfPermissionService().GetPermissionSourcesAndTargetsForManufacturerPermission(ManufacturerPermissionFunctionEnum.ManufacturerManager)
                .SelectMany(e => (e.ResolvedUsers ?? new List<UserDto>()).Select(u => new ManufacturerManagerDto { User = u, Manufacturer = e.PermissionTarget as ManufacturerDto })).ToList();
        }

        public IList<ManufacturerPropertyDefinitionDto> GetManufacturerPropertyDefinitions() => Store.All<ManufacturerPropertyDefinitionDto>().ToList();

        public IList<ManufacturerPropertyDefinitionDto> GetManufacturerPropertyDefinitionsForNode(int nodeId) => Store.Where<ManufacturerPropertyDefinitionDto>(("OemId", WcfNodeService.OemOf(nodeId)));

        public ManufacturerPropertyDefinitionDto SaveManufacturerPropertyDefinition(ManufacturerPropertyDefinitionDto manufacturerPropertyDefinition)
        {
            manufacturerPropertyDefinition.DateCreated = manufacturerPropertyDefinition.Id == null ? DateTime.Now : manufacturerPropertyDefinition.DateCreated;
            manufacturerPropertyDefinition.UserNameCreated = manufacturerPropertyDefinition.UserNameCreated ?? Session.Current.User.UserName;
            manufacturerPropertyDefinition.DateUpdated = DateTime.Now;
            manufacturerPropertyDefinition.UserNameUpdated = Session.Current.User.UserName;
            return Store.Save(manufacturerPropertyDefinition);
        }

        public void DeleteManufacturerPropertyDefinition(int manufacturerPropertyDefinitionId) => Store.Delete<ManufacturerPropertyDefinitionDto>(manufacturerPropertyDefinitionId);

        public IList<ManufacturerPropertyDto> GetManufacturerPropertiesByManufacturer(int manufacturerId) => Store.Where<ManufacturerPropertyDto>(("manufacturerId", manufacturerId)).Select(InDataLanguage).ToList();

        public byte[] DownloadManufacturersAsXml(string uiLanguage)
        {
            var xml = new System.Xml.Linq.XElement("Manufacturers", Store.All<ManufacturerDto>().Select(m => new System.Xml.Linq.XElement("Manufacturer", new System.Xml.Linq.XAttribute("Id", m.Id), new System.Xml.Linq.XAttribute("Name", m.ManufacturerName ?? string.Empty))));
            return System.Text.Encoding.UTF8.GetBytes(xml.ToString());
        }

        public IList<ManufacturerPropertyDto> SaveManufacturerProperties(IList<ManufacturerPropertyDto> manufacturerPropertyDtos)
        {
            foreach (ManufacturerPropertyDto property in manufacturerPropertyDtos)
            {
                property.PropertyName = Store.Get<ManufacturerPropertyDefinitionDto>(property.PropertyDefinitionId)?.PropertyName ?? property.PropertyName;
                Store.All<ManufacturerPropertyDto>().Where(p => p.Id != property.Id && p.ManufacturerId == property.ManufacturerId && p.PropertyDefinitionId == property.PropertyDefinitionId).ToList().ForEach(Store.Delete);
            }

            return Store.SaveAll(manufacturerPropertyDtos).Select(InDataLanguage).ToList();
        }

        /// <summary>A copy of the property whose name (its definition's, kept in the multilanguage form) is in the session user's data language: a plain text in the client.</summary>
        private static ManufacturerPropertyDto InDataLanguage(ManufacturerPropertyDto property)
        {
            ManufacturerPropertyDto copy = Store.Copy<ManufacturerPropertyDto>(property);
            copy.PropertyName = WcfNodeService.InLanguage(copy.PropertyName, Session.DataLanguage);
            return copy;
        }

        internal static bool IsCompanyOf(CompanyDto company, ManufacturerDto manufacturer)
        {
            return company.CompanyName != null && manufacturer.ManufacturerName != null && company.CompanyName.StartsWith(manufacturer.ManufacturerName, StringComparison.OrdinalIgnoreCase);
        }

        internal static ManufacturerDto WithRights(ManufacturerDto manufacturer)
        {
            if (manufacturer != null)
            {
                manufacturer.ManufacturerPermissionsForCurrentUser = WcfPermissionService.ManufacturerFunctionsOf(Session.Current, manufacturer.Id.Value);
            }

            return manufacturer;
        }
    }
}
