// Stand-in of the Lanvolia server: IWcfPartsListService over the in-memory Store; calls belong to the Session's user.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Faults;
using Lanvolia.WcfDto.ServiceContract;
using Newtonsoft.Json;

namespace LanvoliaServer.Services
{
    public class WcfPartsListService : IWcfPartsListService
    {
        public void DeletePartsList(IList<PartsListDto> dtos)
        {
            foreach (PartsListDto partsList in dtos)
            {
                Store.Where<PartsListItemDto>(("PartsListId", partsList.Id)).ForEach(Store.Delete);
                Store.Delete(partsList);
            }
        }

        public IList<PartsListDto> GetPartsListsForNode(int nodeId) => Store.Where<PartsListDto>(("nodeId", nodeId));

        public PartsListDto GetPartsListsById(int partsListId)
        {
            PartsListDto partsList = PartsList(partsListId);
            partsList.PartsListItems = Items(partsListId);
            return partsList;
        }

        /// <summary>
        /// Imports the uploaded workbook (the template's columns) as a new parts list of the node, named after the file, its items resolved to
        /// devices by Lanvolia id or by manufacturer and article number, and analysed against the node; a finished job holds the result.
        /// </summary>
        public void CreateImportPartsListJob(string fileName, int nodeId, Guid uploadIdentifier)
        {
            var rows = Workbooks.Read(Store.Uploads[uploadIdentifier].ToArray());
            Store.Uploads.Remove(uploadIdentifier);
            var items = rows.Select(row =>
            {
                var item = new PartsListItemDto();
                row.Where(c => ItemColumns.ContainsKey(c.Key) && c.Value != string.Empty).ToList().ForEach(c => ItemColumns[c.Key].SetValue(item, c.Value));
                DeviceDto device = int.TryParse(item.ImportLanvoliaId, out int id) ? Store.Get<DeviceDto>(id) : Store.Where<DeviceDto>(("ManufacturerName", item.ImportManufacturerName), ("ArticleNumber", item.ImportArticleNumber)).FirstOrDefault();
                return Resolve(item, device);
            }).ToList();
            PartsListDto partsList = SavePartsList(new PartsListDto { NodeId = nodeId, PartsListName = Path.GetFileNameWithoutExtension(fileName), PartsListType = PartsListTypeEnum.Excel, PartsListItems = items });
            var validation = ValidatePartsListWithNode(partsList.Id.Value, nodeId, false);
            var summary = new PartsListImportSummaryDto
            {
                NumberOfItems = validation.Count,
                NumberOfUnresolvedItems = validation.Count(v => v.DeviceId == null),
                NumberOfUnappovedItems = validation.Count(v => !v.IsExisting),
                NumberOfItemsWithInvalidDeviceCount = items.Count(i => !string.IsNullOrWhiteSpace(i.ImportDeviceCount) && !(int.TryParse(i.ImportDeviceCount, out int count) && count > 0)),
                NumberOfDifferntDevices = validation.Where(v => v.DeviceId != null).Select(v => v.DeviceId).Distinct().Count(),
                NumberOfDifferntDevicesWithAreNotApproved = validation.Where(v => v.DeviceId != null && !v.IsExisting).Select(v => v.DeviceId).Distinct().Count(),
                NumberOfItemsWithEmptyArticleNumber = validation.Count(v => string.IsNullOrWhiteSpace(v.ImportArticleNumber)),
                NumberOfDifferentUnknownManufacturers = validation.Where(v => v.ConsolidatedManufacturerId == null && !string.IsNullOrWhiteSpace(v.ImportManufacturerName)).Select(v => v.ImportManufacturerName.Trim().ToUpperInvariant()).Distinct().Count(),
            };
            // The parts list keeps the analysis: the summary's counts bear the names of the list's own.
            JsonConvert.PopulateObject(JsonConvert.SerializeObject(summary), partsList);
            var parameters = new PartsListExcelImportJobParametersDto { Filename = fileName, NodeId = nodeId };
            var imported = new SuccessfulPartsListImportResultDto { ImportedPartsList = partsList, MissingColumns = ItemColumns.Keys.Except(rows.SelectMany(r => r.Keys)).ToList(), Summary = summary };
            WcfReportService.Run(JobTypeEnum.PartsListExcelImportVersion2, parameters, null, t => new PartsListExcelImportJobResultDto { Successful = imported });
        }

        /// <summary>
        /// Resolves an imported item to its device (none when null): its count is the imported one (a whole number above 0, else 1), its consolidated
        /// article number and manufacturer are the device's, else the imported ones.
        /// </summary>
        internal static PartsListItemDto Resolve(PartsListItemDto item, DeviceDto device)
        {
            item.DeviceId = device?.Id;
            item.DeviceCount = int.TryParse(item.ImportDeviceCount, out int count) && count > 0 ? count : 1;
            item.ConsolidatedArticleNumber = device?.ArticleNumber ?? item.ImportArticleNumber;
            item.ConsolidatedManufacturerId = device?.ManufacturerId ?? Store.Where<ManufacturerDto>(("ManufacturerName", item.ImportManufacturerName)).FirstOrDefault()?.Id;
            item.ConsolidatedManufacturerName = device?.ManufacturerName ?? item.ImportManufacturerName;
            return item;
        }

        /// <summary>The devices asked for, each with its count, as a workbook of the parts-list template's columns (texts in the data language).</summary>
        public PartsListExcelTemplateDto ExportPartsList(PartsListExportInformationDto partsListExportInformation)
        {
            string language = partsListExportInformation.DataLanguage;
            var items = partsListExportInformation.Items.Select(i => new { Device = WcfDeviceService.Device(i.DeviceId), i.Count }).Select(x => new PartsListItemDto
            {
                ImportManufacturerName = x.Device.ManufacturerName, ImportArticleNumber = x.Device.ArticleNumber, ImportArticleType = x.Device.ArticleType,
                ImportDescription = WcfNodeService.InLanguage(x.Device.Description, language), ImportDenomination = WcfNodeService.InLanguage(x.Device.Denomination, language), ImportStandard = x.Device.Standard,
                ImportLanvoliaId = x.Device.Id.ToString(), ImportDeviceCount = x.Count.ToString(),
            });
            var rows = items.Select(i => (IList<object>)ItemColumns.Values.Select(p => p.GetValue(i)).ToList());
            return new PartsListExcelTemplateDto { FileName = "PartsList.xlsx", Data = Workbooks.Write("PartsList", ItemColumns.Keys.ToList(), rows) };
        }

        public int CreatePartsListReportAsPdf(PartsListReportInformationDto partsListReportInformation)
        {
            var parameters = new PartsListStatusReportExportJobParametersDto { BeneathNodeId = partsListReportInformation.NodeId, GuiLanguage = partsListReportInformation.GuiLanguage, DataLanguage = partsListReportInformation.DataLanguage };
            var token = Guid.NewGuid();
            var lines = GetPartsListsForNode(partsListReportInformation.NodeId).Select(p => string.Join("\t", p.Id, p.PartsListName, p.NumberOfItems, p.IsValid));
            Store.Contents[token] = System.Text.Encoding.UTF8.GetBytes(string.Join(Environment.NewLine, new[] { "Id\tName\tItems\tValid" }.Concat(lines)));
            return WcfReportService.Run(JobTypeEnum.PartsListStatusReportExport, parameters, null, t => new PartsListStatusReportExportJobResultDto { DownloadInformation = new DownloadInformationDto { DownloadToken = token, DownloadName = "PartsListStatus.txt" } });
        }

        public int ReanalyzeAndValidatePartsListJob(IList<int> partsListIds)
        {
            foreach (PartsListDto partsList in partsListIds.Select(PartsList))
            {
                var validation = ValidatePartsListWithNode(partsList.Id.Value, partsList.NodeId, false);
                partsList.NumberOfItems = validation.Count;
                partsList.NumberOfUnappovedItems = validation.Count(v => !v.IsExisting);
                partsList.NumberOfUnresolvedItems = validation.Count(v => v.DeviceId == null);
                partsList.NumberOfItemsWithEmptyArticleNumber = validation.Count(v => string.IsNullOrWhiteSpace(v.ImportArticleNumber));
                partsList.NumberOfDifferntDevices = validation.Where(v => v.DeviceId != null).Select(v => v.DeviceId).Distinct().Count();
                partsList.IsValid = validation.All(v => v.IsExisting);
                partsList.LastAnalyzationAt = DateTime.Now;
                partsList.LastAnalyzationUserName = Session.Current.User.UserName;
            }

            var parameters = new ReanalyzeMultiplePartsListsJobParametersDto { PartsLists = partsListIds.Select(PartsList).Select(p => new PartsListToReanalyzeDto { Id = p.Id.Value, PartsListName = p.PartsListName, NodeId = p.NodeId }).ToList() };
            return WcfReportService.Run(JobTypeEnum.ReanalyzeMultiplePartsLists, parameters, null, t => new NoJobResultDto());
        }

        public PartsListDto SavePartsList(PartsListDto partsList)
        {
            UserDto user = Session.Current.User;
            NodeDto node = WcfNodeService.Node(partsList.NodeId);
            partsList.NodeName = node.NodeName;
            partsList.NodeNamePath = node.NodeNamePath;
            partsList.DateCreated = partsList.Id == null ? DateTime.Now : partsList.DateCreated;
            partsList.UserIdCreated = partsList.Id == null ? user.Id.Value : partsList.UserIdCreated;
            partsList.UserNameCreated = partsList.UserNameCreated ?? user.UserName;
            partsList.DateUpdated = DateTime.Now;
            partsList.UserIdUpdated = user.Id.Value;
            partsList.UserNameUpdated = user.UserName;
            IList<PartsListItemDto> items = partsList.PartsListItems;
            partsList.PartsListItems = null;
            Store.Save(partsList);
            if (items != null)
            {
                Store.Where<PartsListItemDto>(("PartsListId", partsList.Id)).ForEach(Store.Delete);
                items.ToList().ForEach(i => { i.PartsListId = partsList.Id.Value; Store.Save(i); });
                partsList.NumberOfItems = items.Count;
            }

            return partsList;
        }

        public IList<PartsListValidationItemDto> ValidateDevicesWithNode(IList<ValidationItemDto> deviceIds, int nodeId, bool expandDeviceGroups)
        {
            var items = deviceIds.Select(v => new PartsListItemDto
            {
                DeviceId = v.LanvoliaId ?? Store.All<DeviceDto>().FirstOrDefault(d => string.Equals(d.ArticleNumber, v.ArticleNumber, StringComparison.OrdinalIgnoreCase) && string.Equals(d.ManufacturerName, v.ManufacturerName, StringComparison.OrdinalIgnoreCase))?.Id,
                ImportArticleNumber = v.ArticleNumber, ImportManufacturerName = v.ManufacturerName, ImportArticleType = v.ArticleType, ImportLanvoliaId = v.LanvoliaId?.ToString(), DeviceCount = 1,
            });
            return Validate(items, ApprovedAt(nodeId), ApprovingNodes(nodeId)).Select((v, i) => { v.PartNumber = deviceIds[i].PartNumber; return v; }).ToList();
        }

        public IList<PartsListValidationItemDto> ValidatePartsListWithDeviceList(int partsListId, int validateWithDeviceListId, bool expandDeviceGroups)
        {
            return Validate(Items(PartsList(partsListId).Id.Value), Store.Where<DeviceListItem>(("DeviceListId", validateWithDeviceListId)).Select(i => i.DeviceId).ToList(), new List<int>());
        }

        public IList<PartsListValidationItemDto> ValidatePartsListWithNode(int partsListId, int nodeId, bool expandDeviceGroups) => Validate(Items(PartsList(partsListId).Id.Value), ApprovedAt(nodeId), ApprovingNodes(nodeId));

        public IList<PartsListItemDto> GetPartsListsItemsForPartsLists(IList<int> partsListIds, bool expandDeviceGroups) => partsListIds.SelectMany(Items).ToList();

        public IList<OrderListItemDto> GetPartsListsItemsForPartsListsAsOrderList(IList<int> partsListIds, bool expandDeviceGroups) => OrderList<OrderListItemDto>(GetPartsListsItemsForPartsLists(partsListIds, expandDeviceGroups));

        public IList<OrderListValidationItemDto> ValidatePartsListWithDeviceListAsOrderList(int partsListId, int validateWithDeviceListId, bool expandDeviceGroups)
        {
            return OrderList<OrderListValidationItemDto>(ValidatePartsListWithDeviceList(partsListId, validateWithDeviceListId, expandDeviceGroups));
        }

        public IList<OrderListValidationItemDto> ValidatePartsListWithNodeAsOrderList(int partsListId, int nodeId, bool expandDeviceGroups) => OrderList<OrderListValidationItemDto>(ValidatePartsListWithNode(partsListId, nodeId, expandDeviceGroups));

        public byte[] DownloadPartsListImportTemplate(PartsListTemplateInformationDto partsListTemplateInformation) => Workbooks.Write("PartsList", ItemColumns.Keys.ToList(), new List<IList<object>>());

        /// <summary>The columns of the parts-list workbooks (template, import, export): the texts an item takes from a file, named as its properties without "Import".</summary>
        private static readonly Dictionary<string, PropertyInfo> ItemColumns = typeof(PartsListItemDto).GetProperties()
            .Where(p => p.PropertyType == typeof(string) && (p.Name.StartsWith("Import") || p.Name.StartsWith("DeviceTag")))
            .ToDictionary(p => p.Name.StartsWith("Import") ? p.Name.Substring("Import".Length) : p.Name);

        private static PartsListDto PartsList(int id) => Store.Get<PartsListDto>(id) ?? throw new ArgumentException("Unknown parts list " + id);

        private static List<PartsListItemDto> Items(int partsListId)
        {
            var items = Store.Where<PartsListItemDto>(("PartsListId", partsListId));
            int nodeId = PartsList(partsListId).NodeId;
            List<int> approved = ApprovedAt(nodeId), nodeIds = ApprovingNodes(nodeId);
            items.ForEach(i => i.ComposedDevice = i.DeviceId == null || Store.Get<DeviceDto>(i.DeviceId) == null ? null : WcfDeviceService.Composed(Store.Get<DeviceDto>(i.DeviceId)));
            items.ForEach(i => i.KindOfApproval = KindOf(i, approved, nodeIds));
            return items;
        }

        /// <summary>The node and the MFLs it is linked with: what is approved at these is approved at the node.</summary>
        private static List<int> ApprovingNodes(int nodeId) => new[] { WcfNodeService.Node(nodeId).Id.Value }.Concat(Store.Where<NodeNodeLinkDto>(("SourceNodeId", nodeId)).Select(l => l.TargetNodeId)).ToList();

        /// <summary>The devices approved at a node: linked to it, or to an MFL the node is linked with.</summary>
        private static List<int> ApprovedAt(int nodeId)
        {
            var nodeIds = ApprovingNodes(nodeId);
            return Store.All<NodeDeviceLinkDto>().Where(l => nodeIds.Contains(l.NodeId)).Select(l => l.DeviceId).Distinct().ToList();
        }

        /// <summary>How an item is approved: Device when its device is one of the approved ones, Universal when a universal approval at one of the nodes matches it, None otherwise.</summary>
        private static KindOfApprovalEnum KindOf(PartsListItemDto item, ICollection<int> approvedDeviceIds, ICollection<int> nodeIds)
        {
            if (item.DeviceId != null && approvedDeviceIds.Contains(item.DeviceId.Value))
            {
                return KindOfApprovalEnum.Device;
            }

            return Store.All<UniversalApprovalDto>().Any(u => u.ApprovedInNodeId != null && nodeIds.Contains(u.ApprovedInNodeId.Value) && WcfUniversalApprovalService.Approves(u, item)) ? KindOfApprovalEnum.Universal : KindOfApprovalEnum.None;
        }

        private static List<PartsListValidationItemDto> Validate(IEnumerable<PartsListItemDto> items, ICollection<int> approvedDeviceIds, ICollection<int> nodeIds)
        {
            return items.Select(item =>
            {
                var validation = Store.Copy<PartsListValidationItemDto>(item);
                DeviceDto device = Store.Get<DeviceDto>(item.DeviceId);
                validation.IsExisting = device != null && approvedDeviceIds.Contains(device.Id.Value);
                validation.KindOfApproval = KindOf(item, approvedDeviceIds, nodeIds);
                validation.DeviceStatus = device?.DeviceStatus ?? DeviceStatusEnum.Undefined;
                validation.HasSuccessor = device != null && Store.All<DeviceSubstitution>().Any(s => s.PredecessorId == device.Id);
                validation.HasCompareable = device != null && Store.All<DeviceComparableDto>().Any(c => c.Device?.Id == device.Id);
                validation.ComposedDevice = device == null ? null : WcfDeviceService.Composed(device);
                return validation;
            }).ToList();
        }

        /// <summary>The items as an order list: one line per device (or per manufacturer and article number when unresolved), the counts added up.</summary>
        private static List<T> OrderList<T>(IEnumerable<PartsListItemDto> items) where T : OrderListItemDto
        {
            return items.GroupBy(i => i.DeviceId?.ToString() ?? (i.ImportManufacturerName + "|" + i.ImportArticleNumber).ToUpperInvariant())
                .Select(g =>
                {
                    var line = Store.Copy<T>(g.First());
                    line.TotalDeviceCount = g.Sum(i => (i.DeviceCount ?? 1) * (i.MultiplierForPartsLists ?? 1));
                    return line;
                }).ToList();
        }
    }
}
