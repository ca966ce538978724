/*
 * Holds users being copied or dragged, with the drag origin kept as an untyped object.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Users;

namespace Lanvolia.WcfClient.Common.Entities.Clipboard
{
    public class UsersClipboard
    {
        #region Public Properties

        public object DragSource { get; set; }

        public List<User> Users { get; set; }

        #endregion
    }
}
