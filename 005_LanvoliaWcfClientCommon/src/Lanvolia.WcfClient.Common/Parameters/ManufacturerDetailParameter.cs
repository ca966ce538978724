using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    /// <summary>
    /// Detail view parameter for a manufacturer. The three AllowEdit flags, AllowSwitchEditMode and
    /// EditMode are independent and all start false. Either Manufacturer or ManufacturerId may
    /// identify the manufacturer; nothing here requires one of them or checks that they agree.
    /// Result and CompanyData stay null until assigned.
    /// </summary>
    public class ManufacturerDetailParameter: IViewParameter
    {
        /// <summary>
        /// This bool is used to determine if a user is allowed to edit some or all data of a manufacturer.
        /// </summary>
        public bool AllowEditManufacturerData { get; set; }


        /// <summary>
        /// This bool is used to determine if a user is allowed to edit some or all data of a manufacturer.
        /// </summary>
        public bool AllowEditManufacturerRanking { get; set; }


        /// <summary>
        /// This bool is used to determine if a user is allowed to edit some or all data of a manufacturer.
        /// </summary>
        public bool AllowEditManufacturerProprietaryData { get; set; }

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
        ///Getter/Setter for the selected manufacturer
        ///</summary>
        public Manufacturer Manufacturer { get; set; }

        ///<summary>
        ///The result message by calling the service successfully for creating or updating a manufacturer
        ///</summary>
        public ResultParameter Result { get; set; }

        ///<summary>
        /// The company logo as byte[]
        ///</summary>
        public CompanyData CompanyData { get; set; }

        ///<summary>
        /// Description of IViewParameter.CallingForm
        ///</summary>
        public object CallingForm { get; set; }

        /// <summary>
        /// Some place need the possiblity to open the manufacturer detail without a full
        /// manufacturer object. This property is not set by default. In some cases it must be set before opening the view.
        /// </summary>
        public int? ManufacturerId { get; set; }
    }
}
