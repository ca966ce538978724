namespace Lanvolia.WcfClient.Common.Entities.Settings
{
    using System;
    using System.Collections.Generic;
    using Lanvolia.WcfClient.Common.Entities.Nodes;
    using Lanvolia.WcfClient.Common.Enums;
    using AutoMapper;
    using Interfaces;

    /// <summary>
    /// Settings for a single user
    /// </summary>
    public class CustomUserSettings
    {
        /// <summary>
        /// Defaults for a new user: no splash fade or splash, German data and GUI language, the
        /// default color style, open-task check and contact data on, and a tree width of 300.
        /// DeviceRelationSettings and PreviousSelectedOemId stay null.
        /// </summary>
        public CustomUserSettings()
        {
            DoNotFadeSplash = true;
            DoNotShowSplash = true;
            this.DataLanguage = "de";
            this.GuiLanguage = "de-de";
            // Assigned through the property, so even the default passes through
            // CorrectDefaultColorScheme.
            this.ColorStyle = ValueDefaultValueColorStyle;
            this.CheckOpenTasks = true;
            this.ShowContactData = true;
            this.GridLayouts = new Dictionary<string, string>();
            StructureTreeWidth = 300;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [check open tasks when program starts].
        /// </summary>
        /// <value>
        /// <c>true</c> if [check open tasks]; otherwise, <c>false</c>.
        /// </value>
        public bool CheckOpenTasks { get; set; }

        /// <summary>
        /// Must stay in the "scheme|color" form that CorrectDefaultColorScheme returns unchanged.
        /// </summary>
        public const string ValueDefaultValueColorStyle = "office2010|blue";

        private string _valueColorStyle;

        /// <summary>
        /// Gets or sets the color style by which the gui should be styled
        /// </summary>
        public string ColorStyle
        {
            // Normalized on both read and write. Normalizing is idempotent, so a stored value
            // comes back as stored. The constructor sets the field, so it is not null on a fresh
            // instance.
            get
            {
                return CorrectDefaultColorScheme(this._valueColorStyle);
            }
            set
            {
                // A null value throws NullReferenceException here, because the normalizer calls
                // ToLower first.
                this._valueColorStyle = CorrectDefaultColorScheme(value);
            }
        }

        /// <summary>
        /// Lower-cases and splits on '|'. Only "office2010" and "vs2010" survive as schemes, and
        /// only silver, black and blue as colors; German names map to English. Examples:
        /// "VS2010|Schwarz" gives "vs2010|black", "metro|red" gives "office2010|blue", "vs2010"
        /// gives "office2010|blue".
        /// </summary>
        private static string CorrectDefaultColorScheme(string value)
        {
            var temp = value.ToLower().Split('|');
            var result = new string[2];

            // Covers both a missing separator and extra separators, such as "a|b|c". Either way
            // the whole value falls back to the default.
            if (temp.Length != 2)
            {
                result[0] = "office2010";
                result[1] = "blue";
            }
            else
            {
                if (temp[0] == "office2010" || temp[0] == "vs2010")
                {
                    result[0] = temp[0];
                }
                else
                {
                    result[0] = "office2010";
                }
                
                // The scheme and color are checked separately, so a valid color survives an
                // unknown scheme: "x|silber" gives "office2010|silver".
                switch (temp[1])
                {
                    case "silver":
                    case "silber":
                        {
                            result[1] = "silver";
                            break;
                        }
                    case "black":
                    case "schwarz":
                        {
                            result[1] = "black";
                            break;
                        }
                    case "blue":
                    case "blau":
                        {
                            result[1] = "blue";
                            break;
                        }
                    // Unknown or empty colors become blue instead of throwing.
                    default:
                        {
                            result[1] = "blue";
                            break;
                        }
                }
            }

            return result[0] + "|" + result[1];
        }

        /// <summary>
        /// Gets or sets the id which identifies the data language which should be used all over the application
        /// </summary>
        public string DataLanguage { get; set; }

        /// <summary>
        /// Gets or sets the previous selected oem id.
        /// </summary>
        public int? PreviousSelectedOemId { get; set; }

        /// <summary>
        /// Stored alongside PreviousSelectedOemId. Nothing here keeps the two consistent.
        /// </summary>
        public string PreviousSelectedOemName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to animate the splash form
        /// </summary>
        public bool DoNotFadeSplash { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to showsplash or not
        /// </summary>
        public bool DoNotShowSplash { get; set; }
        
        /// <summary>
        /// Starts empty in the constructor. It is separate from UserSetting.GridLayouts, and
        /// nothing here keeps the two in step.
        /// </summary>
        public Dictionary<string, string> GridLayouts { get; set; }

        /// <summary>
        /// Not created by the constructor, so it is null until assigned.
        /// </summary>
        public DeviceRelationSettings DeviceRelationSettings { get; set; }

        /// <summary>
        /// Gets or sets the id which identifies the gui language which should be used all over the application
        /// </summary>
        public string GuiLanguage { get; set; }

        /// <summary>
        /// Indicate if the tooltip of node should be displayed or not
        /// </summary>
        public bool HideNodesTooltip { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the contact data should be shown or not
        /// </summary>
        public bool ShowContactData { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the debug ids should be shown or not
        /// </summary>
        public bool ShowDebugIds { get; set; }

        /// <summary>
        /// Gets or sets the width of the structure tree.
        /// </summary>
        /// <value>
        /// The width of the structure tree.
        /// </value>
        public int StructureTreeWidth { get; set; }


        /// <summary>
        /// Clone the params to the target.
        /// </summary>
        /// <param name="target">The target.</param>
        public void CloneTo(CustomUserSettings target)
        {
            // Overwrites target's mapped members through the static AutoMapper configuration. A
            // CustomUserSettings map must be registered first. Mapping into ColorStyle normalizes
            // again, and a null color style throws there.
            Mapper.Map(this, target);
        }

        public CustomUserSettings GetClone()
        {
            // New instance from the same map. It needs the same registration as CloneTo.
            return Mapper.Map<CustomUserSettings>(this);
        }
    }

    /// <summary>
    /// Each flag selects one kind of related data to request. All are false until set.
    /// </summary>
    public class DeviceRelationSettings
    {
        public bool RequestApprovedInNodes { get; set; }
        public bool RequestPredecessorsAndSuccessors { get; set; }
        public bool RequestComparableGroupsWithComparables { get; set; }
        public bool RequestPartsLists { get; set; }
        public bool RequestDeviceGroups { get; set; }
        public bool RequestLinkedInChapters { get; set; }
    }
}
