/*
 * Holds the manufacturer-neutral flag and the neutralisation kind of one article reference. Both
 * are parsed from and written back to its Ref.AllFlags property as a string of slash codes. The
 * constructor parses once, and the two nullable properties can then be edited with change
 * notification. StoreChanges serialises them through ToString, writes derived display properties
 * and stores the reference. GetIsManufactureNeutral and GetNeutralization give non-null views,
 * used by StoreChanges and by ArticleReferenceInfo.
 */
using Eplan.EplApi.DataModel;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Plugins.Common;
using Lanvolia.WcfClient.Plugins.Eplan2.Data.Properties;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfClient.Plugins.Eplan2.Data
{
    public class LanvoliaAttributesModel : ViewModelBase
    {
        private readonly ArticleReference _articleRef;
        private bool? _isManufactureNeutral;
        private CadDeviceNeutralisation? _neutralization;

        public LanvoliaAttributesModel(ArticleReference articleRef)
        {
            _articleRef = articleRef;

            // Codes are found by substring, e.g. "/N/OF" gives neutral true and OptionalFluid. If
            // several kind codes appear, the first in the order OE, OF, OM, RC, RS wins. No kind
            // code gives Standard.
            string neutralization = EplanHelper.GetPropertyValue(articleRef, "Ref.AllFlags").DefaultText;
            _isManufactureNeutral = neutralization.Contains("/N");
            if (neutralization.Contains("/OE"))
            {
                _neutralization = CadDeviceNeutralisation.OptionalElectric;
            }
            else if (neutralization.Contains("/OF"))
            {
                _neutralization = CadDeviceNeutralisation.OptionalFluid;
            }
            else if (neutralization.Contains("/OM"))
            {
                _neutralization = CadDeviceNeutralisation.OptionalMechanic;
            }
            else if (neutralization.Contains("/RC"))
            {
                _neutralization = CadDeviceNeutralisation.ReviewClient;
            }
            else if (neutralization.Contains("/RS"))
            {
                _neutralization = CadDeviceNeutralisation.ReviewSupplier;
            }
            else
            {
                _neutralization = CadDeviceNeutralisation.Standard;
            }
        }

        public bool? IsManufacturerNeutral
        {
            get { return _isManufactureNeutral; }
            // The setter raises a change notification only when the value actually changes. Null
            // is accepted, though the constructor never sets it.
            set
            {
                if (this.IsManufacturerNeutral == value)
                {
                    return;
                }

                _isManufactureNeutral = value;
                OnPropertyChanged(nameof(this.IsManufacturerNeutral));
            }
        }

        public CadDeviceNeutralisation? Neutralization
        {
            get { return _neutralization; }
            set
            {
                if (this.Neutralization == value)
                {
                    return;
                }

                _neutralization = value;
                OnPropertyChanged(nameof(this.Neutralization));
            }
        }

        /// <summary>
        /// Null counts as not neutral.
        /// </summary>
        public bool GetIsManufactureNeutral()
        {
            return this.IsManufacturerNeutral ?? false;
        }

        /// <summary>
        /// Null counts as Standard.
        /// </summary>
        public CadDeviceNeutralisation GetNeutralization()
        {
            return this.Neutralization ?? CadDeviceNeutralisation.Standard;
        }

        /// <summary>
        /// Writes four properties and then calls StoreToObject on the reference. Ref.Neutralized is
        /// "X" for any non-standard kind and empty for Standard. The two text properties take
        /// localized status texts or stay empty.
        /// </summary>
        public void StoreChanges()
        {
            EplanHelper.SetPropertyValue(_articleRef, "Ref.AllFlags", new MLString(ToString()));

            MLString manufactorNeutral = GetIsManufactureNeutral() ? LanvoliaService.GetStatusText(DeviceStatusTextEnum.ManufacturerNeutral) : new MLString();
            EplanHelper.SetPropertyValue(_articleRef, "Ref.ManufacturerNeutral", manufactorNeutral);

            MLString neutralized = (GetNeutralization() != CadDeviceNeutralisation.Standard) ? new MLString("X") : new MLString();
            EplanHelper.SetPropertyValue(_articleRef, "Ref.Neutralized", neutralized);

            var neutralizedText = new MLString();
            switch (GetNeutralization())
            {
                case CadDeviceNeutralisation.OptionalElectric:
                {
                    neutralizedText = LanvoliaService.GetStatusText(DeviceStatusTextEnum.OptionalElectric);
                    break;
                }

                case CadDeviceNeutralisation.OptionalFluid:
                {
                    neutralizedText = LanvoliaService.GetStatusText(DeviceStatusTextEnum.OptionalFluidic);
                    break;
                }

                case CadDeviceNeutralisation.OptionalMechanic:
                {
                    neutralizedText = LanvoliaService.GetStatusText(DeviceStatusTextEnum.OptionalMechanic);
                    break;
                }

                case CadDeviceNeutralisation.ReviewClient:
                {
                    neutralizedText = LanvoliaService.GetStatusText(DeviceStatusTextEnum.ReviewClient);
                    break;
                }

                case CadDeviceNeutralisation.ReviewSupplier:
                {
                    neutralizedText = LanvoliaService.GetStatusText(DeviceStatusTextEnum.ReviewSupplier);
                    break;
                }

                case CadDeviceNeutralisation.Standard:
                    break;                
            }

            EplanHelper.SetPropertyValue(_articleRef, "Ref.NeutralizedText", neutralizedText);
            _articleRef.StoreToObject();
        }

        /// <summary>
        /// Inverse of the constructor's parsing: neutral OptionalMechanic gives "/N/OM", and
        /// non-neutral Standard gives an empty string.
        /// </summary>
        public override string ToString()
        {
            return $"{(this.IsManufacturerNeutral == true ? "/N" : string.Empty)}{ToString(this.Neutralization)}";
        }

        /// <summary>
        /// Standard and null both map to empty, so Standard is stored as the absence of a code.
        /// </summary>
        private string ToString(CadDeviceNeutralisation? neutralization)
        {
            if (neutralization == null)
            {
                return string.Empty;
            }

            switch (neutralization.Value)
            {
                case CadDeviceNeutralisation.OptionalElectric:
                    return "/OE";

                case CadDeviceNeutralisation.OptionalFluid:
                    return "/OF";

                case CadDeviceNeutralisation.OptionalMechanic:
                    return "/OM";

                case CadDeviceNeutralisation.ReviewClient:
                    return "/RC";

                case CadDeviceNeutralisation.ReviewSupplier:
                    return "/RS";

                default:
                    return string.Empty;
            }
        }
    }
}
