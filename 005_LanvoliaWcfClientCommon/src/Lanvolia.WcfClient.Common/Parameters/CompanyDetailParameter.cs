using Lanvolia.WcfClient.Common.Entities.Companies;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    /// <summary>
    /// Detail view parameter for a company. The edit flags and IsNewCompany default to false.
    /// Company, Result, ManufacturerLogo and CompanyData default to null. IsNewCompany is
    /// independent of Company: nothing here clears Company or checks it when IsNewCompany is true.
    /// </summary>
    public class CompanyDetailParameter: IViewParameter
    {
        ///<summary>
        ///Determines whether the button to switch between edit and read only mode gets disabled or not.
        ///If <code>AllowSwitchEditMode</code> is true, disable it. If it is false, show the button.
        ///</summary>
        public bool AllowSwitchEditMode { get; set; }

        ///<summary>
        ///Specifies if this view is in read only mode
        ///</summary>
        public bool EditMode { get; set; }
        
        ///<summary>
        ///Gets/sets the company whose information are shown. Contains all manufacturer properties!
        ///</summary>
        public Company Company { get; set; }

        ///<summary>
        ///The result message by calling the service successfully for creating or updating a company
        ///</summary>
        public ResultParameter Result { get; set; }

        /// <summary>
        /// The manufacturer logo as byte[] for the detail view of a manufacturer
        /// </summary>
        public byte[] ManufacturerLogo { get; set; }

        /// <summary>
        /// The company logo as Lanvolia.Common.Lanvolia.WcfClient.Common.Entities.Manufacturers.cs
        /// </summary>
        public CompanyData CompanyData { get; set; }

        ///<summary>
        ///Description of IViewParameter.CallingForm
        ///</summary>
        public object CallingForm { get; set; }

        /// <summary>
        /// The property IsNewCompany indicates whether a new node should be created. If so, the detail view is initialized accordingly.
        /// </summary>
        public bool IsNewCompany { get; set; }
    }
}
