/*
 * Part of the mapping setup: a reusable member option that fills a destination member from an
 * order list item's universal approval id.
 */
using AutoMapper;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.Business.Mapping
{
    public static partial class MappingConfig
    {
        private static void FillEntityApproved<TDestination, TMember>(IMemberConfigurationExpression<OrderListItemDto, TDestination, TMember> opt)
        {
            // Id 42 maps to "<42>", and a missing id maps to an empty string.
            opt.MapFrom(x => x.UniversalApprovalId.HasValue ? "<" + x.UniversalApprovalId.Value + ">" : string.Empty);
        }
    }
}
