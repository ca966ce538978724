// Stand-in of the Lanvolia server: IWcfDeviceService over the in-memory Store; calls belong to the Session's user.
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
    public class WcfDeviceService : IWcfDeviceService
    {
        /// <summary>
        /// Reads the rows of a workbook whose header row names the columns: an entry's fields (as DeviceImportEntryDto names them) or the
        /// name of a device property definition (its additional properties); other columns are unknown. The entries are analysed as
        /// AnalyzeDeviceImportEntries does.
        /// </summary>
        public DeviceImportResultDto AnalyzeDeviceImport(byte[] excelData, DeviceImportSettingsDto deviceImportSettings)
        {
            var rows = Workbooks.Read(excelData);
            Func<string, System.Reflection.PropertyInfo> field = column => typeof(DeviceImportEntryDto).GetProperties().FirstOrDefault(p => p.PropertyType == typeof(string) && string.Equals(p.Name, column.Trim(), StringComparison.OrdinalIgnoreCase));
            string language = Session.DataLanguage;
            Func<string, DevicePropertyDefinitionDto> definition = column => Store.All<DevicePropertyDefinitionDto>().FirstOrDefault(d => string.Equals(WcfNodeService.InLanguage(d.PropertyName, language), column.Trim(), StringComparison.OrdinalIgnoreCase));
            var entries = rows.Select(row =>
            {
                var cells = row.Where(c => !string.IsNullOrWhiteSpace(c.Value)).ToList();
                var entry = new DeviceImportEntryDto { AdditionalProperties = cells.Where(c => definition(c.Key) != null).Select(c => new DevicePropertyImportEntryDto { DevicePropertyDefinitionId = definition(c.Key).Id.Value, Value = c.Value }).ToList() };
                cells.Where(c => field(c.Key) != null).ToList().ForEach(c => field(c.Key).SetValue(entry, c.Value));
                return entry;
            }).ToList();
            return new DeviceImportResultDto
            {
                DeviceImportEntryAnalyzationInformation = AnalyzeDeviceImportEntries(entries, deviceImportSettings),
                UnknownColumns = rows.SelectMany(r => r.Keys).Distinct().Where(c => field(c) == null && definition(c) == null).ToList(),
            };
        }

        public IList<DeviceImportEntryAnalyzationInformationDto> AnalyzeDeviceImportEntries(IList<DeviceImportEntryDto> deviceImportEntries, DeviceImportSettingsDto deviceImportSettings)
        {
            var culture = System.Globalization.CultureInfo.GetCultureInfo(deviceImportSettings?.NumberLanguageCode ?? "en");
            return deviceImportEntries.Select(entry =>
            {
                ManufacturerDto manufacturer = Store.All<ManufacturerDto>().FirstOrDefault(m => string.Equals(m.ManufacturerName, entry.Manufacturer?.Trim(), StringComparison.OrdinalIgnoreCase));
                DeviceDto existing = Existing(entry, manufacturer);
                var fields = ImportFields(entry, culture, out List<string> uncastable);
                var changed = existing == null ? new List<string>() : fields.Where(f => !Equals(typeof(DeviceDto).GetProperty(f.Key).GetValue(existing), f.Value)).Select(f => f.Key).ToList();
                bool hasLanvoliaId = !string.IsNullOrWhiteSpace(entry.LanvoliaId);
                return new DeviceImportEntryAnalyzationInformationDto
                {
                    DeviceImportEntry = entry,
                    DeviceDoesNotExist = existing == null,
                    DeviceImportAction = existing == null ? (hasLanvoliaId ? DeviceImportActionEnum.NoAction : DeviceImportActionEnum.Add) : changed.Any() ? DeviceImportActionEnum.Update : DeviceImportActionEnum.NoAction,
                    FieldsToUpdate = changed.Select(f => new FieldToUpdateDto { FieldName = f }).ToList(),
                    FieldsWithUncastableData = uncastable,
                    HasArticleNumber = !string.IsNullOrWhiteSpace(entry.ArticleNumber),
                    HasDescription = !string.IsNullOrWhiteSpace(entry.Description),
                    IsManufacturerValid = manufacturer != null,
                    IsDeviceClassValid = manufacturer != null && Store.All<DeviceClassDto>().Any(c => c.ManufacturerId == manufacturer.Id && string.Equals(c.DeviceClassName, entry.DeviceClass?.Trim(), StringComparison.OrdinalIgnoreCase)),
                    IsDeviceTypeValid = Store.All<DeviceTypeDto>().Any(t => IsNamed(t, entry.DeviceType)),
                    HasUniqueManufacturerAndArticleNumberCompositionInDeviceImportEntries = deviceImportEntries.Count(e => string.Equals(e.Manufacturer?.Trim(), entry.Manufacturer?.Trim(), StringComparison.OrdinalIgnoreCase) && string.Equals(e.ArticleNumber?.Trim(), entry.ArticleNumber?.Trim(), StringComparison.OrdinalIgnoreCase)) == 1,
                    HasUniqueManufacturerAndArticleNumberCompositionInSystem = manufacturer == null || Store.All<DeviceDto>().Count(d => d.Id != existing?.Id && d.ManufacturerId == manufacturer.Id && string.Equals(d.ArticleNumber, entry.ArticleNumber?.Trim(), StringComparison.OrdinalIgnoreCase)) == 0,
                    IsLanvoliaIdAndManufacturerAndArticleNumberCompositionValid = !hasLanvoliaId || (existing != null && existing.ManufacturerId == manufacturer?.Id),
                    HasSufficientDevicePermissions = manufacturer != null && WcfPermissionService.ManufacturerFunctionsOf(Session.Current, manufacturer.Id.Value).Contains(existing == null ? ManufacturerPermissionFunctionEnum.AddDevice : ManufacturerPermissionFunctionEnum.UpdateDevice),
                    HasSufficientDevicePropertiesPermissions = true,
                    HasSufficientDeviceStatusPermissions = true,
                    HasSufficientMaintenancePermissions = true,
                };
            }).ToList();
        }

        public int ImportDevices(IList<DeviceImportEntryDto> deviceImportEntries, DeviceImportSettingsDto deviceImportSettings)
        {
            var culture = System.Globalization.CultureInfo.GetCultureInfo(deviceImportSettings?.NumberLanguageCode ?? "en");
            var importable = AnalyzeDeviceImportEntries(deviceImportEntries, deviceImportSettings).Where(a => a.DeviceImportAction != DeviceImportActionEnum.NoAction
                && a.IsManufacturerValid && a.IsDeviceClassValid && a.IsDeviceTypeValid && a.HasArticleNumber && a.HasSufficientDevicePermissions
                && a.HasUniqueManufacturerAndArticleNumberCompositionInDeviceImportEntries && a.HasUniqueManufacturerAndArticleNumberCompositionInSystem && a.FieldsWithUncastableData.Count == 0).ToList();
            foreach (DeviceImportEntryDto entry in importable.Select(a => a.DeviceImportEntry))
            {
                ManufacturerDto manufacturer = Store.All<ManufacturerDto>().First(m => string.Equals(m.ManufacturerName, entry.Manufacturer.Trim(), StringComparison.OrdinalIgnoreCase));
                DeviceDto device = Existing(entry, manufacturer) ?? new DeviceDto { DeviceStatus = DeviceStatusEnum.Active, ManufacturerId = manufacturer.Id.Value };
                foreach (var field in ImportFields(entry, culture, out List<string> uncastable))
                {
                    typeof(DeviceDto).GetProperty(field.Key).SetValue(device, field.Value);
                }

                device.DeviceClassId = Store.All<DeviceClassDto>().First(c => c.ManufacturerId == manufacturer.Id && string.Equals(c.DeviceClassName, entry.DeviceClass.Trim(), StringComparison.OrdinalIgnoreCase)).Id.Value;
                device.DeviceTypeId = Store.All<DeviceTypeDto>().First(t => IsNamed(t, entry.DeviceType)).Id.Value;
                var properties = (entry.AdditionalProperties ?? new List<DevicePropertyImportEntryDto>()).Select(p => new DevicePropertyDto { PropertyDefinitionId = p.DevicePropertyDefinitionId, PropertyValue = p.Value, PropertyName = Store.Get<DevicePropertyDefinitionDto>(p.DevicePropertyDefinitionId)?.PropertyName });
                ComposedDeviceDto composed = device.Id == null ? new ComposedDeviceDto { Device = device } : Composed(device);
                composed.DeviceProperties = (composed.DeviceProperties ?? new List<DevicePropertyDto>()).Where(p => properties.All(n => n.PropertyDefinitionId != p.PropertyDefinitionId)).Concat(properties).ToList();
                new WcfComposedDeviceService().SaveComposedDevice(new SaveComposedDeviceRequestDto { ComposedDevice = composed, DoNotCreateQsTask = true, ForceSavingEvenIfArticleNumberAndManufacturerIsNotUnique = true });
            }

            return importable.Count;
        }

        public DeviceSubstitutionDto CreateSuccessorRelation(SuccessorRelationRequestDto successorRelationRequestDto)
        {
            DeviceDto current = Device(successorRelationRequestDto.CurrentDeviceId), successor = Device(successorRelationRequestDto.SuccessorDeviceId);
            if (Store.All<DeviceSubstitution>().Any(s => s.PredecessorId == successor.Id && s.SuccessorId == current.Id))
            {
                throw Session.Fault<CurrentDeviceIsAlreadyDefinedAsPredecessorFault>();
            }

            var substitution = Store.Save(new DeviceSubstitution { PredecessorId = current.Id.Value, SuccessorId = successor.Id.Value, Note = successorRelationRequestDto.Note });
            if (successorRelationRequestDto.LockCurrentDevice)
            {
                current.DeviceStatus = DeviceStatusEnum.Locked;
                Store.Save(current);
            }

            return substitution.As(successor);
        }

        public void DeleteDeviceClass(DeviceClassDto dto)
        {
            if (Store.Where<DeviceDto>(("DeviceClassId", dto.Id)).Any())
            {
                throw new FaultException<DeviceClassIsStillInUseFault>(new DeviceClassIsStillInUseFault { DeviceClassId = dto.Id.Value }, "DeviceClassIsStillInUseException");
            }

            Store.Delete(dto);
        }

        public void DeleteDeviceSubstitution(DeviceSubstitutionDto dto) => Store.Delete<DeviceSubstitution>(dto.Id);

        public void DeleteDeviceType(DeviceTypeDto dto)
        {
            if (Store.Where<DeviceDto>(("DeviceTypeId", dto.Id)).Any())
            {
                throw new FaultException<DeviceTypeIsStillInUseFault>(new DeviceTypeIsStillInUseFault { DeviceTypeId = dto.Id.Value }, "DeviceTypeIsStillInUseException");
            }

            Store.Delete(dto);
        }

        public DeviceResponseDto GetAllDevices() => Response(Store.All<DeviceDto>());

        public IList<DeviceClassDto> GetDeviceClasses() => Store.All<DeviceClassDto>().ToList();

        public IList<DeviceClassDto> GetDeviceClassesForManufacturer(int manufacturerId) => Store.Where<DeviceClassDto>(("ManufacturerId", manufacturerId));

        public IList<NodeDto> GetDeviceNodeRelationsWithData(int deviceId, int onlyBeneathNodeId)
        {
            var beneath = WcfNodeService.Descendants(onlyBeneathNodeId).Select(n => n.Id).Concat(new int?[] { onlyBeneathNodeId }).ToList();
            return Store.Where<NodeDeviceLinkDto>(("DeviceId", deviceId)).Where(l => beneath.Contains(l.NodeId)).Select(l => WcfNodeService.Node(l.NodeId)).Distinct().ToList();
        }

        public IList<DevicePropertyDefinitionDto> GetDevicePropertyDefinitions() => Store.All<DevicePropertyDefinitionDto>().ToList();

        public IList<DevicePropertyDefinitionDto> GetDevicePropertyDefinitionsForNode(int nodeId) => Store.Where<DevicePropertyDefinitionDto>(("OemId", WcfNodeService.OemOf(nodeId)));

        public DevicePropertyDefinitionDto SaveDevicePropertyDefinition(DevicePropertyDefinitionDto devicePropertyDefinition)
        {
            devicePropertyDefinition.DateCreated = devicePropertyDefinition.Id == null ? DateTime.Now : devicePropertyDefinition.DateCreated;
            devicePropertyDefinition.UserNameCreated = devicePropertyDefinition.UserNameCreated ?? Session.Current.User.UserName;
            devicePropertyDefinition.DateUpdated = DateTime.Now;
            devicePropertyDefinition.UserNameUpdated = Session.Current.User.UserName;
            return Store.Save(devicePropertyDefinition);
        }

        public void DeleteDevicePropertyDefinition(int devicePropertyDefinitionId) => Store.Delete<DevicePropertyDefinitionDto>(devicePropertyDefinitionId);

        public DeviceRelationResponseDto GetDeviceRelations(DeviceRelationRequestDto deviceRelationRequest)
        {
            int deviceId = Device(deviceRelationRequest.DeviceId).Id.Value;
            var beneath = new HashSet<int?>(WcfNodeService.Descendants(deviceRelationRequest.OnlyBeneathNodeId).Select(n => n.Id)) { deviceRelationRequest.OnlyBeneathNodeId };
            var links = Store.Where<NodeDeviceLinkDto>(("DeviceId", deviceId)).Where(l => beneath.Contains(l.NodeId)).ToList();
            var linkedNodes = links.Select(l => Store.Get<NodeDto>(l.NodeId)).Where(n => n != null).ToList();
            DeviceRelationResponseDto relations = deviceRelationRequest.RequestPredecessorsAndSuccessors ? GetSuccessorsAndPredecessors(deviceId) : new DeviceRelationResponseDto();
            relations.ApprovedInMfls = deviceRelationRequest.RequestApprovedInNodes ? linkedNodes.Where(n => n.NodeType == NodeTypeEnum.Mfl || n.NodeType == NodeTypeEnum.MflPlant).ToList() : null;
            relations.ApprovedInProjects = deviceRelationRequest.RequestApprovedInNodes ? linkedNodes.Where(n => n.NodeType >= NodeTypeEnum.ProjectEquNo && n.NodeType <= NodeTypeEnum.ProjectSubsystem).ToList() : null;
            relations.LinkedInChapters = deviceRelationRequest.RequestLinkedInChapters ? links.Where(l => l.LinkType == NodeDeviceLinkTypeEnum.ChapterLink).Select(l => Store.Get<NodeDto>(l.NodeId)).ToList() : null;
            relations.PartsLists = deviceRelationRequest.RequestPartsLists ? Store.Where<PartsListItemDto>(("DeviceId", deviceId)).Select(i => Store.Get<PartsListDto>(i.PartsListId)).Where(p => p != null && beneath.Contains(p.NodeId)).Distinct().ToList() : null;
            relations.DeviceGroups = deviceRelationRequest.RequestDeviceGroups ? Store.All<DeviceGroupItem>().Where(g => g.DeviceId == deviceId).Select(g => Store.Get<DeviceDto>(g.GroupDeviceId)).ToList() : null;
            relations.ComparableGroupsWithComparables = deviceRelationRequest.RequestComparableGroupsWithComparables
                ? Store.Where<DeviceComparableDto>(("Device", deviceId)).Select(c => c.ComparableGroup).Select(g => new DeviceComparableGroupWithComparablesDto { Id = g.Id, ComparableGroupName = g.ComparableGroupName, Comparables = Store.All<DeviceComparableDto>().Where(c => c.ComparableGroup.Id == g.Id).ToList() }).ToList()
                : null;
            return relations;
        }

        public IList<DeviceTypeDto> GetDeviceTypes() => Store.All<DeviceTypeDto>().ToList();

        public DeviceResponseDto GetDevicesByDocumentId(int documentId) => GetDevicesByDocumentIds(new[] { documentId });

        public DeviceResponseDto GetDevicesByDocumentIds(IEnumerable<int> documentIds) => Response(Store.Where<DeviceDocumentLinkDto>(("DeviceDocumentId", documentIds.ToList())).Select(l => Store.Get<DeviceDto>(l.DeviceId)).Where(d => d != null).Distinct());

        public DeviceResponseDto GetDevicesByManufacturerId(int manufacturerId) => Response(Store.Where<DeviceDto>(("ManufacturerId", manufacturerId)));

        public DeviceResponseDto GetDevicesForNode(int nodeId)
        {
            DeviceResponseDto response = Response(Store.Where<NodeDeviceLinkDto>(("NodeId", WcfNodeService.Node(nodeId).Id)).Select(l => Store.Get<DeviceDto>(l.DeviceId)).Where(d => d != null).Distinct());
            response.UniversalApprovals = Store.Where<UniversalApprovalDto>(("ApprovedInNodeId", nodeId));
            return response;
        }

        public DeviceResponseDto GetDevicesByUniversalApproval(int deviceId)
        {
            UniversalApprovalDto approval = Store.Get<UniversalApprovalDto>(deviceId) ?? throw new ArgumentException("Unknown universal approval " + deviceId);
            return Response(WcfUniversalApprovalService.Matching(approval));
        }

        public DevicesForTokenResponseDto GetDevicesForTokenValue(Guid tokenValue)
        {
            TokenDto token = Store.All<TokenDto>().FirstOrDefault(t => t.TokenValue == tokenValue)
                ?? throw new FaultException<TokenDoesNotExistFault>(new TokenDoesNotExistFault { TokenValue = tokenValue }, "TokenDoesNotExistException");
            if (token.IsInactive || token.IsExpired || token.TokenExpiresAt < DateTime.Now)
            {
                throw Session.Fault<TokenIsExpiredOrInactiveFault>();
            }

            Store.Save(new TokenAccessLogDto { TokenId = token.Id.Value, UserId = Session.Current.User.Id.Value, UserName = Session.Current.User.UserName, AccessedAt = DateTime.Now });
            return new DevicesForTokenResponseDto { DeviceResponse = GetDevicesForNode(token.NodeId), TokenName = token.TokenName, TokenDescription = token.TokenDescription };
        }

        public IList<DeviceHistoryEntryDto> GetHistoryForDevice(int deviceId) => Store.All<DeviceHistoryEntryDto>().Where(h => h.Device.Id == deviceId).OrderByDescending(h => h.ChangeLogDateUpdated).ToList();

        public DeviceRelationResponseDto GetSuccessorsAndPredecessors(int deviceId)
        {
            return new DeviceRelationResponseDto
            {
                Successors = Store.All<DeviceSubstitution>().Where(s => s.PredecessorId == deviceId).Select(s => s.As(Store.Get<DeviceDto>(s.SuccessorId))).ToList(),
                Predecessors = Store.All<DeviceSubstitution>().Where(s => s.SuccessorId == deviceId).Select(s => s.As(Store.Get<DeviceDto>(s.PredecessorId))).ToList(),
            };
        }

        public DeviceClassDto SaveDeviceClass(DeviceClassDto dto)
        {
            dto.ManufacturerName = Store.Get<ManufacturerDto>(dto.ManufacturerId)?.ManufacturerName ?? dto.ManufacturerName;
            dto.DateCreated = dto.Id == null ? DateTime.Now : dto.DateCreated;
            dto.UserNameCreated = dto.UserNameCreated ?? Session.Current.User.UserName;
            dto.DateUpdated = DateTime.Now;
            dto.UserNameUpdated = Session.Current.User.UserName;
            return Store.Save(dto);
        }

        public DeviceTypeDto SaveDeviceType(DeviceTypeDto dto) => Store.Save(dto);

        public DeviceResponseDto SearchForDevices(SearchDto search)
        {
            IEnumerable<DeviceDto> devices = Store.All<DeviceDto>();
            string language = Session.DataLanguage;
            switch (search)
            {
                case QuickSearchDto quick:
                    devices = devices.Where(d => (quick.SearchText ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                        .All(word => Columns(d, language).Values.Any(v => Like(v, word))));
                    break;
                case ExtendedSearchDto extended:
                    devices = devices.Where(d => extended.SearchTerms.Where(t => !string.IsNullOrWhiteSpace(t.Value)).All(t => Like(Columns(d, language)[t.DeviceColumn], t.Value)));
                    break;
                case DeviceIdsSearchDto ids:
                    var wanted = (ids.DeviceIdsSearchText ?? string.Empty).Split(new[] { ' ', ',', ';', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(x => int.TryParse(x, out int id) ? id : -1).ToList();
                    devices = devices.Where(d => wanted.Contains(d.Id.Value));
                    break;
            }

            return Response(devices);
        }

        public DeviceSubstitutionDto UpdateDeviceSubstitutionAsPredecessor(DeviceSubstitutionDto deviceSubstitutionDto) => Store.Get<DeviceSubstitution>(deviceSubstitutionDto.Id).Update(deviceSubstitutionDto);

        public DeviceSubstitutionDto UpdateDeviceSubstitutionAsSuccessor(DeviceSubstitutionDto deviceSubstitutionDto) => Store.Get<DeviceSubstitution>(deviceSubstitutionDto.Id).Update(deviceSubstitutionDto);

        public DeviceResponseDto GetDevicesByIdsForCache(IList<int> deviceIds) => Response(Store.Where<DeviceDto>(("Id", deviceIds)));

        public IList<DeviceGroupItemDto> GetDeviceGroupItemsForDevice(int deviceId)
        {
            return Store.All<DeviceGroupItem>().Where(g => g.GroupDeviceId == deviceId)
                .Select(g => new DeviceGroupItemDto { Id = g.Id, DeviceCount = g.DeviceCount, Device = Composed(Store.Get<DeviceDto>(g.DeviceId)) }).ToList();
        }

        internal static DeviceDto Device(int deviceId) => Store.Get<DeviceDto>(deviceId) ?? throw new ArgumentException("Unknown device " + deviceId);

        /// <summary>The devices with all that belongs to them: links to nodes, the nodes, documents, properties, CAE data.</summary>
        internal static DeviceResponseDto Response(IEnumerable<DeviceDto> devices)
        {
            var list = devices.ToList();
            var ids = list.Select(d => d.Id).ToList();
            list.ForEach(d => d.ManufacturerPermissionsForCurrentUser = WcfPermissionService.ManufacturerFunctionsOf(Session.Current, d.ManufacturerId));
            var nodeLinks = Store.All<NodeDeviceLinkDto>().Where(l => ids.Contains(l.DeviceId)).ToList();
            var documentLinks = Store.All<DeviceDocumentLinkDto>().Where(l => ids.Contains(l.DeviceId)).ToList();
            return new DeviceResponseDto
            {
                Devices = list,
                NodeDeviceLinks = nodeLinks,
                Nodes = nodeLinks.Select(l => Store.Get<NodeDto>(l.NodeId)).Where(n => n != null).Distinct().ToList(),
                DocumentLinks = documentLinks,
                Documents = documentLinks.Select(l => Store.Get<DeviceDocumentDto>(l.DeviceDocumentId)).Where(d => d != null).Distinct().ToList(),
                DeviceProperties = Store.All<DevicePropertyDto>().Where(p => ids.Contains(p.DeviceId)).ToList(),
                DeviceCaeData = Store.All<DeviceCaeRuplanDto>().Where(c => ids.Contains(c.Id)).ToList(),
                UniversalApprovals = new List<UniversalApprovalDto>(),
            };
        }

        internal static ComposedDeviceDto Composed(DeviceDto device)
        {
            DeviceResponseDto response = Response(new[] { device });
            return new ComposedDeviceDto
            {
                Device = device,
                DeviceCaeRuplan = response.DeviceCaeData.FirstOrDefault(),
                DeviceProperties = response.DeviceProperties,
                DocumentLinks = response.DocumentLinks,
                Documents = response.Documents,
                NodeDeviceLinks = response.NodeDeviceLinks,
                Nodes = response.Nodes,
                Successors = new WcfDeviceService().GetSuccessorsAndPredecessors(device.Id.Value).Successors,
                Comparables = Store.All<DeviceComparableDto>().Where(c => c.Device?.Id == device.Id).ToList(),
                DeviceGroupItems = new WcfDeviceService().GetDeviceGroupItemsForDevice(device.Id.Value),
            };
        }

        private static Dictionary<DeviceColumnEnum, string> Columns(DeviceDto d, string language)
        {
            return new Dictionary<DeviceColumnEnum, string>
            {
                { DeviceColumnEnum.LanvoliaId, d.Id.ToString() }, { DeviceColumnEnum.DeviceTypeName, WcfNodeService.InLanguage(d.DeviceTypeName, language) }, { DeviceColumnEnum.ManufacturerName, d.ManufacturerName },
                { DeviceColumnEnum.DeviceClassName, d.DeviceClassName }, { DeviceColumnEnum.ArticleNumber, d.ArticleNumber }, { DeviceColumnEnum.ArticleType, d.ArticleType },
                { DeviceColumnEnum.Description, WcfNodeService.InLanguage(d.Description, language) }, { DeviceColumnEnum.Denomination, WcfNodeService.InLanguage(d.Denomination, language) }, { DeviceColumnEnum.Remark, WcfNodeService.InLanguage(d.Remark, language) }, { DeviceColumnEnum.Note, d.Note },
                { DeviceColumnEnum.CaeBlock, Store.Get<DeviceCaeRuplanDto>(d.Id)?.Tg1 },
            };
        }

        /// <summary>A text matches a search value when it contains it (any case); '*' in the value stands for any text.</summary>
        internal static bool Like(string text, string value)
        {
            string pattern = string.Join(".*", value.Trim().Split('*').Select(System.Text.RegularExpressions.Regex.Escape));
            return text != null && System.Text.RegularExpressions.Regex.IsMatch(text, pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }

        /// <summary>Whether the device type bears the entry's name: a plain text or, from the client, its multilanguage form (any of its translations).</summary>
        private static bool IsNamed(DeviceTypeDto type, string name)
        {
            var names = name != null && name.StartsWith("<MultilanguageString") ? System.Xml.Linq.XElement.Parse(name).Elements("Translation").Select(t => t.Value) : new[] { name };
            return names.Any(n => string.Equals(WcfNodeService.InLanguage(type.DeviceTypeName, Session.DataLanguage), n?.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        private static DeviceDto Existing(DeviceImportEntryDto entry, ManufacturerDto manufacturer)
        {
            if (int.TryParse(entry.LanvoliaId, out int id))
            {
                return Store.Get<DeviceDto>(id);
            }

            return manufacturer == null ? null : Store.All<DeviceDto>().FirstOrDefault(d => d.ManufacturerId == manufacturer.Id && string.Equals(d.ArticleNumber, entry.ArticleNumber?.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The device fields an import entry sets (those it fills), converted to the device's types; those that can't be converted are named.</summary>

        private static Dictionary<string, object> ImportFields(DeviceImportEntryDto entry, IFormatProvider culture, out List<string> uncastable)
        {
            var fields = new Dictionary<string, object>();
            uncastable = new List<string>();
            foreach (var source in typeof(DeviceImportEntryDto).GetProperties().Where(p => p.PropertyType == typeof(string)))
            {
                var target = typeof(DeviceDto).GetProperty(source.Name);
                string text = ((string)source.GetValue(entry))?.Trim();
                if (target == null || !target.CanWrite || string.IsNullOrEmpty(text) || source.Name == "Id")
                {
                    continue;
                }

                Type type = Nullable.GetUnderlyingType(target.PropertyType) ?? target.PropertyType;
                try
                {
                    fields[target.Name] = type == typeof(string) ? text : Convert.ChangeType(text, type, culture);
                }
                catch (FormatException)
                {
                    uncastable.Add(source.Name);
                }
            }

            return fields;
        }
    }
}
