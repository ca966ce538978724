/*
 * Exercises small shared rules without a container: role expansion in PermissionResolver, path and
 * extension handling in PathBuilder, the round trip from lines to bytes, trimming, joining and
 * comparing MultilanguageString values, and the logbook validators' rejection of missing data and
 * ids.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using Lanvolia.Common;
using Lanvolia.Common.Extensions;
using Lanvolia.Common.Helper;
using Lanvolia.Common.Validation;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Enums;
using Xunit;

namespace Lanvolia.Tests.Common
{
    public class CommonRulesTests
    {
        [Fact]
        public void PermissionResolverExpandsRolesAndKeepsPlainFunctions()
        {
            var resolver = new PermissionResolver();

            var manager = resolver.ResolveNodePermission(NodePermissionFunctionEnum.OemNodeManager).ToList();
            Assert.Contains(NodePermissionFunctionEnum.NodeAttributesRead, manager);
            // A plain function, not a role, resolves to exactly itself.
            Assert.Equal(NodePermissionFunctionEnum.ReadNode, Assert.Single(resolver.ResolveNodePermission(NodePermissionFunctionEnum.ReadNode)));

            var all = resolver.ResolveGlobalPermission(GlobalPermissionFunctionEnum.AllUserRightsAtGlobal).ToList();
            Assert.Contains(GlobalPermissionFunctionEnum.ExcelExport, all);
            // AllUserRightsAtGlobal is expected to leave out CreatingUser, so it does not cover
            // every global function.
            Assert.DoesNotContain(GlobalPermissionFunctionEnum.CreatingUser, all);

            var both = resolver.ResolveManufacturerPermissions(new[] { ManufacturerPermissionFunctionEnum.ManufacturerUserReadOnly, ManufacturerPermissionFunctionEnum.ManufacturerManage }).ToList();
            // Two roles with overlapping rights are expected to yield each function once.
            Assert.Equal(both.Distinct().Count(), both.Count);
            Assert.Contains(ManufacturerPermissionFunctionEnum.LockingRemove, both);
        }

        [Fact]
        public void PathBuilderResolvesRelativeNamesAndExtensions()
        {
            var builder = new PathBuilder();
            var baseDirectory = Path.GetTempPath();

            Assert.Equal(Path.GetFullPath(Path.Combine(baseDirectory, "a.txt")), builder.GetAbsoluteFileName(baseDirectory, "a.txt"));
            // A rooted name is returned as given, not joined to the base directory.
            Assert.Equal("/x/b.txt", builder.GetAbsoluteFileName(baseDirectory, "/x/b.txt"));
            // The extension comes back without its dot.
            Assert.Equal("xlsx", builder.GetFileExtension("sheet.xlsx"));
            Assert.EndsWith(Path.Combine("EVLEVEL", "LANVOLIA", "settings.xml"), builder.GetFilePathInLanvoliaUserProfilePath("settings.xml"));
        }

        [Fact]
        public void CompressionExtensionsRoundTripLines()
        {
            var lines = new[] { "first", "", "third" };

            // The empty middle line must come back, so blank lines survive the round trip.
            Assert.Equal(lines, lines.ToByteArray().ToStringList());
            // A null array gives an empty list, not an exception.
            Assert.Empty(((byte[])null).ToStringList());
        }

        [Fact]
        public void MultilanguageStringExtensionsTrimConcatAndCompare()
        {
            var text = new Dictionary<string, string> { { "de", " Motor " }, { "en", "  " } }.ToMultilanguageString();

            // Trim drops any translation that is empty after trimming. en held only blanks and
            // disappears.
            var trimmed = text.Trim(' ');
            Assert.Equal("Motor", trimmed["de"]);
            Assert.False(trimmed.Translations.ContainsKey("en"));

            var joined = trimmed.Concat(new Dictionary<string, string> { { "de", "Pumpe" }, { "en", "pump" } }.ToMultilanguageString(), "/");
            Assert.Equal("Motor/Pumpe", joined["de"]);
            // Concat joins per language with the separator. en is missing on the left, so its left
            // part is empty, giving /pump.
            Assert.Equal("/pump", joined["en"]);
            // Concat returns a new value and leaves trimmed unchanged.
            Assert.Equal("Motor", trimmed["de"]);

            Assert.True(new MultilanguageString().EnsureEmptyTranslation().Translations.ContainsKey(string.Empty));
            Assert.True(new MultilanguageString().IsEmpty());
            // A value rebuilt from its own Xml output must match the original.
            Assert.True(joined.AnyTranslationMatches(new MultilanguageString(joined.Xml())));
            Assert.False(joined.AnyTranslationMatches("Ventil".AsMultilanguageString()));
        }

        [Fact]
        public void LogbookValidatorsRefuseMissingDataAndIds()
        {
            new LogbookEntryValidator().ValidateForSaving(new LogbookEntryDto { LogbookData = new byte[] { 1 } });
            Assert.Throws<ValidationException>(() => new LogbookEntryValidator().ValidateForSaving(new LogbookEntryDto()));

            new LogbookEntryPermissionValidator().ValidateForSaving(new LogbookEntryPermissionDto { LogbookEntryId = 1, VisibleToUserId = 2 });
            var error = Assert.Throws<ValidationException>(() => new LogbookEntryPermissionValidator().ValidateForSaving(new LogbookEntryPermissionDto { LogbookEntryId = 1 }));
            // LogbookEntryId is 1, so the failure comes from leaving VisibleToUserId unset.
            Assert.Equal("Id must be greater than 0.", error.Message);
            Assert.Throws<ValidationException>(() => new LogbookEntityTypeDefaultPermissionValidator().ValidateForSaving(new LogbookEntityTypeDefaultPermissionDto()));
        }
    }
}
