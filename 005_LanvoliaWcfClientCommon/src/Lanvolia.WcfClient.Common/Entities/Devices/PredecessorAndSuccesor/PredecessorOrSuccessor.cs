/*
 * Links a device as predecessor or successor, with flags for electrical, mechanical,
 * software-interface and user-interface relations.
 */
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Entities.Devices.PredecessorAndSuccesor
{
    /// <summary>
    ///     Entity present a predecessor / successor
    /// </summary>
    public class PredecessorOrSuccessor : IBaseItem
    {
        public Device Device { get; set; }

        public int? Id { get; set; }

        /// <summary>
        /// ImageKey and Text both read through Device and throw NullReferenceException while Device
        /// is null.
        /// </summary>
        public string ImageKey => this.Device.ImageKey;

        public bool IsElectrical { get; set; }

        public bool IsMechanical { get; set; }

        public bool IsSoftwareInterface { get; set; }

        public bool IsUserInterface { get; set; }

        public string Text => this.Device.Text;
    }
}
