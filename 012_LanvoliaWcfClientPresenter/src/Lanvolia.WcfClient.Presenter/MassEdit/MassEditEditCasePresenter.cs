/*
 * Backs the change-case mass edit. On load it wraps the passed objects and edited property in a
 * MassEditDataList for the view. It also builds a separator pattern from the chosen options: a
 * regex-style alternation of line breaks, escaped tab and space, and a character class of custom
 * characters.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.MassEdit;

namespace Lanvolia.WcfClient.Presenter.MassEdit
{
    public class MassEditEditCasePresenter :
        SessionPresenter<IMassEditEditCaseView>,
        IMassEditEditCasePresenter
    {
        #region Fields

        private MassEditDataList _dataList;

        #endregion //Fields

        #region Constructors

        /// <summary>
        /// Creates a new instance of the MassEditEditCasePresenter class.
        /// </summary>
        public MassEditEditCasePresenter(IApplicationContextProvider applicationContextProvider,
            IShowMessage showMessage)
            : base(applicationContextProvider, showMessage)
        {
        }

        #endregion //Constructors

        #region Methods

        /// <summary>
        /// Get the separator string 
        /// </summary>
        /// <param name="linebreak">a booleanvalue indicating whether linebreaks should be used</param>
        /// <param name="whitespace">a booleanvalue indicating whether whitespaces should be used</param>
        /// <param name="customValues">custom separator</param>
        /// <returns>a escaped separator string</returns>
        public string GetSeparatorString(bool linebreak, bool whitespace, string customValues)
        {
            var hadValueBefore = false;
            var result = string.Empty;
            if (linebreak)
            {
                hadValueBefore = true;
                // Holds real CR and LF characters, with CRLF listed first so it matches as one
                // break.
                result += "\r\n|\r|\n";
            }

            if (whitespace)
            {

                if (hadValueBefore)
                {
                    result += "|";
                }

                hadValueBefore = true;
                // Backslash-t and backslash-space, which are escapes in the pattern rather than
                // literal characters.
                result += "\\t|\\ ";
            }

            if (!string.IsNullOrEmpty(customValues))
            {

                if (hadValueBefore)
                {
                    result += "|";
                }

                // Backslash is escaped first so the backslashes added for ], ^ and - are not
                // doubled. Example: whitespace on, linebreak off and custom a-b gives \t|\
                // |[a\-b].
                result += "[" + customValues.Replace("\\", "\\\\").Replace("]", "\\]").Replace("^", "\\^").Replace("-", "\\-") + "]";
            }

            // With no option chosen, the pattern falls back to \s, which matches any whitespace.
            return string.IsNullOrEmpty(result) ? @"\s" : result;
        }

        /// <summary>
        /// Triggered when the form is loaded
        /// </summary>
        public override void OnViewLoaded()
        {
            var parameter = Parameter as MassEditParameter;
            if (parameter != null)
            {
                // Objects must be a List<object>, or the cast throws. ToList copies the list but
                // not the objects.
                _dataList = new MassEditDataList(((List<object>)parameter.Objects).ToList(), parameter.ShownProperty, parameter.ObjectType);
                View.SetMassEditTargets(_dataList);
            }
            base.OnViewLoaded();
        }

        #endregion //Methods
    }
}
