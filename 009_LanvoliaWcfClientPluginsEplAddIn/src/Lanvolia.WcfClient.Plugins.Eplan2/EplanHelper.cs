/*
 * Moves device data between the add-in's LanvoliaDevice objects and EPLAN project articles,
 * function references and parts-database parts, and builds parts-list and device-selection data
 * from the current project. Property names such as "Lanvolia.DeviceId" are resolved through
 * AddinConfiguration into EplPropertyId entries. Reads use the first configured id, while writes
 * go to every writable one. Ids equal to FreePropertyValuePropertyId are handled as name/value
 * pairs in the free-property slots. Reads and most writes catch their own failures, report them
 * through BaseException and fall back to an empty MLString. The language configuration is kept in
 * static state until ResetLanguageConfig clears it.
 */
using Eplan.EplApi.Base;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.DataModel.EObjects;
using Eplan.EplApi.HEServices;
using Eplan.EplApi.MasterData;
using Lanvolia.WcfClient.Plugins.Eplan2.Data;
using Lanvolia.WcfClient.Plugins.Eplan2.Data.Properties;
using Lanvolia.WcfClient.Plugins.Eplan2.Properties;
using Lanvolia.WcfDto.Dtos;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Evlevel.Common.Extensions;
using static Eplan.EplApi.DataModel.PropertyDefinition;
using ArticlePropertyId = Eplan.EplApi.DataModel.Properties.Article;
using PartPropertyId = Eplan.EplApi.MasterData.Properties.MDPartsDatabaseItem;
using Assembly = Eplan.EplApi.DataModel.Article.Assembly;
using Project = Eplan.EplApi.DataModel.Project;

namespace Lanvolia.WcfClient.Plugins.Eplan2
{
    /// <summary>
    /// Static helper whose only state is in static fields shared by every caller: the language
    /// cache and the EPLAN version flag.
    /// </summary>
    public static class EplanHelper
    {
        /// <summary>
        /// Numeric EPLAN property ids used directly rather than through the add-in configuration.
        /// </summary>
        private const int LongManufacturerNamePropertyId = 22908;
        private const int ProjectDescriptionPropertyId = 10011;
        /// <summary>
        /// The free-property name and value ids are paired by index: slot i of the name property
        /// labels slot i of the value property, and the free-property methods below keep both in
        /// step.
        /// </summary>
        private const int FreePropertyNamePropertyId = 22146;
        private const int FreePropertyValuePropertyId = 22147;
        private const int KindOfArticlePropertyId = 22023;
        private const int LastChangedInfoPropertyId = 22901;

        /// <summary>
        /// Slots that SetDocuments fills in order. The twenty entries cap how many documents a part
        /// can carry, and all of them are cleared before each write.
        /// </summary>
        private static readonly int[] ExternalDocumentProperties =
             new[]
             {
                22149,
                22150,
                22151,
                22235,
                22236,
                22237,
                22238,
                22239,
                22240,
                22241,
                22242,
                22243,
                22244,
                22245,
                22246,
                22247,
                22248,
                22249,
                22250,
                22251,
             };

        /// <summary>
        /// The order defines the 1-based language ids exchanged by GetLanguageConfigIds and
        /// SetLanguageIndices: de=1, en=2, fr=3, hu=4.
        /// </summary>
        private static readonly List<string> SupportedLanguages = new List<string> { "de", "en", "fr", "hu" };
        /// <summary>
        /// Cached result of GetLanguageConfig. Null means not yet computed, and only
        /// ResetLanguageConfig sets it back to null.
        /// </summary>
        private static string[] _currentLanguageConfig = null;
        /// <summary>
        /// Chooses between CreateProjectSettings and CreateObsoleteProjectSettings in
        /// CreateDeviceListFilter.
        /// </summary>
        private static bool _eplVersion2023;

        /// <summary>
        /// Rebuilds a device from the properties that SetLanvoliaProperties stored on the article,
        /// so the property names here must match the ones written there. Values that are not set
        /// come back as empty text. DeviceId uses ToInt(0), so 0 is the fallback. IsApproved is
        /// true exactly when the IsNotApproved marker is empty.
        /// </summary>
        public static LanvoliaDevice GetStoredLanvoliaDevice(EplanPart article)
        {
            // Description is kept as a full MLString so every language survives; the other text
            // fields keep only DefaultText.
            LanvoliaDevice device = new LanvoliaDevice
            {
                DeviceId = GetPropertyValue(article, "Lanvolia.DeviceId").ToInt(0),
                ShortDeviceManufacturerName = GetPropValueAsString(article, "Lanvolia.ManufacturerName"),
                DeviceManufacturerName = GetPropValueAsString(article, "Lanvolia.AlternativeManufacturerName"),
                DeviceArticleNumber = GetPropValueAsString(article, "Lanvolia.OrderNumber"),
                DeviceArticleType = GetPropValueAsString(article, "Lanvolia.ArticleType"),
                Height = GetPropValueAsString(article, "Lanvolia.Height"),
                Width = GetPropValueAsString(article, "Lanvolia.Width"),
                Depth = GetPropValueAsString(article, "Lanvolia.Depth"),
                TechnicalData = GetPropValueAsString(article, "Lanvolia.TD1"),
                Denomination = GetPropValueAsString(article, "Lanvolia.Denomination"),
                Standard = GetPropValueAsString(article, "Lanvolia.Standard"),
                ReplacementOrWearingPart = GetPropValueAsString(article, "Lanvolia.ReplacementOrWearingPart"),
                PartNumberOfSupplier = GetPropValueAsString(article, "Lanvolia.PartNumberOfSupplier"),
                UnitOfQuantity = GetPropValueAsString(article, "Lanvolia.UnitOfQuantity"),
                UnitOfQuantityValue = GetPropValueAsString(article, "Lanvolia.UnitOfQuantityValue"),
                DeviceClassification = GetPropValueAsString(article, "Lanvolia.DeviceClassification"),
                IdentNumberPartsList = GetPropValueAsString(article, "Lanvolia.IdentNumberPartsList"),
                Position = GetPropValueAsString(article, "Lanvolia.Position"),
                Description = GetPropertyValue(article, "Lanvolia.Description"),
                Status = GetPropValueAsString(article, "Lanvolia.DeviceStatus").ToDeviceStatus(),
                IdentNumber = GetPropValueAsString(article, "Lanvolia.IdentNumber"),
                IsApproved = GetPropValueAsString(article, "Lanvolia.IsNotApproved").IsEmpty(),
                AddinVersion = GetPropValueAsString(article, "Lanvolia.AddinVersion"),
            };

            return device;
        }
 
        /// <summary>
        /// Reads the subset of device fields available on a function's article reference. Wrapping
        /// function, article and index in an EplanObject makes each read try the function first and
        /// fall back to the article when the function lacks the property. The index picks the
        /// element of indexed properties that have no configured index. Id, dimensions, technical
        /// data and status are not read here.
        /// </summary>
        public static LanvoliaDevice GetStoredLanvoliaDevice(StorableObject function, Article article, int index)
        {
            EplanObject eplArticle = new EplanObject(function, article, index);
            LanvoliaDevice device = new LanvoliaDevice
            {
                ShortDeviceManufacturerName = GetPropValueAsString(eplArticle, "Lanvolia.ManufacturerName"),
                DeviceManufacturerName = GetPropValueAsString(eplArticle, "Lanvolia.AlternativeManufacturerName"),
                DeviceArticleNumber = GetPropValueAsString(eplArticle, "Lanvolia.OrderNumber"),
                DeviceArticleType = GetPropValueAsString(eplArticle, "Lanvolia.ArticleType"),
                Denomination = GetPropValueAsString(eplArticle, "Lanvolia.Denomination"),
                Standard = GetPropValueAsString(eplArticle, "Lanvolia.Standard"),
                ReplacementOrWearingPart = GetPropValueAsString(eplArticle, "Lanvolia.ReplacementOrWearingPart"),
                PartNumberOfSupplier = GetPropValueAsString(eplArticle, "Lanvolia.PartNumberOfSupplier"),
                UnitOfQuantity = GetPropValueAsString(eplArticle, "Lanvolia.UnitOfQuantity"),
                UnitOfQuantityValue = GetPropValueAsString(eplArticle, "Lanvolia.UnitOfQuantityValue"),
                DeviceClassification = GetPropValueAsString(eplArticle, "Lanvolia.DeviceClassification"),
                IdentNumberPartsList = GetPropValueAsString(eplArticle, "Lanvolia.IdentNumberPartsList"),
                Position = GetPropValueAsString(eplArticle, "Lanvolia.Position"),
                Description = GetPropertyValue(eplArticle, "Lanvolia.Description"),
            };

            return device;
        }

        /// <summary>
        /// Keeps only the DefaultText of the multi-language value; other languages are dropped.
        /// </summary>
        private static string GetPropValueAsString(EplanPart article, string propertyName)
        {
            return GetPropertyValue(article, propertyName).DefaultText;
        }

        private static string GetPropValueAsString(EplanObject eplObject, string propertyName)
        {
            return GetPropertyValue(eplObject, propertyName).DefaultText;
        }

        /// <summary>
        /// Removes the binding to a device (id, status, identification number and approval marker)
        /// while leaving the descriptive properties in place, then stamps the last-changed
        /// property. Afterwards GetStoredLanvoliaDevice reads DeviceId from empty text, so the
        /// ToInt(0) fallback applies.
        /// </summary>
        public static void UnBindArticle(EplanPart article)
        {
            RemoveProperty(article, "Lanvolia.DeviceId");
            RemoveProperty(article, "Lanvolia.DeviceStatus");
            RemoveProperty(article, "Lanvolia.IdentNumber");
            RemoveProperty(article, "Lanvolia.IsNotApproved");
            
            SetLastChangedInfo(article, GetUserDateChangeString());
        }
        
        /// <summary>
        /// Writes every device field through AddProperty, so each name goes to all of its writable
        /// configured ids, and any free property already stored under that name is cleared first.
        /// Status is stored as the enum's text and read back by ToDeviceStatus. The approval
        /// marker, add-in version and last-changed stamp are written after the fields.
        /// </summary>
        public static void SetLanvoliaProperties(EplanPart article, LanvoliaDevice device)
        {
            AddProperty(article, "Lanvolia.DeviceId", new MLString(device.DeviceId));
            AddProperty(article, "Lanvolia.ArticleType", new MLString(device.DeviceArticleType));
            AddProperty(article, "Lanvolia.OrderNumber", new MLString(device.DeviceArticleNumber));
            // The manufacturer text comes from GetManufacturerName(null), not directly from
            // ShortDeviceManufacturerName.
            AddProperty(article, "Lanvolia.ManufacturerName", new MLString(device.GetManufacturerName(null)));
            AddProperty(article, "Lanvolia.Height", new MLString(device.Height));
            AddProperty(article, "Lanvolia.Width", new MLString(device.Width));
            AddProperty(article, "Lanvolia.Depth", new MLString(device.Depth));
            AddProperty(article, "Lanvolia.TD1", new MLString(device.TechnicalData));
            AddProperty(article, "Lanvolia.Denomination", new MLString(device.Denomination));
            AddProperty(article, "Lanvolia.Standard", new MLString(device.Standard));
            AddProperty(article, "Lanvolia.ReplacementOrWearingPart", new MLString(device.ReplacementOrWearingPart));
            AddProperty(article, "Lanvolia.PartNumberOfSupplier", new MLString(device.PartNumberOfSupplier));
            AddProperty(article, "Lanvolia.UnitOfQuantity", new MLString(device.UnitOfQuantity));
            AddProperty(article, "Lanvolia.UnitOfQuantityValue", new MLString(device.UnitOfQuantityValue));
            AddProperty(article, "Lanvolia.DeviceClassification", new MLString(device.DeviceClassification));
            AddProperty(article, "Lanvolia.IdentNumberPartsList", new MLString(device.IdentNumberPartsList));
            AddProperty(article, "Lanvolia.Position", new MLString(device.Position));
            AddProperty(article, "Lanvolia.Description", device.Description);
            AddProperty(article, "Lanvolia.DeviceStatus", new MLString(device.Status.ToString()));
            AddProperty(article, "Lanvolia.IdentNumber", new MLString(device.IdentNumber));

            SetIfArticleApproved(article, device);
            SetAddinVersion(article, device);
            SetLastChangedInfo(article, GetUserDateChangeString());
        }

        /// <summary>
        /// Writes the smaller set of fields used for parts-database parts: identity, manufacturer,
        /// dimensions, technical data and description, without status, identification number or
        /// approval marker. CreatePart calls it only for newly added parts.
        /// </summary>
        public static void SetLanvoliaPropertiesInPartsDatabase(EplanPart article, LanvoliaDevice device)
        {
            AddProperty(article, "Lanvolia.DeviceId", new MLString(device.DeviceId));
            AddProperty(article, "Lanvolia.ArticleType", new MLString(device.DeviceArticleType));
            AddProperty(article, "Lanvolia.OrderNumber", new MLString(device.DeviceArticleNumber));
            AddProperty(article, "Lanvolia.ManufacturerName", new MLString(device.GetManufacturerName(null)));
            AddProperty(article, "Lanvolia.Height", new MLString(device.Height));
            AddProperty(article, "Lanvolia.Width", new MLString(device.Width));
            AddProperty(article, "Lanvolia.Depth", new MLString(device.Depth));
            AddProperty(article, "Lanvolia.TD1", new MLString(device.TechnicalData));
            AddProperty(article, "Lanvolia.Description", device.Description);

            SetAddinVersion(article, device);
            SetLastChangedInfo(article, GetUserDateChangeString());
        }

        /// <summary>
        /// Refreshes an article that is not bound to a device. The stored description is read and
        /// written back through AddProperty, which first clears a free property found under that
        /// name and then writes the value to every writable configured id. Approval marker, add-in
        /// version and last-changed stamp are then taken from the device.
        /// </summary>
        public static void UpdateUnboundProjectArticle(EplanPart article, LanvoliaDevice device)
        {
            MLString descr = GetPropertyValue(article, "Lanvolia.Description");
            AddProperty(article, "Lanvolia.Description", descr);
            SetIfArticleApproved(article, device);
            SetAddinVersion(article, device);
            SetLastChangedInfo(article, GetUserDateChangeString());
        }

        private static void SetAddinVersion(EplanPart article, LanvoliaDevice device)
        {
            AddProperty(article, "Lanvolia.AddinVersion", new MLString(device.AddinVersion));
        }

        /// <summary>
        /// Stores the negation of IsApproved: "X" for a device that is not approved, empty text for
        /// an approved one. An article without the marker therefore reads as approved in
        /// GetStoredLanvoliaDevice.
        /// </summary>
        private static void SetIfArticleApproved(EplanPart article, LanvoliaDevice device)
        {
            AddProperty(article, "Lanvolia.IsNotApproved", new MLString(device.IsApproved ? string.Empty : "X"));
        }

        /// <summary>
        /// Resolves the name to its first configured id; a name with no configured id reads as an
        /// empty MLString instead of failing.
        /// </summary>
        public static MLString GetPropertyValue(ArticleReference articleRef, string propertyName)
        {
            EplPropertyId propId = AddinConfiguration.GetFirstPropertyId(propertyName);
            if (propId == null)
            {
                return new MLString();
            }

            return GetPropertyValue(articleRef, propId);
        }

        /// <summary>
        /// Name-based read for any wrapped object. When the configured id is
        /// FreePropertyValuePropertyId, the value is looked up among the free properties of the
        /// object's article, by the configured index or else by the property name. Without an
        /// article the failure is reported and empty text returned. All other ids go through the
        /// id-based overload.
        /// </summary>
        public static MLString GetPropertyValue(EplanObject obj, string propertyName)
        {
            EplPropertyId propId = AddinConfiguration.GetFirstPropertyId(propertyName);
            if (propId == null)
            {
                return new MLString();
            }

            if (propId.ReadId == FreePropertyValuePropertyId)
            {
                EplanPart eplArticle = obj.GetArticle();
                if (eplArticle != null)
                {
                    return GetFreePropertyValue(eplArticle, propId.ReadIndex, propertyName);
                }

                new BaseException(Resources.Msg_Reading_property_failed.FormatString(propId), MessageLevel.Error).FixMessage();
                return new MLString();
            }

            return GetPropertyValue(obj, propId);
        }

        /// <summary>
        /// Picks the target by which wrapped object is present: ObjA first, then ObjPart, then
        /// ObjArticle. ObjA is read with ObjArticle as fallback and Index for indexed properties.
        /// Writing checks ObjArticle before ObjPart, so a wrapper holding both reads from the part
        /// but writes to the article. With nothing set it throws ArgumentNullException.
        /// </summary>
        public static MLString GetPropertyValue(EplanObject obj, EplPropertyId id)
        {
            if (obj.ObjA != null)
            {
                return GetPropertyValue(obj.ObjA, obj.ObjArticle, obj.Index, id);
            }
            if (obj.ObjPart != null)
            {
                return GetPropertyValue(obj.ObjPart, id);
            }
            if (obj.ObjArticle != null)
            {
                return GetPropertyValue(obj.ObjArticle, id);
            }
            throw new ArgumentNullException();
        }

        /// <summary>
        /// Unlike the read path, which uses only the first configured id, the value is written to
        /// every configured id for the name.
        /// </summary>
        public static void SetPropertyValue(ArticleReference articleRef, string propertyName, MLString value)
        {
            AddinConfiguration.GetPropertyIds(propertyName).ForEach(id => SetPropertyValue(articleRef, id, value));
        }

        /// <summary>
        /// Dispatches to ObjA, then ObjArticle, then ObjPart. Any exception, including the
        /// ArgumentNullException for an empty wrapper, is wrapped in a BaseException naming the id
        /// and reported. The caller sees no exception, so a failed write shows only in the reported
        /// message.
        /// </summary>
        public static void SetPropertyValue(EplanObject obj, EplPropertyId id, MLString value)
        {
            try
            {
                if (obj.ObjA != null)
                {
                    SetPropertyValue(obj.ObjA, id, value);
                }
                else if (obj.ObjArticle != null)
                {
                    SetPropertyValue(obj.ObjArticle, id, value);
                }
                else if (obj.ObjPart != null)
                {
                    SetPropertyValue(obj.ObjPart, id, value);
                }
                else
                {
                    throw new ArgumentNullException();
                }
            }
            catch (Exception x)
            {
                new BaseException(
                    Resources.Msg_Setting_property_failed.FormatString(id),
                    MessageLevel.Error,
                    new BaseException(x.Message, MessageLevel.Error)
                    ).FixMessage();
            }
        }

        /// <summary>
        /// Ids that are not writable are skipped without a message. Writable ones use their WriteId
        /// and WriteIndex, which may differ from the ids used for reading.
        /// </summary>
        private static void SetPropertyValue(StorableObject obj, EplPropertyId id, MLString value)
        {
            if (id.IsWritable)
            {
                SetPropertyValue(obj, id.WriteId, id.WriteIndex, value);
            }
        }

        /// <summary>
        /// Multi-language properties receive the whole value converted by ToEplanMls; all other
        /// property types get only DefaultText. With an index only that element is replaced;
        /// without one the whole property is set.
        /// </summary>
        private static void SetPropertyValue(StorableObject obj, int id, int? index, MLString value)
        {
            if (obj.Properties.get_Property(id).Definition.Type == PropertyType.MultiLangString)
            {
                if (index != null)
                {
                    obj.Properties.get_Property(id)[index.Value] = value.ToEplanMls();
                }
                else
                {
                    obj.Properties.set_Property(id, value.ToEplanMls());
                }
            }
            else
            {
                if (index != null)
                {
                    obj.Properties.get_Property(id)[index.Value] = value.DefaultText;
                }
                else
                {
                    obj.Properties.set_Property(id, value.DefaultText);
                }
            }
        }

        /// <summary>
        /// Reads one property of a function or similar object. If the object lacks the property,
        /// the article supplied by the caller is used instead when it has the property; otherwise
        /// the result is empty. Any failure is reported and turned into an empty MLString.
        /// </summary>
        private static MLString GetPropertyValue(StorableObject obj, Article objArticle, int index, EplPropertyId id)
        {
            try
            {
                if (!obj.Properties.Exists(id.ReadId))
                {
                    if (objArticle != null && objArticle.Properties.Exists(id.ReadId))
                    {
                        obj = objArticle;
                    }
                    else
                    {
                        return new MLString();
                    }
                }

                PropertyValue val = obj.Properties.get_Property(id.ReadId);
                PropertyDefinition propDef = val.Definition;

                // A ReadIndex from the configuration wins over the caller's index. Example:
                // ReadIndex 3 on an indexed property reads element 3 whatever index was passed,
                // while ReadIndex 3 on a plain property throws and ends in the catch below.
                if (id.ReadIndex != null)
                {
                    if (propDef.IsIndexed)
                    {
                        val = val[id.ReadIndex.Value];
                    }
                    else
                    {
                        throw new Exception("An index was configured for a non-indexed property.");
                    }
                }
                else if (propDef.IsIndexed)
                {
                    // For an indexed property without a configured index, the caller's index (such
                    // as the one kept in EplanObject) selects the element.
                    val = val[index];
                }

                if (val.IsEmpty)
                {
                    return new MLString();
                }

                // Multi-language values keep all languages; other types are turned into text with
                // ToStringSafe.
                if (propDef.Type == PropertyType.MultiLangString)
                {
                    return new MLString(val.ToMultiLangString());
                }

                return new MLString(val.ToStringSafe());
            }
            catch (Exception x)
            {
                new BaseException(
                    Resources.Msg_Reading_property_failed.FormatString(id),
                    MessageLevel.Error,
                    new BaseException(x.Message, MessageLevel.Error)
                    ).FixMessage();
            }
            return new MLString();
        }

        #region Free Properties

        /// <summary>
        /// Writes a value under a configured name. Nothing happens, not even removal of an older
        /// free property, unless at least one configured id is writable. The slot of a free
        /// property already named like this is remembered before that property is cleared, so a
        /// free-property id without its own WriteIndex rewrites the same slot.
        /// </summary>
        private static void AddProperty(EplanPart article, string propertyName, MLString value)
        {
            List<EplPropertyId> propIds = AddinConfiguration.GetPropertyIds(propertyName);
            if (!propIds.Any(x => x.IsWritable))
            {
                return;
            }

            try
            {
                Extensions.LogWarning($">> Setting property '{propertyName}'...");
                // Example: the name is found at slot 5 and the id has a null WriteIndex, so name
                // and value are written back to slot 5. If the name is not found, no slot is known
                // and the free-property write is skipped.
                int? nameIndex = SearchFreePropertyIndex(article, propertyName, out int foundIndex) ? foundIndex : (int?)null;
                TryRemoveFreePropertyByName(article, propertyName);

                propIds
                    .Where(x => x.IsWritable)
                    .ForEach(x =>
                    {
                        Extensions.LogWarning($">>>> Add/Set {x.WriteId}:{x.WriteIndex}");
                        if (x.WriteId == FreePropertyValuePropertyId)
                        {
                            // A WriteIndex from the configuration takes precedence over the slot
                            // found by name.
                            AddFreeProperty(article, x.WriteIndex ?? nameIndex, propertyName, value);
                        }
                        else
                        {
                            SetPropertyValue(article, x, value);
                        }
                    });
            }
            finally
            {
                // Closes the '>>' log bracket even when a write throws.
                Extensions.LogWarning("<<");
            }
        }

        /// <summary>
        /// Clears a configured property. Any free property found under the name is blanked first.
        /// Then each writable id is emptied: free-property ids only at their configured WriteIndex,
        /// other ids by writing an empty MLString.
        /// </summary>
        private static void RemoveProperty(EplanPart article, string propertyName)
        {
            try
            {
                Extensions.LogWarning($">> Removing property '{propertyName}'...");
                TryRemoveFreePropertyByName(article, propertyName);

                AddinConfiguration.GetPropertyIds(propertyName)
                    .Where(x => x.IsWritable)
                    .ForEach(x =>
                    {
                        Extensions.LogWarning($">>>> Remove {x.WriteId}:{x.WriteIndex}");
                        if (x.WriteId == FreePropertyValuePropertyId)
                        {
                            // A free-property id without a WriteIndex has nothing left to clear
                            // here, because the search by name above already blanked the matching
                            // slot.
                            RemoveFreeProperty(article, x.WriteIndex);
                        }
                        else
                        {
                            SetPropertyValue(article, x, new MLString());
                        }
                    });
            }
            finally
            {
                Extensions.LogWarning("<<");
            }
        }

        /// <summary>
        /// Looks up a free-property value. A configured index is used as is, without checking the
        /// stored name; otherwise the index is found by searching the names. No index or no article
        /// yields empty text.
        /// </summary>
        private static MLString GetFreePropertyValue(EplanPart article, int? configuredIndex, string propertyName)
        {
            if (article == null)
            {
                return new MLString();
            }

            int index;
            if (configuredIndex != null) // prefer the index configured in the property id
            {
                index = configuredIndex.Value;
            }
            else if (!SearchFreePropertyIndex(article, propertyName, out index)) // fall back to the property name
            {
                return new MLString();
            }

            // ObjA is used when present, otherwise ObjB; the overload for the wrapped type does
            // the read. The other EplanPart-level free-property methods below follow the same
            // choice.
            if (article.ObjA != null)
            {
                return GetFreePropertyValue(article.ObjA, index);
            }
            else
            {
                return GetFreePropertyValue(article.ObjB, index);
            }
        }

        private static MLString GetFreePropertyValue(Article article, int index)
        {
            // Reads the value slot at the given index and keeps every language; an empty slot
            // gives an empty MLString.
            PropertyValue val = article.Properties.get_Property((ArticlePropertyId)FreePropertyValuePropertyId, index);
            if (!val.IsEmpty)
            {
                return new MLString(val.ToMultiLangString());
            }
            return new MLString();
        }

        /// <summary>
        /// A null index means no slot was configured and none was found by name, so nothing is
        /// written.
        /// </summary>
        private static void AddFreeProperty(EplanPart article, int? index, string propertyName, MLString value)
        {
            if (index == null)
            {
                return;
            }
            if (article.ObjA != null)
            {
                AddFreeProperty(article.ObjA, index.Value, propertyName, value);
            }
            else
            {
                AddFreeProperty(article.ObjB, index.Value, propertyName, value);
            }
        }

        /// <summary>
        /// Writes the name into the name slot and the value into the value slot at the same index,
        /// keeping the pair aligned for SearchFreePropertyIndex.
        /// </summary>
        private static void AddFreeProperty(Article article, int index, string propertyName, MLString value)
        {
            article.Properties.get_Property((ArticlePropertyId)FreePropertyNamePropertyId, index).Set(propertyName.ToMultiLangString());
            article.Properties.get_Property((ArticlePropertyId)FreePropertyValuePropertyId, index).Set(value.ToEplanMls());
        }

        /// <summary>
        /// Blanks the free property stored under this name, if any. AddProperty and RemoveProperty
        /// call it before they touch the configured slots.
        /// </summary>
        private static void TryRemoveFreePropertyByName(EplanPart article, string propertyName)
        {
            Extensions.LogWarning(">>>> Try removing by name.");
            if (!SearchFreePropertyIndex(article, propertyName, out int index))
            {
                return;
            }

            Extensions.LogWarning(">>>> Remove by name.");

            if (article.ObjA != null)
            {
                RemoveFreeProperty(article.ObjA, index);
            }
            else
            {
                RemoveFreeProperty(article.ObjB, index);
            }
        }

        /// <summary>
        /// A null WriteIndex leaves the free properties untouched.
        /// </summary>
        private static void RemoveFreeProperty(EplanPart article, int? index)
        {
            if (index == null)
            {
                return;
            }
            if (article.ObjA != null)
            {
                RemoveFreeProperty(article.ObjA, index.Value);
            }
            else
            {
                RemoveFreeProperty(article.ObjB, index.Value);
            }
        }

        /// <summary>
        /// Both slots are blanked, so a later search by name no longer finds this index.
        /// </summary>
        private static void RemoveFreeProperty(Article article, int index)
        {
            MultiLangString empty = string.Empty.ToMultiLangString();
            article.Properties.get_Property((ArticlePropertyId)FreePropertyNamePropertyId, index).Set(empty);
            article.Properties.get_Property((ArticlePropertyId)FreePropertyValuePropertyId, index).Set(empty);
        }

        private static bool SearchFreePropertyIndex(EplanPart article, string propertyName, out int index)
        {
            if (article.ObjA != null)
            {
                return SearchFreePropertyIndex(article.ObjA, propertyName, out index);
            }
            else
            {
                return SearchFreePropertyIndex(article.ObjB, propertyName, out index);
            }
        }

        /// <summary>
        /// Scans the indexes present on the name property and compares the default-language text in
        /// upper case, so case is ignored. Example: a stored "lanvolia.deviceid" matches
        /// "Lanvolia.DeviceId". The first match wins, and index stays -1 when none matches.
        /// </summary>
        private static bool SearchFreePropertyIndex(Article article, string propertyName, out int index)
        {
            index = -1;
            propertyName = propertyName.ToUpper();
            PropertyValue val = article.Properties.get_Property((ArticlePropertyId)FreePropertyNamePropertyId);

            foreach (int i in val.Indexes)
            {
                if (val[i].ToString(ISOCode.Language.L_DEfAULT, string.Empty).ToUpper() == propertyName)
                {
                    index = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the user-and-time stamp through the EplanObject overload of SetPropertyValue, so
        /// a failed write is reported rather than thrown.
        /// </summary>
        private static void SetLastChangedInfo(EplanObject article, string lastChangedValue)
        {
            EplPropertyId lastChangedInfoId = article.ObjA != null ?
                GetLastChangedInfoPropertyId() : new EplPropertyId(LastChangedInfoPropertyId);

            SetPropertyValue(article, lastChangedInfoId, new MLString(lastChangedValue));
        }

        private static EplPropertyId GetLastChangedInfoPropertyId()
        {
            return new EplPropertyId(LastChangedInfoPropertyId);
        }

        #endregion Free Properties

        #region MasterData

        /// <summary>
        /// Parts-database counterpart of the StorableObject writer. Ids that are not writable are
        /// skipped. Multi-language properties take the full value and other types take DefaultText.
        /// A WriteIndex selects a single element.
        /// </summary>
        private static void SetPropertyValue(MDPart obj, EplPropertyId id, MLString value)
        {
            if (!id.IsWritable)
            {
                return;
            }

            if (obj.Properties.get_Property(id.WriteId).Definition.Type == MDPropertyDefinition.MDPropertyType.MultiLangString)
            {
                if (id.WriteIndex != null)
                {
                    obj.Properties.get_Property(id.WriteId)[id.WriteIndex.Value] = value.ToEplanMls();
                }
                else
                {
                    obj.Properties.set_Property(id.WriteId, value.ToEplanMls());
                }
            }
            else
            {
                if (id.WriteIndex != null)
                {
                    obj.Properties.get_Property(id.WriteId)[id.WriteIndex.Value] = value.DefaultText;
                }
                else
                {
                    obj.Properties.set_Property(id.WriteId, value.DefaultText);
                }
            }
        }

        /// <summary>
        /// Parts-database reader. Unlike the project reader it has no fallback object and no
        /// IsIndexed check: a configured ReadIndex is applied directly. Any exception is reported
        /// and turns into empty text.
        /// </summary>
        private static MLString GetPropertyValue(MDPart obj, EplPropertyId id)
        {
            try
            {
                MDPropertyValue val = obj.Properties.get_Property(id.ReadId);
                if (id.ReadIndex != null)
                {
                    val = val[id.ReadIndex.Value];
                }

                if (val.IsEmpty)
                {
                    return new MLString();
                }

                if (val.Definition.Type == MDPropertyDefinition.MDPropertyType.MultiLangString)
                {
                    return new MLString(val.ToMultiLangString());
                }

                return new MLString(val.ToString());
            }
            catch (Exception x)
            {
                new BaseException(
                    Resources.Msg_Reading_property_failed.FormatString(id),
                    MessageLevel.Error,
                    new BaseException(x.Message, MessageLevel.Error)
                    ).FixMessage();
            }
            return new MLString();
        }

        /// <summary>
        /// Same as the Article version, reading a parts-database part's value slot.
        /// </summary>
        private static MLString GetFreePropertyValue(MDPart article, int index)
        {
            MDPropertyValue val = article.Properties.get_Property((PartPropertyId)FreePropertyValuePropertyId, index);
            if (!val.IsEmpty)
            {
                return new MLString(val.ToMultiLangString());
            }
            return new MLString();
        }

        /// <summary>
        /// Writes name and value at the same index, as the Article overload does.
        /// </summary>
        private static void AddFreeProperty(MDPart article, int index, string propertyName, MLString value)
        {
            article.Properties.get_Property((PartPropertyId)FreePropertyNamePropertyId, index).Set(propertyName.ToMultiLangString());
            article.Properties.get_Property((PartPropertyId)FreePropertyValuePropertyId, index).Set(value.ToEplanMls());
        }

        private static void RemoveFreeProperty(MDPart article, int index)
        {
            MultiLangString empty = string.Empty.ToMultiLangString();
            article.Properties.get_Property((PartPropertyId)FreePropertyNamePropertyId, index).Set(empty);
            article.Properties.get_Property((PartPropertyId)FreePropertyValuePropertyId, index).Set(empty);
        }

        /// <summary>
        /// The same case-insensitive, first-match search as the Article overload, over the part's
        /// name slots.
        /// </summary>
        private static bool SearchFreePropertyIndex(MDPart article, string propertyName, out int index)
        {
            index = -1;
            propertyName = propertyName.ToUpper();
            MDPropertyValue val = article.Properties.get_Property((PartPropertyId)FreePropertyNamePropertyId);

            foreach (int i in val.Indexes)
            {
                if (val[i].ToString(ISOCode.Language.L_DEfAULT, string.Empty).ToUpper() == propertyName)
                {
                    index = i;
                    return true;
                }
            }
            return false;
        }
        #endregion MasterData

        /// <summary>
        /// Set from outside; within this class only CreateDeviceListFilter reads it.
        /// </summary>
        public static bool EplVersion2023
        {
            get => _eplVersion2023;
            set => _eplVersion2023 = value;
        }

        /// <summary>
        /// Maps the configured language codes to 1-based positions in SupportedLanguages. Example:
        /// "en" and "hu" give [2, 4]. GetLanguageConfig only returns supported codes, so no
        /// position is 0.
        /// </summary>
        public static int[] GetLanguageConfigIds => GetLanguageConfig().Select(x => SupportedLanguages.IndexOf(x) + 1).ToArray();

        /// <summary>
        /// Needed after the project's language setting changes or another project becomes current,
        /// because the cache does not track which project it came from.
        /// </summary>
        public static void ResetLanguageConfig()
        {
            _currentLanguageConfig = null;
        }

        /// <summary>
        /// Computes the configured languages once and caches them. Codes from the current project's
        /// properties are lower-cased and kept only when supported, in their configured order.
        /// </summary>
        public static IEnumerable<string> GetLanguageConfig()
        {
            if (_currentLanguageConfig == null)
            {
                Project currentProject = GetCurrentProject();
                if (currentProject != null)
                {
                    _currentLanguageConfig = AddinConfiguration.ProjectProperties(currentProject).LanguagesAsArray
                        .Select(x => x.ToLowerInvariant())
                        .Where(SupportedLanguages.Contains)
                        .ToArray();
                }

                // With no open project, or no supported code among the configured ones, all four
                // languages are used. This fallback is cached too until ResetLanguageConfig.
                if (_currentLanguageConfig == null || !_currentLanguageConfig.Any())
                {
                    _currentLanguageConfig = SupportedLanguages.ToArray();
                }
            }
            return _currentLanguageConfig;
        }

        /// <summary>
        /// Inverse of GetLanguageConfigIds. Each argument is a 1-based position in
        /// SupportedLanguages, and values outside 1..4, such as 0, are dropped. Example: (1, 3, 0)
        /// stores the codes "de" and "fr". The cache is then cleared so the next GetLanguageConfig
        /// reads the new setting.
        /// </summary>
        public static void SetLanguageIndices(int lng0, int lng1, int lng2)
        {
            List<string> langs = new List<string>();
            if (lng0 > 0 && lng0 <= SupportedLanguages.Count)
            {
                langs.Add(SupportedLanguages[lng0 - 1]);
            }
            if (lng1 > 0 && lng1 <= SupportedLanguages.Count)
            {
                langs.Add(SupportedLanguages[lng1 - 1]);
            }
            if (lng2 > 0 && lng2 <= SupportedLanguages.Count)
            {
                langs.Add(SupportedLanguages[lng2 - 1]);
            }

            AddinConfiguration.ProjectProperties().Languages = langs.Concatenate(",");
            ResetLanguageConfig(); // recalculate the language configuration
        }

        /// <summary>
        /// Builds one ArticleItem per part number and assembly flag in the current project. Each
        /// item gets the project references whose article has the same part number and the same
        /// assembly flag. Assembly items are then registered as owners of the items for their
        /// components. Only the non-assembly items are returned. Without a current project the
        /// result is an empty list.
        /// </summary>
        public static List<ArticleItem> GetArticleItems(bool includeInvalidReferences = false)
        {
            Project project = GetCurrentProject();
            if (project == null)
            {
                return new List<ArticleItem>();
            }

            // Grouping by the pair keeps part numbers unique within the assembly items and within
            // the other items, which the ToDictionary calls below rely on. A part number used both
            // as an assembly and as a plain article yields two items.
            List<ArticleItem> allProjectArticles = project.Articles
                .GroupBy(x => new { PartNumber = x.PartNr, IsAssembly = IsAssembly(x) })
                .Select(x => new ArticleItem(x.Key.PartNumber,
                    x,
                    new DMObjectsFinder(project).GetArticleReferences(new ArticleReferencesFilter { PartNr = x.Key.PartNumber })
                    .Where(y => y.Article != null)
                    .Where(y => IsAssembly(y.Article) == x.Key.IsAssembly)
                    .ToArray(),
                    x.Key.IsAssembly))
                .ToList();

            // References whose article is missing join the non-assembly item of their part number.
            // If the project has no such item, they get a new item with no articles.
            if (includeInvalidReferences)
            {
                new DMObjectsFinder(project).GetArticleReferences(null)
                    .Where(x => x.Article == null)
                    .GroupBy(x => x.PartNr)
                    .ToList()
                    .ForEach(x =>
                    {
                        ArticleItem item = allProjectArticles.SingleOrDefault(y => y.PartNumber == x.Key && !y.IsAssembly);
                        if (item == null)
                        {
                            item = new ArticleItem(x.Key, Enumerable.Empty<Article>(), null, false);
                            allProjectArticles.Add(item);
                        }
                        item.AddReferences(x);
                    });
            }

            var assemblies = allProjectArticles.Where(x => x.IsAssembly).ToDictionary(x => x.PartNumber, x => x);
            var individualArticles = allProjectArticles.Except(assemblies.Values).ToDictionary(x => x.PartNumber, x => x);

            // Fill components (assemblies and individuals) of assemblies with owning assemblies.
            assemblies.Values.ForEach(x => GetComponents(x.Article).ForEach(y =>
            {
                // A component that is the assembly's own article is skipped, so an item is not
                // made its own owner.
                if (x.Article == y.Article)
                {
                    return;
                }
                // A part number can match both dictionaries, and then both items receive the
                // owner.
                if (individualArticles.ContainsKey(y.PartNr))
                {
                    individualArticles[y.PartNr].AddOwnerAssembly(x);
                }
                if (assemblies.ContainsKey(y.PartNr))
                {
                    assemblies[y.PartNr].AddOwnerAssembly(x);
                }
            }));

            return individualArticles.Values.ToList();
        }

        /// <summary>
        /// Reads the node key from the project properties and parses everything after its first
        /// character. Example: a key "X42" gives 42. An empty key, a one-character key or a
        /// non-numeric rest gives null.
        /// </summary>
        public static int? GetCurrentLanvoliaNodeId(Project project = null)
        {
            string prop = AddinConfiguration.ProjectProperties(project).MflKey;
            if (prop.IsEmpty())
            {
                return null;
            }

            if (int.TryParse(prop.Substring(1), out int id))
            {
                return id;
            }
            return null;
        }

        /// <summary>
        /// Example: name "Plant" and id 42 give "'Plant' (42)"; without a stored name the result is
        /// "&lt;42&gt;".
        /// </summary>
        public static string GetLanvoliaNodeNameToDisplay(int nodeId, Project project = null)
        {
            string name = AddinConfiguration.ProjectProperties(project).MflName.DefaultText;
            return name.IsEmpty() ? $"<{nodeId}>" : $"'{name}' ({nodeId})";
        }

        public static bool IsArticleFromLanvolia(Article article)
        {
            return IsArticleFromLanvolia(article, out _);
        }

        /// <summary>
        /// True only for a positive DeviceId. A null article leaves deviceId at 0.
        /// </summary>
        public static bool IsArticleFromLanvolia(Article article, out int deviceId)
        {
            deviceId = 0;
            if (article != null)
            {
                deviceId = GetPropertyValue(article, "Lanvolia.DeviceId").ToInt(0);
            }
            return deviceId > 0;
        }

        public static void SetDocuments(MDPart part, IEnumerable<DeviceDocumentDto> documents)
        {
            // Remove all external documents.
            ExternalDocumentProperties.ForEach(x => part.Properties.set_Property(x, string.Empty));

            if (documents == null)
            {
                return;
            }
            // Set as many external documents as possible.
            int i = 0;
            foreach (DeviceDocumentDto doc in documents)
            {
                string value = doc.DocumentName;
                if (doc.Description.IsNotEmpty())
                {
                    value += $"\n## @{doc.Description};";
                }
                part.Properties.set_Property(ExternalDocumentProperties[i++], value);
                // Checked after the increment, so the twentieth document is the last one written
                // and later ones are dropped instead of indexing past the array.
                if (i == ExternalDocumentProperties.Length)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the project name when a project is open. Otherwise it returns def, or empty text
        /// when def is null.
        /// </summary>
        public static string GetCurrentProjectName(string def = null)
        {
            Project currentProject = GetCurrentProject();
            return currentProject != null ? currentProject.Properties.PROJ_NAME.ToStringSafe() : def ?? string.Empty;
        }

        /// <summary>
        /// Reads the description through the fixed ProjectDescriptionPropertyId rather than the
        /// add-in configuration; without a project the result is empty text.
        /// </summary>
        public static string GetCurrentProjectDescription()
        {
            Project currentProject = GetCurrentProject();
            return currentProject != null ? GetPropertyValue(currentProject, new EplPropertyId(ProjectDescriptionPropertyId)).DefaultText : string.Empty;
        }

        /// <summary>
        /// Asks a selection set that locks neither project nor selection for the current project.
        /// Callers in this class treat null as no open project.
        /// </summary>
        public static Project GetCurrentProject()
        {
            return new SelectionSet
                {
                    LockProjectByDefault = false,
                    LockSelectionByDefault = false
                }.GetCurrentProject(false);
        }

        /// <summary>
        /// Returns the first selected function that is a main function or a main terminal, or null
        /// when the selection holds none.
        /// </summary>
        public static Function GetSelectedMainFunction()
        {
            return new SelectionSet
            {
                LockProjectByDefault = false,
                LockSelectionByDefault = false
            }.Selection.OfType<Function>().FirstOrDefault(function => function.IsMainFunction || function is Terminal terminal && terminal.IsMainTerminal);
        }

        /// <summary>
        /// Collects parts-list data from the project properties. NodeId is 0 without a node key,
        /// and IsLocked is true only when the lower-cased setting is "ja" or "yes".
        /// </summary>
        public static PartsListDto GetPartsListDto()
        {
            ProjectProperties prop = AddinConfiguration.ProjectProperties();
            return new PartsListDto
            {
                NodeId = GetCurrentLanvoliaNodeId() ?? 0,
                PartsListName = prop.PartsListName,
                ProjectName = prop.ProjectName,
                ProjectNumber = prop.ProjectNumber,
                PlantName = prop.Plant,
                PlantNumber = prop.PlantNumber,
                PlantCategory = prop.PlantArea,
                InventoryNumber = prop.InventoryNumber,
                Description = prop.Description,
                IsLocked = new[] { "ja", "yes" }.Contains(prop.IsLocked.ToLower()),
            };
        }

        /// <summary>
        /// Runs the filter update for the current project only.
        /// </summary>
        public static void DeviceSelectionFilterUpdate()
        {
            DeviceSelectionFilterUpdate(new[] { GetCurrentProject() });
        }

        /// <summary>
        /// For each project with a node id, replaces the device-selection filter with the part
        /// numbers whose stored device id is approved for that node. The parts database is scanned
        /// once and the result is shared by all projects. The service must connect before any work
        /// starts. Cancelling during the scan ends the update before any filter is written.
        /// </summary>
        public static void DeviceSelectionFilterUpdate(IEnumerable<Project> projects)
        {
            List<KeyValuePair<Project, int?>> mfls = projects
                .ToDictionary(x => x, GetCurrentLanvoliaNodeId)
                .Where(x => x.Value != null)
                .ToList();
            if (!mfls.Any())
            {
                return; // nothing to update
            }

            LanvoliaService service = new LanvoliaService();
            // Without a connection to the client nothing is updated.
            if (!service.ConnectToLanvoliaClient(true))
            {
                return;
            }

            using (Progress progress = new Progress("SimpleProgress"))
            {
                progress.SetTitle(Resources.DeviceSelectionFilterUpdate_Progress_Caption);
                progress.SetAllowCancel(true);
                progress.SetAskOnCancel(true);

                Dictionary<string, int> partNumbers = GetPartNumbersWithLanvoliaIds(progress);
                if (partNumbers == null)
                {
                    return; // cancel
                }

                progress.SetActionText(Resources.DeviceSelectionFilterUpdate_Progress_Part1);

                // Cancelling is turned off after the scan, so once filters start being written,
                // every project in the list gets one.
                progress.SetAllowCancel(false);
                mfls.ForEach(x =>
                {
                    int actNodeId = x.Value.GetValueOrDefault();
                    List<int> apprDevIds = service.GetApprovedDeviceIds(actNodeId);
                    // Example: parts {"P1": 5, "P2": 9} and approved ids [9] give ["P2"].
                    List<string> apprPartNumbers = partNumbers.Where(y => apprDevIds.Contains(y.Value)).Select(y => y.Key).ToList();
                    CreateDeviceListFilter(x.Key, apprPartNumbers);
                });
            }
        }

        /// <summary>
        /// Treats an article as an assembly when its KindOfArticlePropertyId value reads as the
        /// text "4".
        /// </summary>
        private static bool IsAssembly(Article article)
        {
            return article.Properties.get_Property(KindOfArticlePropertyId).ToStringSafe() == "4";
        }

        /// <summary>
        /// Maps part numbers in the parts database to their stored device ids, with one progress
        /// step per part. Once a part number has an id, later parts with that number are skipped.
        /// Parts without a numeric id are left out. Returns null when the user cancels.
        /// </summary>
        private static Dictionary<string, int> GetPartNumbersWithLanvoliaIds(Eplan.EplApi.Base.Progress progress)
        {
            // Determine the LANVOLIA IDs of all parts in the parts database.
            Dictionary<string, int> partNumbers = new Dictionary<string, int>();
            MDPartsManagement pm = new MDPartsManagement();
            using (MDPartsDatabase partsDatabase = pm.OpenDatabase())
            {
                var parts = partsDatabase.Parts;
                progress.SetNeededSteps(parts.Length);

                foreach (MDPart item in parts)
                {
                    progress.SetActionText(Resources.DeviceSelectionFilterUpdate_Progress_Part2.FormatString(item.PartNr));
                    if (!partNumbers.ContainsKey(item.PartNr))
                    {
                        int? lanvoliaId = GetPropertyValue(item, "Lanvolia.DeviceId").ToInt();
                        if (lanvoliaId != null)
                        {
                            partNumbers.Add(item.PartNr, lanvoliaId.Value);
                        }
                    }
                    progress.Step(1);
                    if (progress.Canceled())
                    {
                        return null;
                    }
                }
            }
            return partNumbers;
        }

        /// <summary>
        /// Rebuilds the project's device-selection scheme named after the node, for example
        /// "MFL_42". An existing scheme of that name is removed first, so part numbers from an
        /// earlier run do not remain. The approved part numbers are then stored and the scheme is
        /// marked as last used.
        /// </summary>
        private static void CreateDeviceListFilter(Project project, List<string> approvedPartNumbers)
        {
            int mflNode = GetCurrentLanvoliaNodeId(project).GetValueOrDefault();
            string mflFilter = $"MFL_{mflNode}";

            // Create EPLAN device list selection settings (called filter here).
            ProjectSchemeSetting scheme = new ProjectSchemeSetting();
            scheme.Init("PartSelectionGui.PreSelection", project);
            if (scheme.CheckIfSchemeExists(mflFilter))
            {
                scheme.RemoveScheme(mflFilter);
            }

            string nodeNameToDisplay = GetLanvoliaNodeNameToDisplay(mflNode, project);

            MultiLangString displayName = new MultiLangString();
            displayName.AddString(ISOCode.Language.L_DEfAULT, $"MFL {nodeNameToDisplay}");

            MultiLangString description = new MultiLangString();
            description.AddString(ISOCode.Language.L_DEfAULT, $"Approved devices of {nodeNameToDisplay}.");

            scheme.CreateScheme(mflFilter, displayName, description);
            scheme.SetScheme(mflFilter);

            int index = 0;
            // The captured index grows with each call, so the "Parts" settings take positions 0,
            // 1, 2 and so on in list order.
            approvedPartNumbers.ForEach(x => scheme.SetStringSetting("Parts", x, index++));

            scheme.SetLastUsed(mflFilter);

            ProjectSettings projSett = new ProjectSettings(project);

            if (EplVersion2023)
            {
                projSett = CreateProjectSettings(projSett);
            }
            else
            {
                projSett = CreateObsoleteProjectSettings(projSett);
            }
        }

        private static ProjectSettings CreateProjectSettings(ProjectSettings projSett)
        {
            return projSett;
        }

        private static ProjectSettings CreateObsoleteProjectSettings(ProjectSettings projSett)
        {
            return projSett;
        }

        /// <summary>
        /// Components as listed by the article's ArticleAssemblies; GetArticleItems compares each
        /// with its owning assembly.
        /// </summary>
        private static Assembly[] GetComponents(Article article)
        {
            return article.ArticleAssemblies;
        }

        /// <summary>
        /// Adds the manufacturer only when no existing manufacturer has exactly this short name;
        /// the comparison is case-sensitive.
        /// </summary>
        public static void CreateDummyManufacturerEntry(MDPartsDatabase partsDatabase, string manufacturerName)
        {
            // Create a dummy manufacturer when not available.
            if (partsDatabase.Manufacturers.All(x => x.ShortName != manufacturerName))
            {
                partsDatabase.AddManufacturer(manufacturerName);
            }
        }

        /// <summary>
        /// Maps each Lanvolia manufacturer id to an EPLAN manufacturer short name. For each id, the
        /// first EPLAN manufacturer whose short or long name appears exactly in that id's name list
        /// is taken. Example: names ["KX", "KX Long"] match a manufacturer with short name "KX", so
        /// the id maps to "KX". Ids without a match are left out and, when a log is given, counted
        /// and listed by their names concatenated with "/".
        /// </summary>
        public static Dictionary<int, string> GetManufacturersShortNames(MDPartsDatabase partsDatabase, Dictionary<int, List<string>> lanvoliaManufacturers, ArticlesCreationLog log)
        {
            Dictionary<int, string> result = new Dictionary<int, string>();
            List<Tuple<string, string>> eplManufacturers = partsDatabase.Manufacturers
                .Select(x => new Tuple<string,string>(x.ShortName, x.Properties.get_Property(LongManufacturerNamePropertyId).ToStringSafe())).ToList();
            lanvoliaManufacturers.ForEach(x =>
            {
                Tuple<string, string> man = eplManufacturers.FirstOrDefault(y => x.Value.Contains(y.Item1) || x.Value.Contains(y.Item2));
                if (man != null)
                {
                    result.Add(x.Key, man.Item1);
                }
                else if (log != null)
                {
                    log.MissingManufacturers++;
                    log.Text.AppendLine(Resources.EplanHelper_Manufacturer_missing.FormatString(x.Value.Concatenate("/")));
                }
            });
            return result;
        }

        /// <summary>
        /// Returns the long-name property of the manufacturer with this short name, or null when
        /// there is none.
        /// </summary>
        public static string GetManufacturerLongName(MDPartsDatabase partsDatabase, string manufacturerShortName)
        {
            MDAddress manDesr = partsDatabase.Manufacturers.FirstOrDefault(x => x.ShortName == manufacturerShortName);
            if (manDesr == null)
            {
                return null;
            }
            return manDesr.Properties.get_Property(LongManufacturerNamePropertyId).ToStringSafe();
        }

        /// <summary>
        /// Returns the part for the number, creating it when missing. An existing part is returned
        /// unchanged, without Lanvolia properties or documents, and is only counted as already
        /// existing. A new part gets type Component, the three product group levels set to 1, the
        /// device's Lanvolia properties and its documents. The log is optional.
        /// </summary>
        public static MDPart CreatePart(MDPartsDatabase database, LanvoliaDevice lanvoliaDevice, string partNumber, ArticlesCreationLog log = null)
        {
            MDPart part;
            if (database.ExistsPart(partNumber))
            {
                if (log != null)
                {
                    log.AlreadyExisting++;
                    log.Text.AppendLine(Resources.EplanHelper_Article_has_already_existed.FormatString(partNumber));
                }
                part = database.GetPart(partNumber);
            }
            else
            {
                part = database.AddPart(partNumber, "1");
                part.Type = MDPart.Enums.Type.Component;
                part.Properties.ARTICLE_PRODUCTTOPGROUP = 1;
                part.Properties.ARTICLE_PRODUCTGROUP = 1;
                part.Properties.ARTICLE_PRODUCTSUBGROUP = 1;
                SetLanvoliaPropertiesInPartsDatabase(part, lanvoliaDevice);
                SetDocuments(part, lanvoliaDevice.Documents);
                if (log != null)
                {
                    log.Created++;
                    log.Text.AppendLine(Resources.EplanHelper_Article_has_been_created.FormatString(partNumber));
                }
            }
            return part;
        }

        /// <summary>
        /// Stamp text: the user name, " / ", then the local time as day.month.year with 24-hour
        /// hours:minutes:seconds.
        /// </summary>
        private static string GetUserDateChangeString()
        {
            return Environment.UserName + " / " + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");
        }
    }
}
