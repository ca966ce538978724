/*
 * Checks how LanvoliaIdHelper formats ids and versions, and how MultilanguageString fills missing
 * translations and is read and written late-bound.
 */
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Entities.Language;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Helpers;
using Xunit;

namespace Lanvolia.Tests.Common005
{
    public class CommonEntityRulesTests
    {
        [Fact]
        public void LanvoliaIdJoinsIdAndVersionAndLeavesOutRevisionZero()
        {
            // Revision 0 is left out of the version, and revision 1 is appended after a dot.
            Assert.Equal("12 - V3", LanvoliaIdHelper.BuildLanvoliaId(12, LanvoliaIdHelper.BuildDeviceVersion(3, 0)));
            Assert.Equal("12 - V3.1", LanvoliaIdHelper.BuildLanvoliaId(12, LanvoliaIdHelper.BuildDeviceVersion(3, 1)));
            // A null id gives ? whatever the version is.
            Assert.Equal("?", LanvoliaIdHelper.BuildLanvoliaId(null, "V1"));
            Assert.Equal("<7>", LanvoliaIdHelper.BuildLanvoliaIdForUniversalAppoval(7));
            Assert.Null(LanvoliaIdHelper.BuildLanvoliaIdForUniversalAppoval(null));
        }

        [Fact]
        public void MultilanguageStringIsFilledFromItsOnlyTranslationAndReadLateBound()
        {
            var languages = new[] { new Language { LanguageCode = "de" }, new Language { LanguageCode = "en" } };

            var single = new MultilanguageString();
            single["de"] = "Motor";
            // With a single translation, each missing language in the list gets that text. With
            // two translations, as below, en stays unset.
            single.FillAllNotSetLanguagesOfTheMultiLanguageString(languages);
            Assert.Equal("Motor", single["en"]);

            var two = new MultilanguageString();
            two["de"] = "Motor";
            two["fr"] = "Moteur";
            two.FillAllNotSetLanguagesOfTheMultiLanguageString(languages);
            Assert.Null(two["en"]);

            // The setter takes language and text as an object array, and the getter takes the
            // language the same way.
            MultilanguageStringHelper.MultilanguageStringSetter(two, new object[] { "en", "Engine" });
            Assert.Equal("Engine", MultilanguageStringHelper.MultilanguageStringGetter(two, new object[] { "en" }));
            Assert.Equal("Name (en)", MultilanguageStringHelper.CreateColumnId("Name", "en"));
        }
    }
}
