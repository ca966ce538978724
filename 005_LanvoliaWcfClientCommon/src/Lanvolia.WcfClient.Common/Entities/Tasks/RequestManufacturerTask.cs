/*
 * A task carrying a manufacturer name and company data; its comment comes from the base Task.
 */
using AutoMapper;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;

namespace Lanvolia.WcfClient.Common.Entities.Tasks
{
    public class RequestManufacturerTask : Task
    {
        #region Public Properties

        public string ManufacturerName { get; set; }
        public CompanyData CompanyData { get; set; }

        #endregion Public Properties

        #region Public Methods and Operators

        /// <summary>
        /// Target must be a RequestManufacturerTask or the cast throws; the copy relies on a map
        /// for this type being set up in the static AutoMapper Mapper.
        /// </summary>
        public override void CloneTo(Task target)
        {
            Mapper.Map(this, (RequestManufacturerTask)target);
        }

        #endregion Public Methods and Operators
    }
}
