using System.Diagnostics;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Entities.Userrights
{
    ///<summary>         
    ///User Permission Component. Used for impression of Users in the UI
    ///</summary>
    [DebuggerDisplay("ID = {Id} Function = {Function} Node = {Node}  User = {User}")]
    public class PermissionUser : IBaseItem
    {
        ///<summary>         
        ///Default Empty Constructor
        ///</summary>
        public PermissionUser() { }

        ///<summary>         
        ///Full Constructor
        ///</summary>
        public PermissionUser(NodePermissionFunction function, User
            user, Node node)
        {

            User = user;
            Node = node;
            Function = function;
        }

        ///<summary>         
        ///Permission function of the user for the node.
        ///</summary>
        public NodePermissionFunction Function { get; set; }

        ///<summary>         
        ///Id of the permission.
        ///</summary>
        public int? Id { get; set; }

        ///<summary>         
        ///Key of icon for this permission.
        ///</summary>
        public string ImageKey
        {
            get
            {
                return "PermissionUser";
            }
        }

        ///<summary>         
        ///Node the permission belongs to.
        ///</summary>
        public Node Node { get; set; }

        ///<summary>         
        ///Is Node ID = Node.Id
        ///</summary>
        public int? NodeId
        {
            get
            {
                // NodeId, NodeText, UserId and UserText need Node and User set. The parameterless
                // constructor leaves both null, so these getters throw.
                return Node.Id;
            }
        }

        ///<summary>
        ///Is Node Text = Node.Text
        ///</summary>
        public string NodeText
        {
            get
            {
                return Node.Text;
            }
        }

        ///<summary>         
        ///Concatenates a string containing the ImageKey and the Id.
        ///</summary>
        public string Text
        {
            get
            {
                // Constant key plus id, e.g. Id 42 gives "PermissionUser42"; a null Id gives
                // "PermissionUser".
                return ImageKey + Id;
            }
        }

        ///<summary>         
        ///User the permission belongs to.
        ///</summary>
        public User User { get; set; }

        ///<summary>         
        ///Is User ID = User.Id
        ///</summary>
        public int? UserId
        {
            get
            {
                return User.Id;
            }
        }

        #region IBaseItem Members

        ///<summary>
        ///Is User = User.Text
        ///</summary>
        public string UserText
        {
            get
            {
                return User.Text;
            }
        }

        #endregion
    }
}
