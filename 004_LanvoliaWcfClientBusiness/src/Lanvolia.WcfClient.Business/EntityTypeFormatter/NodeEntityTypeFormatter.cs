/*
 * Formats a Node for a details entry. The icon key and caption are derived from the node type, the
 * Id becomes text, and the third label shows the node's name path indexed by the current data
 * language.
 */
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Business.EntityTypeFormatter
{
    internal class NodeEntityTypeFormatter : SpecificEntityTypeFormatter<Node>
    {
        public NodeEntityTypeFormatter(IApplicationContextProvider applicationContextProvider)
            : base(applicationContextProvider)
        {
        }

        public override FormattedEntityDetails GetDetails(Node entity)
        {
            // The icon key is the enum name after a prefix, e.g. "NodeTypeMfl", and only Mfl nodes
            // get "_" plus their status appended.
            var icon = "NodeType" + entity.NodeType;

            if (entity.NodeType == NodeType.Mfl)
            {
                icon += "_" + entity.NodeStatus;
            }

            // A null NodeNamePath gives an empty third label instead of being indexed.
            return new FormattedEntityDetails
            {
                Label1IconKey = icon,
                Label1Text = "NodeType" + entity.NodeType,
                Label2Text = entity.Id == null ? string.Empty : entity.Id.ToString(),
                Label3Text = entity.NodeNamePath == null ? string.Empty : entity.NodeNamePath[CurrentDataLanguage],
                Label3ToolTip = "TooltipText_NodeNamePath",
            };
        }
    }
}
