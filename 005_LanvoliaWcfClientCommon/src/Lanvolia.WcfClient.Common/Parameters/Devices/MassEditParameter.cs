/*
 * Describes a mass edit over untyped objects of ObjectType: the property shown, the caption
 * property, and allowed values bound through value and display member names. DataChanged has no
 * logic here and stays false unless a caller sets it.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Devices
{
    using System.Collections.Generic;

    using Interfaces;
    using Lanvolia.WcfClient.Common.Entities.Devices;

    public class MassEditParameter : IViewParameter
    {
        public List<IIdentity> AllowedValues { get; set; }

        public bool DataChanged { get; set; }

        public List<object> Objects { get; set; }

        public string ShownProperty { get; set; }

        public string FormCaptionPropertyName { get; set; }

        public object CallingForm { get; set; }

        public string ValueDataMember { get; set; }

        public string ValueDisplayMember { get; set; }

        public System.Type ObjectType { get; set; }
    }
}
