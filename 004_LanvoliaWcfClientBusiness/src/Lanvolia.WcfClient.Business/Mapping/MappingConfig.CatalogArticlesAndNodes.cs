/*
 * Registers AutoMapper maps between the WCF DTOs and the business entities for catalog articles
 * with their typed properties and property definitions, multilanguage strings, node device link
 * history entries and nodes. Each Register method adds its maps to the configuration expression it
 * is given. Several maps finish their work in AfterMap or ConstructUsing callbacks that call the
 * static Mapper again, so those nested maps run when an object is mapped, not when the
 * configuration is built. Catalog article property values are copied by PropertyDefinitionId into
 * the destination's existing property objects through SetPropertyValue.
 */
namespace Lanvolia.WcfClient.Business.Mapping
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using AutoMapper;
	using Common;
	using Common.Entities.CatalogArticles;
	using Common.Entities.Devices;
	using Common.Entities.NodeLinks;
	using Common.Entities.Nodes;
	using Common.Entities.UniversalApprovals;
	using Common.Enums;
	using Lanvolia.Common;
	using Evlevel.Common.Extensions;
	using WcfDto.Dtos;
	using ImportedNodeResult = Common.Entities.Nodes.ImportedNodeResult;
	using NodesImporterResult = Common.Entities.Nodes.NodesImporterResult;

	public static partial class MappingConfig
	{
		#region Methods

		private static void RegisterCatalogArticleMapping(IMapperConfigurationExpression cfg)
		{
			// Properties is ignored, so the destination keeps its own property list. The first
			// AfterMap maps the DTO properties and copies each one's value, Id and
			// CatalogArticleId into the destination property with the same PropertyDefinitionId.
			// Single throws when none or more than one destination property matches, so the
			// destination must already hold exactly one property for each incoming definition. The
			// later AfterMaps then replace Description, Denomination and Remark with new
			// MultilanguageString instances built from the DTO strings.
			cfg.CreateMap<CatalogArticleDto, CatalogArticle>()
			      .ForMember(a => a.Properties, c => c.Ignore())
				  .AfterMap((dto, catalogArticle) =>
					  {
						  // Mapping through the base property types uses the Include registrations
						  // below, so each element becomes the String, Number or Virtual entity
						  // matching its runtime DTO type.
						  var target = Mapper.Map<List<CatalogArticlePropertyDto>, List<CatalogArticleProperty>>(dto.Properties);

						  target.ForEach(p =>
							  {
								  var sourceProperty = catalogArticle.Properties.Single(x => x.PropertyDefinitionId == p.PropertyDefinitionId);
								  SetPropertyValue(p, sourceProperty);
								  // Only the value, Id and CatalogArticleId are copied; all other
								  // members of the existing destination property stay as they
								  // were.
								  sourceProperty.Id = p.Id;
								  sourceProperty.CatalogArticleId = p.CatalogArticleId;
							  });
					  })
			      .AfterMap((s, t) => { t.Description = new MultilanguageString(s.Description); })
			      .AfterMap((s, t) => { t.Denomination = new MultilanguageString(s.Denomination); })
			      .AfterMap((s, t) => { t.Remark = new MultilanguageString(s.Remark); });

			cfg.CreateMap<CatalogArticle, CatalogArticleDto>()
			      .ForMember(a => a.Properties, c => c.Ignore())
					.AfterMap((catalogArticle, dto) =>
						{
							// Only properties with a non-null DisplayValue are sent. For example,
							// an article with three properties, one of which has a null
							// DisplayValue, yields a DTO with two properties.
							dto.Properties = Mapper.Map<List<CatalogArticleProperty>, List<CatalogArticlePropertyDto>>(catalogArticle.Properties.Where(p => p.DisplayValue != null).ToList());
						});

			cfg.CreateMap<CatalogArticleImportAnalyzationResultDto, CatalogArticleImportAnalyzationResult>();

			CreateMapAndReverseMap<CatalogArticleImportSettings, CatalogArticleImportSettingsDto>(cfg);
			CreateMapAndReverseMap<CatalogArticleTemplateInformation, CatalogArticleTemplateInformationDto>(cfg);

			// Include makes this base map dispatch on the runtime subtype, and the concrete maps
			// it relies on are registered right after.
			cfg.CreateMap<CatalogArticleProperty, CatalogArticlePropertyDto>()
					.Include<CatalogArticleStringProperty, CatalogArticleStringPropertyDto>()
					.Include<CatalogArticleNumberProperty, CatalogArticleNumberPropertyDto>()
					.Include<CatalogArticleVirtualProperty, CatalogArticleVirtualPropertyDto>();
			cfg.CreateMap<CatalogArticlePropertyDto, CatalogArticleProperty>()
					.Include<CatalogArticleStringPropertyDto, CatalogArticleStringProperty>()
					.Include<CatalogArticleNumberPropertyDto, CatalogArticleNumberProperty>()
					.Include<CatalogArticleVirtualPropertyDto, CatalogArticleVirtualProperty>();

			CreateMapAndReverseMap<CatalogArticleStringPropertyDto, CatalogArticleStringProperty>(cfg);
			CreateMapAndReverseMap<CatalogArticleNumberPropertyDto, CatalogArticleNumberProperty>(cfg);
			CreateMapAndReverseMap<CatalogArticleVirtualPropertyDto, CatalogArticleVirtualProperty>(cfg);

			cfg.CreateMap<CatalogArticlePropertyDefinition, CatalogArticlePropertyDefinitionDto>();
			cfg.CreateMap<CatalogArticlePropertyDefinitionDto, CatalogArticlePropertyDefinition>()
					.Include<CatalogArticleNumberPropertyDefinitionDto, CatalogArticleNumberPropertyDefinition>()
					.Include<CatalogArticleStringPropertyDefinitionDto, CatalogArticleStringPropertyDefinition>()
					.Include<CatalogArticleVirtualPropertyDefinitionDto, CatalogArticleVirtualPropertyDefinition>();

			// Outgoing definition DTOs always get DeviceClassIds set to null, whatever the entity
			// held.
			cfg.CreateMap<CatalogArticleNumberPropertyDefinition, CatalogArticleNumberPropertyDefinitionDto>().AfterMap((s, t) => t.DeviceClassIds = null);
			// FormatType is set from the concrete DTO type after mapping and overrides any mapped
			// value, so a number definition DTO always yields FormatType Number.
			cfg.CreateMap<CatalogArticleNumberPropertyDefinitionDto, CatalogArticleNumberPropertyDefinition>().AfterMap((s, t) => t.FormatType = CatalogArticlePropertyDefinitionFormatType.Number);

			cfg.CreateMap<CatalogArticleStringPropertyDefinition, CatalogArticleStringPropertyDefinitionDto>().AfterMap((s, t) => t.DeviceClassIds = null);
			cfg.CreateMap<CatalogArticleStringPropertyDefinitionDto, CatalogArticleStringPropertyDefinition>().AfterMap((s, t) => t.FormatType = CatalogArticlePropertyDefinitionFormatType.String);

			cfg.CreateMap<CatalogArticleVirtualPropertyDefinition, CatalogArticleVirtualPropertyDefinitionDto>().AfterMap((s, t) => t.DeviceClassIds = null);
			cfg.CreateMap<CatalogArticleVirtualPropertyDefinitionDto, CatalogArticleVirtualPropertyDefinition>().AfterMap((s, t) => t.FormatType = CatalogArticlePropertyDefinitionFormatType.Virtual);
		}

		/// <summary>
		/// Copies PropertyValue between two properties of the same concrete kind, testing string,
		/// number and virtual in that order. The target is cast to the source's type, so a target
		/// of a different kind throws InvalidCastException. A null source, or one of none of the
		/// three kinds, reaches the InvalidOperationException.
		/// </summary>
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

		private static void RegisterMultilanguageStringMapping(IMapperConfigurationExpression cfg)
		{
			// A plain string is wrapped in a new MultilanguageString.
			cfg.CreateMap<string, MultilanguageString>().ConvertUsing(s => new MultilanguageString(s));
			// The reverse map serializes through Xml(), and a null MultilanguageString becomes an
			// empty string instead of null.
			cfg.CreateMap<MultilanguageString, string>().ConvertUsing((m, d) => m?.Xml() ?? string.Empty);
		}

		private static void RegisterNodeDeviceLinkHistoryMapping(IMapperConfigurationExpression cfg)
		{
			cfg.CreateMap<ComposedDeviceDto, NodeDeviceLinkHistoryActionEntryForNode>();
			cfg.CreateMap<DeviceDto, NodeDeviceLinkHistoryActionEntryForNode>();

			cfg.CreateMap<ComposedDeviceDto, NodeDeviceLinkHistoryActionEntryWithDevice>();
			cfg.CreateMap<NodeDeviceLinkHistoryActionEntryWithDevice, UniversalApproval>().AfterMap((s, d) =>
				{
					// Only the "de" entries of Denomination and Description are taken, and
					// Remark's "de" entry is cast back to a MultilanguageString.
					d.Denomination = s.Denomination["de"];
					d.Description = s.Description["de"];
					d.Remark = (MultilanguageString)s.Remark["de"];
				});

			// The destination is built by mapping the nested ComposedDevice. The AfterMap then
			// maps its Device onto the same object through the Device base type, so the entry
			// carries both the composed device members and the device members.
			cfg.CreateMap<NodeDeviceLinkHistoryActionEntryDto, NodeDeviceLinkHistoryActionEntryWithDevice>()
			      .ConstructUsing(s => Mapper.Map<ComposedDeviceDto, NodeDeviceLinkHistoryActionEntryWithDevice>(s.ComposedDevice))
			      .AfterMap((s, d) => Mapper.Map(s.ComposedDevice.Device, (Device)d));
			// The approval's device members are mapped onto the entry's Device part. Four
			// approval-specific members are then copied by hand, and the permissions list is
			// passed through EmptyListIfNull.
			cfg.CreateMap<UniversalApprovalHistoryActionEntryDto, NodeDeviceLinkHistoryActionEntryWithDevice>().AfterMap((dto, ndlhaewd) =>
					{
						Mapper.Map(dto.UniversalApproval, (Device)ndlhaewd);
						ndlhaewd.ApprovedInNodeId = dto.UniversalApproval.ApprovedInNodeId;
						ndlhaewd.AdditionallyApproveByArticleNumberAndArticleType = dto.UniversalApproval.AdditionallyApproveByArticleNumberAndArticleType;
						ndlhaewd.ReferenceUniversalApprovalId = dto.UniversalApproval.ReferenceUniversalApprovalId;
						ndlhaewd.IsRegexPattern = dto.UniversalApproval.IsRegexPattern;
						ndlhaewd.ApprovedInNodePermissionsForCurrentUser = ndlhaewd.ApprovedInNodePermissionsForCurrentUser.EmptyListIfNull();
					});

			cfg.CreateMap<Device, NodeDeviceLinkHistoryActionEntryWithDevice>();
			cfg.CreateMap<Device, NodeDeviceLinkHistoryActionEntryForNode>();

			// After the member-wise map, the nested Device is mapped onto the entry viewed as a
			// ComposedDevice.
			cfg.CreateMap<NodeDeviceLinkHistoryActionEntryDto, NodeDeviceLinkHistoryActionEntryForNode>()
				  .AfterMap((s, d) => Mapper.Map(s.ComposedDevice.Device, (ComposedDevice)d));
			cfg.CreateMap<NodeDeviceLinkHistoryActionEntryDto, NodeDeviceLinkHistoryActionEntry>();

			cfg.CreateMap<UniversalApprovalHistoryActionEntryDto, NodeDeviceLinkHistoryActionEntryForNode>();
			cfg.CreateMap<UniversalApprovalHistoryActionEntryDto, NodeDeviceLinkHistoryActionEntry>();

			// The whole list is built in ConstructUsing. Entries derived from the devices come
			// first, and entries derived from universal approvals are appended after them.
			cfg.CreateMap<NodeDeviceLinkHistoryActionEntryForNodeDto, List<NodeDeviceLinkHistoryActionEntryForNode>>()
				.ConstructUsing((s, context) => {
					List<NodeDeviceLinkHistoryActionEntryForNode> parmList = MapDevicesToNodeDeviceLinkHistoryActionEntryForNode(s);
					parmList.AddRange(MapUniversalApprovalsToNodeDeviceLinkHistoryActionEntryForNode(s));
					return parmList;
				});
		}

		private static void RegisterNodeMapping(IMapperConfigurationExpression cfg)
		{
			cfg.CreateMap<Node, NodeDto>();
			// The null check guards the AfterMap, and every mapped node has its permissions list
			// passed through EmptyListIfNull.
			cfg.CreateMap<NodeDto, Node>().AfterMap((s, d) => { if (d != null) { d.NodePermissionsForCurrentUser = d.NodePermissionsForCurrentUser.EmptyListIfNull(); } });

			CreateMapAndReverseMap<NodeNodeLink, NodeNodeLinkDto>(cfg);
			CreateMapAndReverseMap<NodeDeviceLink, NodeDeviceLinkDto>(cfg);

			CreateMapAndReverseMap<NodesImporterResultDto, NodesImporterResult>(cfg);
			CreateMapAndReverseMap<ImportedNodeResultDto, ImportedNodeResult>(cfg);
		}

		#endregion
	}
}
