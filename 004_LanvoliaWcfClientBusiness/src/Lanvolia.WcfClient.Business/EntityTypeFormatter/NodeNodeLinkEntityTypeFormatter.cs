/*
 * Builds the status-bar details for a link between two nodes: a fixed icon and label, the id, and
 * the source and target node paths in the current data language, each with a tooltip key.
 */
using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter;

namespace Lanvolia.WcfClient.Business.EntityTypeFormatter
{
    internal class NodeNodeLinkEntityTypeFormatter : SpecificEntityTypeFormatter<NodeNodeLink>
    {
        public NodeNodeLinkEntityTypeFormatter(
            IApplicationContextProvider applicationContextProvider
            )
            : base(applicationContextProvider)
        {
        }

        public override FormattedEntityDetails GetDetails(NodeNodeLink entity)
        {
            return new FormattedEntityDetails
            {
                Label1IconKey = "NodeNodeLink",
                Label1Text = @"LID_LinkedMfl",
                Label2Text = entity.Id == null ? string.Empty : entity.Id.ToString(),
                Label3Text = entity.SourceNodePath == null ? string.Empty : entity.SourceNodePath[CurrentDataLanguage],
                Label4Text = entity.TargetNodePath == null ? string.Empty : entity.TargetNodePath[CurrentDataLanguage],
                Label3ToolTip = "TooltipText_SourceNodePath",
                Label4ToolTip = "TooltipText_TargetNodePath"
            };
        }
    }
}
