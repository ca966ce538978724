/*
 * Checks that each mass-edit presenter fills the target list from the chosen property of the given
 * devices. Writing that list back changes only the entries allowed to change. Every presenter gets
 * one shared view type, and Load hands it the devices and the property, then returns what the
 * presenter passed to SetMassEditTargets. The test sets string, date and value-list targets,
 * writes them back and reloads to see the new source values. It also checks the separator regexes
 * of the case presenter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Lanvolia.Tests.Business;
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Presenter.Interfaces.MassEdit;
using Lanvolia.WcfClient.Presenter.MassEdit;
using Xunit;

namespace Lanvolia.Tests.Presenter
{
    public class MassEditTests
    {
        /// <summary>
        /// A single view implements all eight view interfaces, so any of the presenters accepts it.
        /// Only SetMassEditTargets keeps anything.
        /// </summary>
        private class TargetsView : IMassEditSetValueForStringsView, IMassEditSetValueForDatesView, IMassEditSetValueForValueListsView,
                                    IMassEditAddValueView, IMassEditCleanupValueView, IMassEditSearchAndReplaceValueView,
                                    IMassEditEditSpacingView, IMassEditEditCaseView
        {
            public MassEditDataList Targets;
            public object ParentFormOrSelf => this;
            public Guid CurrentSessionId { get; set; }
            public IViewParameter Parameter { get; set; }
            public void Cleanup() { }
            public void SetupVisualStyle(string colorStyle) { }
            public void SetMassEditTargets(MassEditDataList dataList) { Targets = dataList; }
            public void PopulateValueLists() { }
            public void SetPossibleValues(List<IIdentity> allowedValues) { }
            public void SetValueDataMember(string valueDataMember) { }
            public void SetValueDisplayMember(string valueDisplayMember) { }
        }

        /// <summary>
        /// The devices become the parameter's objects, with the property to show and Device as
        /// their type. The "as" cast works for every TView this test uses because TargetsView
        /// implements all of them. OnViewLoaded is the call that hands the targets to the view.
        /// </summary>
        private static MassEditDataList Load<TView>(WcfClient.Presenter.Interfaces.General.IPresenter<TView> presenter, List<Device> devices, string property)
            where TView : class
        {
            var view = new TargetsView { Parameter = new MassEditParameter { Objects = devices.Cast<object>().ToList(), ShownProperty = property, ObjectType = typeof(Device) } };
            presenter.View = view as TView;
            presenter.OnViewLoaded();
            return view.Targets;
        }

        [Fact]
        public void TheChosenOperationIsWrittenBackToTheSelectedEntitiesOnly()
        {
            var context = new Fake<IApplicationContextProvider>().Object;
            var devices = new List<Device>
            {
                new Device { Id = 1, ArticleNumber = "  ab-1 ", DeviceClassId = 3, FirstTimeMaintainedAt = new DateTime(2020, 1, 2) },
                new Device { Id = 2, ArticleNumber = null, DeviceClassId = 4 },
                new Device { Id = 3, ArticleNumber = "keep", DeviceClassId = 5 }
            };

            // set, add, clean up, search and replace, spacing: the shells change the target texts of the strings
            var strings = Load(new MassEditSetValueForStringsPresenter(context, null), devices, "ArticleNumber");
            // A null ArticleNumber is shown as an empty string.
            Assert.Equal(new[] { "  ab-1 ", string.Empty, "keep" }, strings.Select(d => d.SourceValue));
            // The first target is traced: "  ab-1 " is trimmed to "ab-1", "-" becomes "/" to give
            // "ab/1", and "-X" is appended, giving "ab/1-X".
            strings[0].TargetValue = Regex.Replace(((string)strings[0].TargetValue).Trim(), "-", "/") + "-X";
            strings[1].TargetValue = "new";
            strings[2].TargetValue = "changed";
            // With AllowChange off, the third entry keeps "keep" even though its target was
            // changed.
            strings[2].AllowChange = false;
            // Nothing reaches the devices until SetValuesFinally writes the targets back.
            strings.SetValuesFinally();
            Assert.Equal(new[] { "ab/1-X", "new", "keep" }, devices.Select(d => d.ArticleNumber));
            // The presenters below reload from the devices and so see the values just written.
            Assert.Equal(3, Load(new MassEditAddValuePresenter(context, null), devices, "ArticleNumber").Count);
            Assert.Equal("ab/1-X", Load(new MassEditCleanupValuePresenter(context, null), devices, "ArticleNumber")[0].SourceValue);
            Assert.Equal("new", Load(new MassEditSearchAndReplaceValuePresenter(context, null), devices, "ArticleNumber")[1].SourceValue);
            Assert.Equal("keep", Load(new MassEditEditSpacingPresenter(context, null), devices, "ArticleNumber")[2].SourceValue);

            // dates: an empty target clears the date
            var dates = Load(new MassEditSetValueForDatesPresenter(context, null), devices, "FirstTimeMaintainedAt");
            // Dates are shown as short-date strings in the current culture.
            Assert.Equal(new DateTime(2020, 1, 2).ToString("d"), dates[0].SourceValue);
            dates[0].TargetValue = null;
            dates[1].TargetValue = new DateTime(2021, 5, 6);
            dates[2].AllowChange = false;
            // The date flag makes the write-back treat the targets as dates, so the null target
            // clears the first device's date.
            dates.SetValuesFinally(isDateTimeGrid: true);
            Assert.Null(devices[0].FirstTimeMaintainedAt);
            Assert.Equal(new DateTime(2021, 5, 6), devices[1].FirstTimeMaintainedAt);

            // value lists: the id of the chosen entry
            var classes = Load(new MassEditSetValueForValueListsPresenter(context, null), devices, "DeviceClassId");
            classes.ForEach(d => d.TargetValue = 9);
            // The value-list flag writes the chosen id, here 9, into DeviceClassId.
            classes.SetValuesFinally(isValueListGrid: true);
            Assert.All(devices, d => Assert.Equal(9, d.DeviceClassId));

            // entries left as they were keep their values
            Load(new MassEditSetValueForValueListsPresenter(context, null), devices, "DeviceClassId").SetValuesFinally(isValueListGrid: true);
            Load(new MassEditSetValueForDatesPresenter(context, null), devices, "FirstTimeMaintainedAt").SetValuesFinally(isDateTimeGrid: true);
            Assert.All(devices, d => Assert.Equal(9, d.DeviceClassId));
            Assert.Equal(new DateTime?[] { null, new DateTime(2021, 5, 6), null }, devices.Select(d => d.FirstTimeMaintainedAt));

            // case: the words are split at line breaks, white space and the custom separators
            var edit = new MassEditEditCasePresenter(context, null);
            Assert.Equal(3, Load(edit, devices, "ArticleNumber").Count);
            // With no flags and no custom separators, the only separator is white space.
            Assert.Equal(@"\s", edit.GetSeparatorString(false, false, null));
            // The two flags add line-break alternatives and escaped tab and space alternatives.
            // The custom characters "-/" become the escaped class [\-/].
            Assert.Equal("\r\n|\r|\n|\\t|\\ |[\\-/]", edit.GetSeparatorString(true, true, "-/"));
            // Splitting "ab/1-X" at "/" and "-" gives "ab", "1", "X".
            Assert.Equal(new[] { "ab", "1", "X" }, Regex.Split("ab/1-X", edit.GetSeparatorString(false, false, "-/")));
        }
    }
}
