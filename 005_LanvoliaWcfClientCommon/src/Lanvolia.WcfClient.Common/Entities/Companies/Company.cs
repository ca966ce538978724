using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Interfaces;
using AutoMapper;

namespace Lanvolia.WcfClient.Common.Entities.Companies
{
    /// <summary>
    ///     This class refers to a company
    /// </summary>
    public class Company : IBaseItem, ICloneable<Company>
    {
        #region Public Properties

        public int? Id { get; set; }

        /// <summary>
        ///     Name of a company
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        ///     Indicates whether the company is an OEM or not
        /// </summary>
        public bool IsOEM { get; set; }

        /// <summary>
        ///     Indicates whether the company is an supplier or not
        /// </summary>
        public bool IsSupplier { get; set; }

        /// <summary>
        ///     Indicates whether the company is a manufacturer or not
        /// </summary>
        public bool IsManufacturer { get; set; }

        public bool IsVisibleToAllUsers { get; set; }

        public List<User> Employees { get; set; }

        /// <summary>
        /// Always empty, so companies never carry an image key.
        /// </summary>
        public string ImageKey
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The display text is the company name and is null when the name is unset.
        /// </summary>
        public string Text
        {
            get
            {
                return this.CompanyName;
            }
        }

        #endregion

        #region ICloneTo<Company> Members

        /// <summary>
        /// Copies every mapped property onto an existing target through the static AutoMapper
        /// mapper, so a Company-to-Company map must be configured before this is called.
        /// </summary>
        public void CloneTo(Company target)
        {
            Mapper.Map(this, target);
        }

        #endregion

        #region IGetClone<Company> Members

        /// <summary>
        /// Builds a new instance through the same mapping.
        /// </summary>
        public Company GetClone()
        {
            return Mapper.Map<Company>(this);
        }

        #endregion
    }
}
