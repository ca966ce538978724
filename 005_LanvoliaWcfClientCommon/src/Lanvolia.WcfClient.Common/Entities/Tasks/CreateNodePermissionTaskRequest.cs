/*
 * Plain request data naming a node by id and equipment number, plus permission, principal, project
 * description and comment strings.
 */
namespace Lanvolia.WcfClient.Common.Entities.Tasks
{
    public class CreateNodePermissionTaskRequest
    {
        public string Comment { get; set; }

        public string EquipmentNumber { get; set; }

        public int NodeId { get; set; }

        public string Permission { get; set; }

        public string Principal { get; set; }

        public string ProjectDescription { get; set; }
    }
}
