/*
 * Converts a node's universal-approval history entries from a service DTO into client-side
 * node/device link history entries. Each entry is built by two AutoMapper passes, then given a
 * change state and the owning node's name and path.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
using Lanvolia.WcfClient.Common.Entities.Devices.DevicesImport;
using Lanvolia.WcfClient.Common.Entities.Devices.PredecessorAndSuccesor;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.Jobs.Parameters;
using Lanvolia.WcfClient.Common.Entities.Logbooks;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Entities.UniversalApprovals;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Response;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Business.Mapping
{
    public static partial class MappingConfig
    {
        private static List<NodeDeviceLinkHistoryActionEntryForNode> MapUniversalApprovalsToNodeDeviceLinkHistoryActionEntryForNode(NodeDeviceLinkHistoryActionEntryForNodeDto s)
        {
            // The result list keeps the order of the source history actions.
            var prop =
                s.NodeHistoryActions.UniversalApprovalHistoryActions.EmptyListIfNull()
                    .Select(u =>
                    {
                        // The first pass creates the entry from the history-action DTO itself.
                        var mapped =
                            Mapper.Map<UniversalApprovalHistoryActionEntryDto, NodeDeviceLinkHistoryActionEntryForNode>(u);
                        // The second pass writes the approval's fields into the same object
                        // through its Device type. It must run after the first pass, which is the
                        // one that creates the object.
                        Mapper.Map(u.UniversalApproval, (Device)mapped);
                        // The exact, case-sensitive strings "Added" and "Deleted" map to their
                        // states. Anything else, such as "added", null or "Modified", becomes
                        // Modified.
                        mapped.ChangeLogChangeState = u.ChangeLogChangeState == "Added"
                            ? MflHistoryChangeLogState.Added
                            : u.ChangeLogChangeState == "Deleted"
                                ? MflHistoryChangeLogState.Deleted
                                : MflHistoryChangeLogState.Modified;
                        // Every entry receives the same node name and path from the parent DTO's
                        // Node.
                        mapped.NodeName = s.Node.NodeName;
                        mapped.NodeNamePath = s.Node.NodeNamePath;
                        return mapped;
                    })
                    .ToList();
            return prop;
        }
    }
}
