/*
 * A task recording a node permission request: a node and a requested node, each with a
 * multilingual name path, plus permission, principal, equipment number and project description
 * strings.
 */
namespace Lanvolia.WcfClient.Common.Entities.Tasks
{
    using AutoMapper;
    using Lanvolia.Common;

    public class RequestNodePermissionTask : Task
    {
        public string EquipmentNumber { get; set; }

        public int NodeId { get; set; }

        public MultilanguageString NodeNamePath { get; set; }

        public string Permission { get; set; }

        public string Principal { get; set; }

        public string ProjectDescription { get; set; }

        /// <summary>
        /// Kept apart from NodeId, so the node the task belongs to and the requested node can
        /// differ.
        /// </summary>
        public int RequestedNodeId { get; set; }

        public MultilanguageString RequestedNodeNamePath { get; set; }

        /// <summary>
        /// Clones to.
        /// </summary>
        /// <param name="target">The target.</param>
        public override void CloneTo(Task target)
        {
            // Throws InvalidCastException when target is another Task subtype.
            Mapper.Map(this, (RequestNodePermissionTask)target);
        }
    }
}
