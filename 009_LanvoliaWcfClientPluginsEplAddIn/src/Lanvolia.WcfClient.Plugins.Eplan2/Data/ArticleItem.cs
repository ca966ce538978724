/*
 * Wraps every variant of one part number and tracks up to three device records for it: the stored
 * device read from the chosen article, a pending new binding, and the device data fetched from
 * Lanvolia. Bind, Unbind, Update and ClearChanges only change in-memory state. StoreChanges writes
 * the pending state to each variant and then reloads the stored device. Display properties read
 * the new binding first, then the stored device, and show "..." while the Lanvolia data has not
 * been set. References come from this item's own list plus, recursively, those of each owner
 * assembly.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Eplan.EplApi.DataModel;
using Lanvolia.WcfClient.Plugins.Eplan2.Properties;
using Lanvolia.WcfDto.Dtos;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Plugins.Eplan2.Data
{
    public class ArticleItem
    {
        private readonly List<Article> _allVariants;
        private List<ArticleReference> _directReferences;
        /// <summary>
        /// Set by Unbind to the id that was cleared; HasValue marks a pending unbind. ClearChanges
        /// restores it and StoreChanges resets it to null.
        /// </summary>
        private int? _previouslyStoredDeviceId;

        #region Auto Properties

        public Article Article { get; }

        public string PartNumber { get; }

        public virtual bool IsAssembly { get; }

        public string Manufacturer => StoredLanvoliaDevice.GetManufacturerName();

        public string OrderNumber => StoredLanvoliaDevice.DeviceArticleNumber;

        public string TypeNumber => StoredLanvoliaDevice.DeviceArticleType;

        /// <summary>
        /// A pending binding wins over the stored one. For example, stored id 42 followed by Bind
        /// to device 7 gives 7. After Unbind the stored id is 0 and the new device is null, so the
        /// result is 0 and IsBound is false.
        /// </summary>
        public int LanvoliaDeviceId => (NewLanvoliaDevice ?? StoredLanvoliaDevice).DeviceId;

        public bool IsBound => LanvoliaDeviceId > 0;

        public string LanvoliaId => !IsBound ? string.Empty : LanvoliaDeviceId.ToString(CultureInfo.InvariantCulture);

        public LanvoliaDevice DeviceInLanvolia { get; private set; }

        public LanvoliaDevice NewLanvoliaDevice { get; private set; }

        public LanvoliaDevice StoredLanvoliaDevice { get; private set; }

        public bool IsUsed => GetArticleReferences().Any();

        public bool IsUsedDirectly => _directReferences.EmptyIfNull().Any();

        public List<ArticleItem> OwnerAssemblies { get; } = new List<ArticleItem>();

        public bool IsSelected { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ArticleItem"/> class.
        /// </summary>
        /// <param name="allVariants">All model variants.</param>
        public ArticleItem(string partNumber, IEnumerable<Article> allVariants, ArticleReference[] references = null, bool isAssembly = false)
        {
            PartNumber = partNumber;
            // Null variants are dropped, so later per-variant loops never see null.
            _allVariants = allVariants.Where(x => x != null).ToList();

            // Prefers the first variant that IsArticleFromLanvolia accepts, otherwise the first
            // variant. Article is null only when no variants remain.
            Article = _allVariants.FirstOrDefault(EplanHelper.IsArticleFromLanvolia) ?? _allVariants.FirstOrDefault();
            _directReferences = references?.ToList();

            // With no article an empty LanvoliaDevice is used, so the order and type number
            // properties still have an object to read.
            StoredLanvoliaDevice = Article != null ? EplanHelper.GetStoredLanvoliaDevice(Article) : new LanvoliaDevice();
            IsAssembly = isAssembly;
        }

        /// <summary>
        /// Empty when unbound. "..." when bound but SetCorrespondingDeviceFromLanvolia or Bind has
        /// not supplied Lanvolia data yet.
        /// </summary>
        public string LanvoliaManufacturer => !IsBound ? string.Empty : (DeviceInLanvolia == null ? "..." : DeviceInLanvolia.DeviceManufacturerName);

        public string LanvoliaArticleType => !IsBound ? string.Empty : (DeviceInLanvolia == null ? "..." : DeviceInLanvolia.DeviceArticleType);

        public string LanvoliaArticleNumber => !IsBound ? string.Empty : (DeviceInLanvolia == null ? "..." : DeviceInLanvolia.DeviceArticleNumber);

        public string IsApproved => (!IsBound) ? string.Empty : (DeviceInLanvolia == null ? "..." : GetIsApprovedAsString(DeviceInLanvolia.IsApproved));

        public ComposedDeviceDto CurrentlyLinkedDeviceInfo
        {
            get
            {
                var deviceId = LanvoliaDeviceId;

                // Id 0 is the unbound marker used throughout this class.
                if (deviceId == 0)
                {
                    // Nothing is linked - skip.
                    return null;
                }

                return new ComposedDeviceDto
                           {
                               Device = new DeviceDto
                                            {
                                                Id = deviceId,
                                            }
                           };
            }
        }

        public IEnumerable<ArticleReferenceInfo> GetArticleReferences()
        {
            // Direct references whose wrapper has no Owner are skipped. Each owner assembly's
            // references are then gathered recursively and tagged via SetAssemblyPart with that
            // assembly and this item as the part.
            return _directReferences.EmptyIfNull()
                .Select(x => new ArticleReferenceInfo(this, x)).Where(x => x.Owner != null)
                .Concat(OwnerAssemblies.SelectMany(x => x.GetArticleReferences().OnEach(y => y.SetAssemblyPart(x, this))));
        }

        public void AddOwnerAssembly(ArticleItem ownerAssembly)
        {
            OwnerAssemblies.Add(ownerAssembly);
        }

        public void SetCorrespondingDeviceFromLanvolia(LanvoliaDevice data)
        {
            DeviceInLanvolia = data;
        }

        public bool IsModified()
        {
            // Counts as modified when an unbind is pending, or when a new binding differs from
            // what is stored.
            return _previouslyStoredDeviceId.HasValue || (NewLanvoliaDevice != null && NewLanvoliaDevice.Differs(StoredLanvoliaDevice, true));
        }

        public bool NeedsUpdate()
        {
            // True only when bound, with no pending binding, with Lanvolia data loaded, and with
            // that data differing from the stored device.
            return IsBound && NewLanvoliaDevice == null && DeviceInLanvolia != null && StoredLanvoliaDevice.Differs(DeviceInLanvolia, true);
        }

        public void Unbind()
        {
            // The id must be captured before it is zeroed, otherwise ClearChanges could not
            // restore it.
            _previouslyStoredDeviceId = StoredLanvoliaDevice.DeviceId;
            StoredLanvoliaDevice.DeviceId = 0;
            NewLanvoliaDevice = null;
            DeviceInLanvolia = null;
        }

        public void Bind(LanvoliaDevice newDevice)
        {
            // Setting DeviceInLanvolia too makes the Lanvolia display properties show the new
            // device at once.
            NewLanvoliaDevice = DeviceInLanvolia = newDevice;
        }

        public void StoreChanges()
        {
            if (Article == null)
            {
                return;
            }

            var modified = false;

            _allVariants.ForEach(x =>
                {
                    ((StorableObject)x).LockObject();
                    Extensions.LogWarning($"Writing object {x.PartNr}, {x.VariantNr}");

                    // A pending binding takes precedence: after Unbind then Bind, the variants get
                    // the new properties instead of being unbound.
                    if (_previouslyStoredDeviceId.HasValue && NewLanvoliaDevice == null)
                    {
                        EplanHelper.UnBindArticle(x);
                        modified = true;
                    }
                    else if (NewLanvoliaDevice != null)
                    {
                        EplanHelper.SetLanvoliaProperties(x, NewLanvoliaDevice);
                        modified = true;
                    }

                    Extensions.LogWarning("Done.");
                    Extensions.LogWarning("-");
                });

            if (modified)
            {
                //Reload from the 1st Article
                StoredLanvoliaDevice = EplanHelper.GetStoredLanvoliaDevice(Article);
                // Cleared so that IsModified turns false once the reloaded stored device reflects
                // what was written.
                NewLanvoliaDevice = null;
            }

            // Reset even when nothing was written, so a pending unbind is consumed by a single
            // StoreChanges.
            _previouslyStoredDeviceId = null;
        }

        public void StoreExtraInfoForUnboundArticle(LanvoliaDevice unboundArticleInfo)
        {
            if (Article == null)
            {
                return;
            }

            // One LockingStep spans the writes to all variants.
            using (new LockingStep())
            {
                _allVariants.ForEach(x =>
                    {
                        ((StorableObject)x).LockObject();
                        EplanHelper.UpdateUnboundProjectArticle(x, unboundArticleInfo);
                    });
            }
        }

        /// <summary>
        /// Restores to its initial state.
        /// </summary>
        public void ClearChanges()
        {
            if (_previouslyStoredDeviceId.HasValue)
            {
                StoredLanvoliaDevice.DeviceId = _previouslyStoredDeviceId.Value;
                _previouslyStoredDeviceId = null;
            }

            NewLanvoliaDevice = null;
        }

        public int GetCountOfAssemblyPart(string partNumber)
        {
            if (Article == null)
            {
                return 0;
            }

            // Adds the Count of every assembly entry with that part number. For example, entries
            // with counts 2 and 3 give 5; no match gives 0.
            return Article.ArticleAssemblies.Where(x => x.PartNr == partNumber).Sum(x => x.Count);
        }

        public void AddReferences(IEnumerable<ArticleReference> articleReferences)
        {
            // The list is created lazily because the constructor keeps null when no references
            // were passed.
            if (_directReferences == null)
            {
                _directReferences = new List<ArticleReference>();
            }

            _directReferences.AddRange(articleReferences);
        }

        public void Update()
        {
            // Adopts the fetched Lanvolia device as the pending binding, or marks the item for
            // unbinding when none was found.
            if (DeviceInLanvolia != null)
            {
                Bind(DeviceInLanvolia);
            }
            else
            {
                Unbind();
            }
        }

        private string GetIsApprovedAsString(bool isApproved)
        {
            return isApproved ? Resources.Approved : Resources.NotApproved;
        }
    }
}
