namespace Lanvolia.WcfClient.Business.Mapping
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using AutoMapper;
	using Common;
	using Common.Attributes;
	using Common.Entities.Attributes;
	using Common.Entities.CatalogArticles;
	using Common.Entities.Devices;
	using Common.Entities.NodeLinks;
	using Common.Entities.Nodes;
	using Common.Entities.SapPackages;
	using Common.Entities.UniversalApprovals;
	using Common.Enums;
	using Lanvolia.Common;
	using Evlevel.Common.Extensions;
	using WcfDto.Dtos;
	using WcfDto.Dtos.Attributes;
	using ImportedNodeResult = Common.Entities.Nodes.ImportedNodeResult;
	using NodesImporterResult = Common.Entities.Nodes.NodesImporterResult;

	public static partial class MappingConfig
	{
		#region Methods

		private static void RegisterCatalogArticleMapping()
		{
			Mapper.CreateMap<CatalogArticleDto, CatalogArticle>()
			      .ForMember(a => a.Properties, c => c.Ignore())
				  .AfterMap((dto, catalogArticle) =>
					  {
						  var target = Mapper.Map<List<CatalogArticlePropertyDto>, List<CatalogArticleProperty>>(dto.Properties);

						  target.ForEach(p =>
							  {
								  var sourceProperty = catalogArticle.Properties.Single(x => x.PropertyDefinitionId == p.PropertyDefinitionId);
								  SetPropertyValue(p, sourceProperty);
								  sourceProperty.Id = p.Id;
								  sourceProperty.CatalogArticleId = p.CatalogArticleId;
							  });
					  })
			      .AfterMap((s, t) => { t.Description = new MultilanguageString(s.Description); })
			      .AfterMap((s, t) => { t.Denomination = new MultilanguageString(s.Denomination); })
			      .AfterMap((s, t) => { t.Remark = new MultilanguageString(s.Remark); });

			Mapper.CreateMap<CatalogArticle, CatalogArticleDto>()
			      .ForMember(a => a.Properties, c => c.Ignore())
					.AfterMap((catalogArticle, dto) =>
						{
							dto.Properties = Mapper.Map<List<CatalogArticleProperty>, List<CatalogArticlePropertyDto>>(catalogArticle.Properties.Where(p => p.DisplayValue != null).ToList());
						});

			Mapper.CreateMap<CatalogArticleImportAnalyzationResultDto, CatalogArticleImportAnalyzationResult>();

			CreateMapAndReverseMap<CatalogArticle, CatalogArticleDto>();
			CreateMapAndReverseMap<CatalogArticleImportSettings, CatalogArticleImportSettingsDto>();
			CreateMapAndReverseMap<CatalogArticleTemplateInformation, CatalogArticleTemplateInformationDto>();

			Mapper.CreateMap<CatalogArticleProperty, CatalogArticlePropertyDto>()
					.Include<CatalogArticleStringProperty, CatalogArticleStringPropertyDto>()
					.Include<CatalogArticleNumberProperty, CatalogArticleNumberPropertyDto>()
					.Include<CatalogArticleVirtualProperty, CatalogArticleVirtualPropertyDto>();
			Mapper.CreateMap<CatalogArticlePropertyDto, CatalogArticleProperty>()
					.Include<CatalogArticleStringPropertyDto, CatalogArticleStringProperty>()
					.Include<CatalogArticleNumberPropertyDto, CatalogArticleNumberProperty>()
					.Include<CatalogArticleVirtualPropertyDto, CatalogArticleVirtualProperty>();

			CreateMapAndReverseMap<CatalogArticleStringPropertyDto, CatalogArticleStringProperty>();
			CreateMapAndReverseMap<CatalogArticleNumberPropertyDto, CatalogArticleNumberProperty>();
			CreateMapAndReverseMap<CatalogArticleVirtualPropertyDto, CatalogArticleVirtualProperty>();

			Mapper.CreateMap<CatalogArticlePropertyDefinition, CatalogArticlePropertyDefinitionDto>();
			Mapper.CreateMap<CatalogArticlePropertyDefinitionDto, CatalogArticlePropertyDefinition>()
					.Include<CatalogArticleNumberPropertyDefinitionDto, CatalogArticleNumberPropertyDefinition>()
					.Include<CatalogArticleStringPropertyDefinitionDto, CatalogArticleStringPropertyDefinition>()
					.Include<CatalogArticleVirtualPropertyDefinitionDto, CatalogArticleVirtualPropertyDefinition>();

			Mapper.CreateMap<CatalogArticleNumberPropertyDefinition, CatalogArticleNumberPropertyDefinitionDto>().AfterMap((s, t) => t.DeviceClassIds = null);
			Mapper.CreateMap<CatalogArticleNumberPropertyDefinitionDto, CatalogArticleNumberPropertyDefinition>().AfterMap((s, t) => t.FormatType = CatalogArticlePropertyDefinitionFormatType.Number);

			Mapper.CreateMap<CatalogArticleStringPropertyDefinition, CatalogArticleStringPropertyDefinitionDto>().AfterMap((s, t) => t.DeviceClassIds = null);
			Mapper.CreateMap<CatalogArticleStringPropertyDefinitionDto, CatalogArticleStringPropertyDefinition>().AfterMap((s, t) => t.FormatType = CatalogArticlePropertyDefinitionFormatType.String);

			Mapper.CreateMap<CatalogArticleVirtualPropertyDefinition, CatalogArticleVirtualPropertyDefinitionDto>().AfterMap((s, t) => t.DeviceClassIds = null);
			Mapper.CreateMap<CatalogArticleVirtualPropertyDefinitionDto, CatalogArticleVirtualPropertyDefinition>().AfterMap((s, t) => t.FormatType = CatalogArticlePropertyDefinitionFormatType.Virtual);
		}

		private static void SetPropertyValue(CatalogArticleProperty fromProperty, CatalogArticleProperty toProperty)
		{
			var stringProperty = fromProperty as CatalogArticleStringProperty;
			if (stringProperty != null)
			{
				((CatalogArticleStringProperty)toProperty).PropertyValue = stringProperty.PropertyValue;
				return;
			}

			var numberProperty = fromProperty as CatalogArticleNumberProperty;
			if (numberProperty != null)
			{
				((CatalogArticleNumberProperty)toProperty).PropertyValue = numberProperty.PropertyValue;
				return;
			}

			var virtualProperty = fromProperty as CatalogArticleVirtualProperty;
			if (virtualProperty != null)
			{
				((CatalogArticleVirtualProperty)toProperty).PropertyValue = virtualProperty.PropertyValue;
				return;
			}

			throw new InvalidOperationException("Unknown CatalogArticleProperty.");
		}

		private static void RegisterMultilanguageStringMapping()
		{
			Mapper.CreateMap<string, MultilanguageString>().ConvertUsing(s => new MultilanguageString(s));
			Mapper.CreateMap<MultilanguageString, string>().ConvertUsing(m => m?.Xml() ?? string.Empty);
		}

		private static void RegisterNodeDeviceLinkHistoryMapping()
		{
			Mapper.CreateMap<ComposedDeviceDto, NodeDeviceLinkHistoryActionEntryForNode>();
			Mapper.CreateMap<DeviceDto, NodeDeviceLinkHistoryActionEntryForNode>();

			Mapper.CreateMap<ComposedDeviceDto, NodeDeviceLinkHistoryActionEntryWithDevice>();
			Mapper.CreateMap<NodeDeviceLinkHistoryActionEntryWithDevice, UniversalApproval>().AfterMap((s, d) =>
				{
					d.Denomination = s.Denomination["de"];
					d.Description = s.Description["de"];
					d.Remark = (MultilanguageString)s.Remark["de"];
				});

			Mapper.CreateMap<NodeDeviceLinkHistoryActionEntryDto, NodeDeviceLinkHistoryActionEntryWithDevice>()
			      .ConstructUsing(s => Mapper.Map<ComposedDeviceDto, NodeDeviceLinkHistoryActionEntryWithDevice>(s.ComposedDevice))
			      .AfterMap((s, d) => Mapper.Map(s.ComposedDevice.Device, (Device)d));
			Mapper.CreateMap<UniversalApprovalHistoryActionEntryDto, NodeDeviceLinkHistoryActionEntryWithDevice>().AfterMap((dto, ndlhaewd) =>
					{
						Mapper.Map(dto.UniversalApproval, (Device)ndlhaewd);
						ndlhaewd.ApprovedInNodeId = dto.UniversalApproval.ApprovedInNodeId;
						ndlhaewd.AdditionallyApproveByArticleNumberAndArticleType = dto.UniversalApproval.AdditionallyApproveByArticleNumberAndArticleType;
						ndlhaewd.ReferenceUniversalApprovalId = dto.UniversalApproval.ReferenceUniversalApprovalId;
						ndlhaewd.IsRegexPattern = dto.UniversalApproval.IsRegexPattern;
						ndlhaewd.ApprovedInNodePermissionsForCurrentUser = ndlhaewd.ApprovedInNodePermissionsForCurrentUser.EmptyListIfNull();
					});

			Mapper.CreateMap<Device, NodeDeviceLinkHistoryActionEntryWithDevice>();
			Mapper.CreateMap<Device, NodeDeviceLinkHistoryActionEntryForNode>();

			Mapper.CreateMap<NodeDeviceLinkHistoryActionEntryDto, NodeDeviceLinkHistoryActionEntryForNode>()
				  .AfterMap((s, d) => Mapper.Map(s.ComposedDevice.Device, (ComposedDevice)d));
			Mapper.CreateMap<NodeDeviceLinkHistoryActionEntryDto, NodeDeviceLinkHistoryActionEntry>();

			Mapper.CreateMap<UniversalApprovalHistoryActionEntryDto, NodeDeviceLinkHistoryActionEntryForNode>();
			Mapper.CreateMap<UniversalApprovalHistoryActionEntryDto, NodeDeviceLinkHistoryActionEntry>();

			Mapper.CreateMap<NodeDeviceLinkHistoryActionEntryForNodeDto, List<NodeDeviceLinkHistoryActionEntryForNode>>()
				.ConstructUsing(s => {
					List<NodeDeviceLinkHistoryActionEntryForNode> parmList = MapDevicesToNodeDeviceLinkHistoryActionEntryForNode(s);
					parmList.AddRange(MapUniversalApprovalsToNodeDeviceLinkHistoryActionEntryForNode(s));
					return parmList;
				});
		}

		private static void RegisterNodeMapping()
		{
			Mapper.CreateMap<Node, NodeDto>();
			Mapper.CreateMap<NodeDto, Node>().AfterMap((s, d) => { if (d != null) { d.NodePermissionsForCurrentUser = d.NodePermissionsForCurrentUser.EmptyListIfNull(); } });

			CreateMapAndReverseMap<NodeNodeLink, NodeNodeLinkDto>();
			CreateMapAndReverseMap<NodeDeviceLink, NodeDeviceLinkDto>();

			CreateMapAndReverseMap<NodesImporterResultDto, NodesImporterResult>();
			CreateMapAndReverseMap<ImportedNodeResultDto, ImportedNodeResult>();
		}

		#endregion
	}
}
