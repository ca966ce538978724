/*
 * Wraps one article reference placed on a project object and turns it into a parts list entry for
 * the service. The constructor resolves the owning object and derives panel placement,
 * neutralisation attributes and an assembly label. When the owner is not a connection, function or
 * 3D function, it leaves everything but Owner unset. SetAssemblyPart may then re-point the entry
 * at one part inside an assembly, scaling the count. CreatePartsListItem reads Article, Owner and
 * Reference to fill a PartsListItemDto.
 */
using Eplan.EplApi.DataModel;
using Eplan.EplApi.DataModel.E3D;
using Lanvolia.WcfClient.Plugins.Common;
using Lanvolia.WcfDto.Dtos;
using OwnerObject = Eplan.EplApi.DataModel.StorableObject;

namespace Lanvolia.WcfClient.Plugins.Eplan2.Data
{
    public class ArticleReferenceInfo
    {
        public ArticleReferenceInfo(ArticleItem article, ArticleReference articleRef)
        {
            this.Article = article;
            this.Reference = articleRef;

            // Connections fall through with IsPanelPlacement left false. Functions count as panel
            // placed only when manually placed on a panel or sub-panel document. 3D functions
            // always count as panel placed.
            this.Owner = articleRef.ParentObject;
            if (this.Owner is Connection)
            {
            }
            else if (this.Owner is Function)
            {
                this.IsPanelPlacement = (((Function)this.Owner).ManualPlacementType == DocumentTypeManager.DocumentType.Panel || ((Function)this.Owner).ManualPlacementType == DocumentTypeManager.DocumentType.SubPanel);
            }
            else if (this.Owner is Function3D)
            {
                this.IsPanelPlacement = true;
            }
            else
            {
                // Any other owner type leaves Owner null and every other property at its default,
                // because the rest of the constructor reads owner properties.
                this.Owner = null;
                return;
            }

            this.Attributes = new LanvoliaAttributesModel(articleRef);
            this.DeviceName = (string)this.Owner.Properties.PROJECT_FUNC_DESC;
            this.PartNumber = this.Article.PartNumber;
            this.Count = articleRef.Count;

            // The assembly label falls back from order number to type number to part number,
            // taking the first non-empty one.
            if (article.IsAssembly)
            {
                this.AssemblyOrderNumber = article.OrderNumber;
                if (this.AssemblyOrderNumber.IsEmpty())
                {
                    this.AssemblyOrderNumber = article.TypeNumber;
                }

                if (this.AssemblyOrderNumber.IsEmpty())
                {
                    this.AssemblyOrderNumber = article.PartNumber;
                }

                this.AssemblyManufacturer = article.Manufacturer;
            }
        }

        public ArticleItem Article { get; private set; }
        public ArticleReference Reference { get; }
        public LanvoliaAttributesModel Attributes { get; }
        public string DeviceName { get; }
        public OwnerObject Owner { get; }
        public bool IsPanelPlacement { get; }
        public string AssemblyOrderNumber { get; }
        public string AssemblyManufacturer { get; }
        
        public string PartNumber { get; private set; }
        public int Count { get; private set; }

        /// <summary>
        /// Narrows the entry to one part of an assembly. The part number becomes "assembly/part"
        /// and the count becomes references times parts per assembly, e.g. Count 2 with 3 parts per
        /// assembly gives 6. Article is replaced, so a later CreatePartsListItem reads the part's
        /// data. Each further call appends another segment and multiplies again.
        /// </summary>
        public void SetAssemblyPart(ArticleItem ownerAssembly, ArticleItem assemblyPart)
        {
            this.PartNumber += $"/{assemblyPart.PartNumber}";
            this.Count = this.Count * ownerAssembly.GetCountOfAssemblyPart(assemblyPart.PartNumber);
            this.Article = assemblyPart;
        }

        /// <summary>
        /// Builds the DTO from the current state and needs a non-null Owner, since the device tags
        /// are read from it unconditionally.
        /// </summary>
        public PartsListItemDto CreatePartsListItem(PartsListGenerationOptions options)
        {
            var partsListItem = new PartsListItemDto
            {
                IsNeutral = this.Attributes.GetIsManufactureNeutral(),
                Neutralisation = (Lanvolia.WcfDto.Enums.CadDeviceNeutralisationEnum)this.Attributes.GetNeutralization(),
            };

            // Device id exists only for standard or optional mechanic/fluid/electric
            if (partsListItem.HasStandardNeutralisation())
            {
                partsListItem.DeviceId = this.Article.LanvoliaDeviceId;
            }

            // Lanvolia id can allways exist
            partsListItem.ImportLanvoliaId = this.Article.LanvoliaId;

            // Without an underlying Article object only the part number is exported. Otherwise the
            // stored device data for this owner and reference position supplies the manufacturer,
            // numbers and texts.
            if (this.Article.Article == null)
            {
                // Custom article
                partsListItem.ImportPartNumberOfSupplier = this.Article.PartNumber;
            }
            else
            {
                var device = EplanHelper.GetStoredLanvoliaDevice(this.Owner, this.Article.Article, this.Reference.ReferencePos);
                partsListItem.ImportManufacturerName = device.GetManufacturerName(options.AlternativeManufacturerNames);
                partsListItem.ImportArticleNumber = device.DeviceArticleNumber;
                partsListItem.ImportArticleType = device.DeviceArticleType;
                partsListItem.ImportDescription = device.GetDescription();
                partsListItem.ImportDenomination = device.Denomination;
                partsListItem.ImportStandard = device.Standard;
                partsListItem.ImportReplacementOrWearingPart = device.ReplacementOrWearingPart;
                partsListItem.ImportPartNumberOfSupplier = device.PartNumberOfSupplier;
                partsListItem.ImportUnitOfQuantity = device.UnitOfQuantity;
                partsListItem.ImportUnitOfQuantityValue = device.UnitOfQuantityValue;
                partsListItem.ImportDeviceClassification = device.DeviceClassification;
                partsListItem.ImportIdentNumber = device.IdentNumberPartsList;
                partsListItem.ImportPosition = device.Position;
            }

            // The option picks between the names and the ids of the plant, location, main part and
            // sub part tag segments.
            if (options.IncludePrefixInDtParts)
            {
                partsListItem.DeviceTagPlant = this.Owner.Properties.ORDER_NAME_PLANT.ToStringSafe();
                partsListItem.DeviceTagLocation = this.Owner.Properties.ORDER_NAME_LOC.ToStringSafe();
                partsListItem.DeviceTagMainPart = this.Owner.Properties.ORDER_NAME_MAINPART.ToStringSafe();
                partsListItem.DeviceTagSubPart = this.Owner.Properties.ORDER_NAME_SUBPART.ToStringSafe();
            }
            else
            {
                partsListItem.DeviceTagPlant = this.Owner.Properties.ORDER_ID_PLANT.ToStringSafe();
                partsListItem.DeviceTagLocation = this.Owner.Properties.ORDER_ID_LOC.ToStringSafe();
                partsListItem.DeviceTagMainPart = this.Owner.Properties.ORDER_ID_MAINPART.ToStringSafe();
                partsListItem.DeviceTagSubPart = this.Owner.Properties.ORDER_ID_SUBPART.ToStringSafe();
            }

            partsListItem.DeviceTagFull = this.Owner.Properties.PROJECT_FUNC_TAGFULLNAME.ToStringSafe();

            // Manufacturer "M" and order number "123" give "M | 123"; with no manufacturer the
            // result is just "123".
            if (this.AssemblyOrderNumber.IsNotEmpty())
            {
                partsListItem.ImportAssemblyOrModule = this.AssemblyManufacturer.IsNotEmpty() ? $"{this.AssemblyManufacturer} | {this.AssemblyOrderNumber}" : this.AssemblyOrderNumber;
            }

            return partsListItem;
        }
    }
}
