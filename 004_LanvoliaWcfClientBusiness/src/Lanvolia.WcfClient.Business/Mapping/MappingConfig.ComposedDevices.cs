/*
 * Registers the AutoMapper maps between device and universal-approval DTOs and the client's
 * composed device entities, and the response lists that carry them. Universal approvals get their
 * own kind and status. A missing manufacturer becomes the Independent default on the way in and is
 * turned back into null on the way out. The list maps from response DTOs first build per-device
 * dictionaries of properties, node links and CAE data, then map the devices in parallel, attach
 * the matching entries and append approvals after the devices. Nested maps call the static Mapper
 * inside their lambdas, so they rely on the configuration installed by Configure.
 */
namespace Lanvolia.WcfClient.Business.Mapping
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using AutoMapper;

  using Lanvolia.Common;
  using Lanvolia.WcfClient.Common.Enums;
  using Lanvolia.WcfClient.Common.Entities;
  using Lanvolia.WcfClient.Common.Entities.Devices;
  using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
  using Lanvolia.WcfClient.Common.Entities.Devices.PredecessorAndSuccesor;
  using Lanvolia.WcfClient.Common.Entities.Documents;
  using Lanvolia.WcfClient.Common.Entities.Manufacturers;
  using Lanvolia.WcfClient.Common.Entities.Nodes;
  using Lanvolia.WcfClient.Common.Entities.NodeLinks;
  using Lanvolia.WcfClient.Common.Entities.Responses;
  using Lanvolia.WcfClient.Common.Entities.UniversalApprovals;
  using Lanvolia.WcfDto.Enums;
  using Lanvolia.WcfClient.Common.Extensions;
  using Lanvolia.WcfDto.Dtos;
  using Lanvolia.WcfDto.Dtos.Response;

  using Evlevel.Common.Extensions;

  /// <summary>
  /// Wires up the AutoMapper mappings
  /// </summary>
  public static partial class MappingConfig
  {
    /// <summary>
    /// Registers the composed device mapping.
    /// </summary>
    private static void RegisterComposedDeviceMapping(IMapperConfigurationExpression cfg)
    {
      // AfterMap runs after AutoMapper's member-by-member copy, so the assignments inside it
      // override anything that was filled in by matching names.
      cfg.CreateMap<UniversalApprovalDto, UniversalApproval>().
        AfterMap(
          (s, t) =>
            {
              t.KindOfDevice = KindOfDevice.UniversalApproval;
              t.DeviceStatus = DeviceStatus.UniversalApproval;

              // Both permission lists are replaced by their EmptyListIfNull result, the same
              // treatment the composed device maps give ManufacturerPermissionsForCurrentUser.
              t.ManufacturerPermissionsForCurrentUser = t.ManufacturerPermissionsForCurrentUser.EmptyListIfNull();
              t.ApprovedInNodePermissionsForCurrentUser = t.ApprovedInNodePermissionsForCurrentUser.EmptyListIfNull();

              // A DTO without a manufacturer is shown as the Independent default. The reverse map
              // from UniversalApproval turns that default id back into null, so a round trip
              // restores the DTO's null.
              if (s.ManufacturerId == null)
              {
                t.ManufacturerName = DefaultManufacturers.Independent.ManufacturerName;
                t.ManufacturerId = DefaultManufacturers.Independent.Id.Value;
              }

              ((Device)t).Description = new MultilanguageString(t.Description);
              ((Device)t).Denomination = new MultilanguageString(t.Denomination);

              t.Remark = s.Remark;

              // The casts above reach Device's own Description and Denomination, which receive
              // MultilanguageString values built from UniversalApproval's string members as
              // AutoMapper left them. Only after that are the string members set again from the
              // DTO.
              t.Description = s.Description;
              t.Denomination = s.Denomination;
            });

      // Same tagging and Independent fallback when the target is a plain Device. This variant does
      // not touch the permission lists or wrap anything in MultilanguageString, and it assigns
      // Description and Denomination straight from the DTO.
      cfg.CreateMap<UniversalApprovalDto, Device>().
        AfterMap(
          (s, t) =>
            {
              t.KindOfDevice = KindOfDevice.UniversalApproval;
              t.DeviceStatus = DeviceStatus.UniversalApproval;

              if (s.ManufacturerId == null)
              {
                t.ManufacturerName = DefaultManufacturers.Independent.ManufacturerName;
                t.ManufacturerId = DefaultManufacturers.Independent.Id.Value;
              }


              t.Remark = s.Remark;

              t.Description = s.Description;
              t.Denomination = s.Denomination;
            });

      // Builds one flat list with the composed devices first, in their DTO order, and the
      // universal approvals appended after them. AddRange compiles because UniversalApproval is a
      // ComposedDevice.
      cfg.CreateMap<DeviceListResponseDto, List<ComposedDevice>>()
       .ConstructUsing(
          (c, context) =>
            {
              var approvals =
                c.UniversalApprovals.EmptyListIfNull().Select(x => Mapper.Map<UniversalApprovalDto, UniversalApproval>(x)).ToList();

              var devices =
                c.Devices.EmptyListIfNull().Select(
                  x =>
                    {
                      // Each element goes through the ComposedDeviceDto map registered below.
                      return Mapper.Map<ComposedDeviceDto, ComposedDevice>(x);
                    }).ToList();

              devices.AddRange(approvals);

              return devices;
            });

      cfg.CreateMap<UniversalApproval, UniversalApprovalDto>().AfterMap(
        (s, t) =>
          {
            // Counterpart of the Independent fallback: the default id is sent as null, so the DTO
            // again carries no manufacturer.
            if (s.ManufacturerId == DefaultManufacturers.Independent.Id.Value)
            {
              t.ManufacturerId = null;
            }
          });

      // The entity is constructed from the nested DeviceDto through its own ComposedDevice map, so
      // dto.Device must be set. AfterMap then copies the text fields and maps each child
      // collection of the wrapper separately.
      cfg.CreateMap<ComposedDeviceDto, ComposedDevice>().ConstructUsing(
          c => Mapper.Map<DeviceDto, ComposedDevice>(c.Device)).AfterMap(
          (dto, device) =>
            {
              device.ManufacturerPermissionsForCurrentUser = device.ManufacturerPermissionsForCurrentUser.EmptyListIfNull();

              device.Description = dto.Device.Description;
              device.Remark = dto.Device.Remark;
              device.DeviceTypeName = dto.Device.DeviceTypeName;

              device.DeviceCaeRuplan = Mapper.Map<DeviceCaeRuplanDto, DeviceCaeRuplan>(dto.DeviceCaeRuplan);
              device.DeviceProperties = Mapper.Map<IList<DevicePropertyDto>, List<DeviceProperty>>(dto.DeviceProperties);
              device.DocumentLinks = Mapper.Map<IList<DeviceDocumentLinkDto>, List<DeviceDocumentLink>>(dto.DocumentLinks);
              device.Documents = Mapper.Map<IList<DeviceDocumentDto>, List<DeviceDocument>>(dto.Documents);
              device.NodeDeviceLinks = Mapper.Map<IList<NodeDeviceLinkDto>, List<NodeDeviceLink>>(dto.NodeDeviceLinks);
              // Successors and Comparables both end up as PredecessorOrSuccessor lists and are
              // told apart only by the property that holds them. Comparables fills Compareables.
              device.Successors = Mapper.Map<IList<DeviceSubstitutionDto>, List<PredecessorOrSuccessor>>(dto.Successors);
              device.Compareables = Mapper.Map<IList<DeviceComparableDto>, List<PredecessorOrSuccessor>>(dto.Comparables);
              // Only the group item list is passed through EmptyListIfNull after mapping; the
              // other collections keep whatever the nested maps return.
              device.DeviceGroupItems =
                Mapper.Map<IList<DeviceGroupItemDto>, List<DeviceGroupItem>>(dto.DeviceGroupItems).EmptyListIfNull();
            });

      // Reverse of the map above: the whole entity becomes the nested DeviceDto, and the child
      // collections are mapped back one by one.
      cfg.CreateMap<ComposedDevice, ComposedDeviceDto>().ConstructUsing(
        c => new ComposedDeviceDto { Device = Mapper.Map<ComposedDevice, DeviceDto>(c) }).AfterMap(
        (device, dto) =>
          {
            dto.DeviceCaeRuplan = Mapper.Map<DeviceCaeRuplan, DeviceCaeRuplanDto>(device.DeviceCaeRuplan);
            dto.DeviceProperties = Mapper.Map<IList<DeviceProperty>, List<DevicePropertyDto>>(device.DeviceProperties);
            dto.DocumentLinks = Mapper.Map<IList<DeviceDocumentLink>, List<DeviceDocumentLinkDto>>(device.DocumentLinks);
            dto.Documents = Mapper.Map<IList<DeviceDocument>, List<DeviceDocumentDto>>(device.Documents);
            dto.NodeDeviceLinks = Mapper.Map<IList<NodeDeviceLink>, List<NodeDeviceLinkDto>>(device.NodeDeviceLinks);
            // Nodes is mapped only in this direction; the DTO-to-entity map does not set it.
            dto.Nodes = Mapper.Map<IList<Node>, List<NodeDto>>(device.Nodes);
            dto.Successors = Mapper.Map<IList<PredecessorOrSuccessor>, List<DeviceSubstitutionDto>>(device.Successors);
            dto.Comparables = Mapper.Map<IList<PredecessorOrSuccessor>, List<DeviceComparableDto>>(device.Compareables);
            dto.DeviceGroupItems = Mapper.Map<IList<DeviceGroupItem>, List<DeviceGroupItemDto>>(device.DeviceGroupItems);
          });

      // Maps only the approvals of a device response and ties each one to the node it is approved
      // in.
      cfg.CreateMap<DeviceResponseDto, List<UniversalApproval>>().ConstructUsing(
           (c, context) =>
               {
                 var result =
                   c.UniversalApprovals.EmptyListIfNull().Select(x => Mapper.Map<UniversalApprovalDto, UniversalApproval>(x))
                     .ToList();


                 foreach (var approval in result)
                 {
                   // Unlike the single-approval map, the base Device texts are wrapped only when
                   // the string is non-empty. Empty ones keep the value the element map already
                   // set.
                   if (!string.IsNullOrEmpty(approval.Denomination))
                   {
                     ((Device)approval).Denomination = new MultilanguageString(approval.Denomination);
                   }

                   if (!string.IsNullOrEmpty(approval.Description))
                   {
                     ((Device)approval).Description = new MultilanguageString(approval.Description);
                   }

                   approval.KindOfDevice = KindOfDevice.UniversalApproval;
                   approval.DeviceStatus = DeviceStatus.UniversalApproval;

                   // Both ids are needed to build the node link below. A single approval that
                   // lacks either one throws and discards the whole list.
                   if (!approval.Id.HasValue)
                   {
                     throw new InvalidOperationException();
                   }

                   if (!approval.ApprovedInNodeId.HasValue)
                   {
                     throw new InvalidOperationException();
                   }

                   // Each approval gets a stub Node holding only ApprovedInNodeId, plus a link
                   // from its own Id to that node. Nodes and NodeDeviceLinks must already be
                   // non-null lists for Add to work.
                   approval.Nodes.Add(new Node { Id = approval.ApprovedInNodeId });
                   approval.NodeDeviceLinks.Add(
                     new NodeDeviceLink { DeviceId = approval.Id.Value, NodeId = approval.ApprovedInNodeId.Value });

                 }

               return result;
               });

      cfg.CreateMap<DeviceResponseDto, List<ComposedDevice>>().ConstructUsing(
             (c, context) =>
               {
                 // Groups the device properties by DeviceId once, so that each device can later
                 // look up its own list. For example, properties for devices 5, 5 and 7 give {5:
                 // two items, 7: one item}.
                 var dictDeviceProperties =
                   c.DeviceProperties.EmptyListIfNull().GroupBy(x => x.DeviceId).ToDictionary(
                     x => x.Key,
                     x => x.ToList().Map<DevicePropertyDto, DeviceProperty>().ToList());

                 var dictNodeDeviceLinks =
                   c.NodeDeviceLinks.EmptyListIfNull().GroupBy(x => x.DeviceId).ToDictionary(
                     x => x.Key,
                     x => x.ToList().Map<NodeDeviceLinkDto, NodeDeviceLink>().ToList());

                 // CAE data is keyed by its own Id, which is matched against the device Id below.
                 // ToDictionary throws if two entries share an Id.
                 var dictDeviceCaeData =
                   c.DeviceCaeData.EmptyListIfNull().ToDictionary(x => x.Id, Mapper.Map<DeviceCaeRuplanDto, DeviceCaeRuplan>);


                 var approvals =
                  c.UniversalApprovals.EmptyListIfNull().Select(x => Mapper.Map<UniversalApprovalDto, UniversalApproval>(x))
                    .ToList();

                 // AsOrdered keeps the result in the order of c.Devices even though the elements
                 // are mapped in parallel. The lambda only reads the dictionaries built
                 // beforehand.
                 var result = c.Devices.EmptyListIfNull().AsParallel().AsOrdered().Select(
                   x =>
                     {
                       var dev = Mapper.Map<DeviceDto, ComposedDevice>(x);

                       // A device with IsDeviceGroup set becomes a DeviceGroup; any other device
                       // becomes a Device.
                       dev.KindOfDevice = x.IsDeviceGroup
                                            ? KindOfDevice.DeviceGroup
                                            : KindOfDevice.Device;

                       dev.ManufacturerPermissionsForCurrentUser = dev.ManufacturerPermissionsForCurrentUser.EmptyListIfNull();

                       dev.Description = x.Description;
                       dev.Remark = x.Remark;
                       dev.DeviceTypeName = x.DeviceTypeName;

                       DeviceCaeRuplan camData;

                       // Id.Value throws if the mapped device has no Id.
                       var devId = dev.Id.Value;
                       // A device with no entry in a dictionary keeps what the element map
                       // assigned. In the example above, device 9 would receive no properties from
                       // this step.
                       if (dictDeviceCaeData.TryGetValue(devId, out camData))
                       {
                         dev.DeviceCaeRuplan = camData;
                       }

                       List<DeviceProperty> properties;
                       if (dictDeviceProperties.TryGetValue(dev.Id.Value, out properties))
                       {
                         dev.DeviceProperties = properties;
                       }

                       List<NodeDeviceLink> links;
                       if (dictNodeDeviceLinks.TryGetValue(dev.Id.Value, out links))
                       {
                         dev.NodeDeviceLinks = links;
                       }

                       return dev;
                     }).ToList();


                 // Approvals come last, after all devices.
                 result.AddRange(approvals);
                 return result;
            });


      // The wrapper's Device is the source DeviceDto object itself, not a new instance.
      cfg.CreateMap<DeviceDto, ComposedDeviceDto>().ConstructUsing(c => new ComposedDeviceDto { Device = c });

      // DTO-side twin of the composed device list map. It uses the same grouping and lookups, but
      // everything stays a DTO: items go through same-type maps, no KindOfDevice is set and no
      // approvals are appended.
      cfg.CreateMap<DeviceResponseDto, List<ComposedDeviceDto>>().ConstructUsing(
              (c, context) =>
                {
                  var dictDeviceProperties =
                    c.DeviceProperties.EmptyListIfNull().GroupBy(x => x.DeviceId).ToDictionary(
                      x => x.Key,
                      x => x.ToList().Map<DevicePropertyDto, DevicePropertyDto>().ToList());
                  
                  var dictNodeDeviceLinks =
                    c.NodeDeviceLinks.EmptyListIfNull().GroupBy(x => x.DeviceId).ToDictionary(
                      x => x.Key,
                      x => x.ToList().Map<NodeDeviceLinkDto, NodeDeviceLinkDto>().ToList());

                  var dictDeviceCaeData =
                    c.DeviceCaeData.EmptyListIfNull().ToDictionary(x => x.Id, Mapper.Map<DeviceCaeRuplanDto, DeviceCaeRuplanDto>);
                  
                  var result = c.Devices.EmptyListIfNull().AsParallel().AsOrdered().Select(
                    x =>
                      {
                        // Uses the wrapper map above, so dev.Device refers to x.
                        var dev = Mapper.Map<DeviceDto,ComposedDeviceDto>(x);
                        
                        dev.Device.ManufacturerPermissionsForCurrentUser = dev.Device.ManufacturerPermissionsForCurrentUser.EmptyListIfNull();

                        dev.Device.Description = x.Description;
                        dev.Device.Remark = x.Remark;
                        dev.Device.DeviceTypeName = x.DeviceTypeName;

                        DeviceCaeRuplanDto camData;

                        if (dictDeviceCaeData.TryGetValue(dev.Device.Id.Value, out camData))
                        {
                          dev.DeviceCaeRuplan = camData;
                        }

                        List<DevicePropertyDto> properties;
                        if (dictDeviceProperties.TryGetValue(dev.Device.Id.Value, out properties))
                        {
                          dev.DeviceProperties = properties;
                        }

                        List<NodeDeviceLinkDto> links;
                        if (dictNodeDeviceLinks.TryGetValue(dev.Device.Id.Value, out links))
                        {
                          dev.NodeDeviceLinks = links;
                        }

                        return dev;
                      }).ToList();

                   return result;
                });




      cfg.CreateMap<AddComposedDeviceInformationResponseDto, AddComposedDeviceInformationResponse>();

      // ComposedDevice is excluded from the automatic member copy, so the mapper leaves it at its
      // default.
      cfg.CreateMap<EditComposedDeviceInformationResponseDto, EditComposedDeviceInformationResponse>().ForMember(
        dest => dest.ComposedDevice,
        m => m.Ignore());
    }
  }
}
