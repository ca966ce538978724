// Stand-in of the Lanvolia server: IWcfRuplanService over the in-memory Store; calls belong to the Session's user.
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
    public class WcfRuplanService : IWcfRuplanService
    {
        public RuplanExportResponseDto Export(RuplanExportRequestDto dto)
        {
            // The RUPLAN data file holds one article per line (manufacturer;article number;...); the answer adds the Lanvolia id and approval of each.
            NodeDto mfl = Store.All<NodeDto>().FirstOrDefault(n => n.Id.ToString() == dto.MflKey || string.Equals(WcfNodeService.InLanguage(n.NodeName, Session.DataLanguage), dto.MflKey, StringComparison.OrdinalIgnoreCase));
            var approved = mfl == null ? new List<int>() : Store.Where<NodeDeviceLinkDto>(("NodeId", mfl.Id)).Select(l => l.DeviceId).ToList();
            var lines = System.Text.Encoding.UTF8.GetString(dto.DataFileBuffer ?? new byte[0]).Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            var info = new List<string>();
            var result = lines.Select(line =>
            {
                string[] fields = line.Split(';');
                DeviceDto device = fields.Length < 2 ? null : Store.All<DeviceDto>().FirstOrDefault(d => string.Equals(d.ManufacturerName, fields[0].Trim(), StringComparison.OrdinalIgnoreCase) && string.Equals(d.ArticleNumber, fields[1].Trim(), StringComparison.OrdinalIgnoreCase));
                if (device == null || !approved.Contains(device.Id.Value))
                {
                    info.Add(line + (device == null ? ";unknown" : ";not approved"));
                }

                return line + ";" + (device?.Id.ToString() ?? string.Empty) + ";" + (device != null && approved.Contains(device.Id.Value) ? "approved" : string.Empty);
            }).ToList();
            if (dto.CreatePartsList && mfl != null)
            {
                new WcfPartsListService().SavePartsList(new PartsListDto
                {
                    NodeId = mfl.Id.Value, PartsListName = dto.PartsListName, PartsListType = dto.ExportMode == RuplanExportModeEnum.OrderList ? PartsListTypeEnum.RuplanOrderList : PartsListTypeEnum.RuplanPartsList,
                    ProjectName = dto.ProjectName, ProjectNumber = dto.ProjectNumber, InventoryNumber = dto.InventoryNumber, PlantName = dto.PlantName, PlantNumber = dto.PlantNumber, PlantCategory = dto.PlantCategory,
                    Description = dto.Description, IsLocked = dto.IsLocked, IsFluidic = dto.ContainsFluidic, IsElectrical = true,
                    PartsListItems = lines.Select(l => l.Split(';')).Where(f => f.Length >= 2).Select(f => new PartsListItemDto { ImportManufacturerName = f[0].Trim(), ImportArticleNumber = f[1].Trim(), DeviceCount = 1, DeviceId = Store.All<DeviceDto>().FirstOrDefault(d => string.Equals(d.ArticleNumber, f[1].Trim(), StringComparison.OrdinalIgnoreCase))?.Id }).ToList(),
                });
            }

            var encoding = System.Text.Encoding.UTF8;
            return new RuplanExportResponseDto { DataFileBuffer = encoding.GetBytes(string.Join(Environment.NewLine, result)), InfoFileBuffer1 = encoding.GetBytes(string.Join(Environment.NewLine, info)), InfoFileBuffer2 = new byte[0] };
        }
    }
}
