/*
 * Adapts one setup's multilanguage property name to a single language, so a per-language editor
 * can read and write one plain string. Both that string and the Id are forwarded straight to the
 * wrapped setup object.
 */
namespace Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties
{
    public class DevicePropertyDefinitionEntry
    {
        private readonly DevicePropertyDefinitionSetup _devicePropertyDefinitionSetup;

        private readonly string _languageCode;

        #region Constructors and Destructors

        /// <summary>
        /// Stores a reference to the setup object, so writes through this entry change that object,
        /// including one held in DevicePropertyDefinitionSetup.All.
        /// </summary>
        public DevicePropertyDefinitionEntry(DevicePropertyDefinitionSetup devicePropertyDefinitionSetup, string languageCode)
        {
            this._devicePropertyDefinitionSetup = devicePropertyDefinitionSetup;
            this._languageCode = languageCode;
        }

        #endregion

        #region Public Properties

        public string SingleLanguageEntry
        {
            get
            {
                return this._devicePropertyDefinitionSetup.PropertyName[this._languageCode];
            }

            set
            {
                this._devicePropertyDefinitionSetup.PropertyName[this._languageCode] = value;
            }
        }

        public int? Id
        {
            get
            {
                return this._devicePropertyDefinitionSetup.Id;
            }

            set
            {
                this._devicePropertyDefinitionSetup.Id = value;
            }
        }

        #endregion
    }
}
