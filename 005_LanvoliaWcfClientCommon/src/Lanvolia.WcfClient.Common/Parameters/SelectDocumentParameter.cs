using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Interfaces;


namespace Lanvolia.WcfClient.Common.Parameters
{
    /// <summary>
    /// NotShownDocuments stays null until assigned. ManufacturerId is nullable, so leaving it unset
    /// differs from passing 0.
    /// </summary>
    public class SelectDocumentParameter : IViewParameter
    {
        ///<summary>
        ///A list of document ids which must be hidden in the grid.
        ///</summary>
        public List<int> NotShownDocuments { get; set; }

        /// <summary>
        /// A manufacturer id can be validated to get only files back from this manufacturer.
        /// </summary>
        public int? ManufacturerId { get; set; }

        ///<summary>
        ///Description of IViewParameter.CallingForm
        ///</summary>
        public object CallingForm { get; set; }
    }
}
