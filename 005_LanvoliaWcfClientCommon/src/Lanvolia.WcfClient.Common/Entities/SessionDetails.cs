/*
 * Records when a session started and when it expires, together with the client's debug
 * information.
 */
namespace Lanvolia.WcfClient.Common.Entities
{
    using System;
  using System.Windows;

  using Lanvolia.WcfClient.Common.Entities.Users;

  public class SessionDetails
    {
        #region Public Properties

        public ClientDebugInformation ClientDebugInformation { get; set; }

        public DateTime SessionExpiresAt { get; set; }

        public DateTime SessionStartedAt { get; set; }

        #endregion
    }
}
