namespace Lanvolia.WcfClient.Common.Entities.PartsLists
{
    using AutoMapper;
    using System;
    using Lanvolia.Common;
    using Lanvolia.WcfClient.Common.Enums;
    using Interfaces;

    /// <summary>
    ///     Represents a single parts list
    /// </summary>   
    public class PartsList : IBaseItem, IGetClone<PartsList>
    {
        /// <summary>
        /// Gets or sets the date created.
        /// </summary>
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Gets or sets the date updated.
        /// </summary>
        public DateTime DateUpdated { get; set; }

        /// <summary>
        ///     Gets or sets the id of the parts list.
        /// </summary>
        public int? Id { get; set; }

        /// <summary>
        /// Gets or sets the key of the image.
        /// </summary>
        /// <value>
        /// The key of the image.
        /// </value>
        public string ImageKey
        {
            // Fixed per type and never stored, so every instance reports the same key. Text starts
            // with it, so changing this value changes every Text value too.
            get
            {
                return "PartsList";
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is valid.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        public bool? IsValid { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is locked].
        /// </summary>
        /// <value>
        /// <c>true</c> if [is locked]; otherwise, <c>false</c>.
        /// </value>
        public bool IsLocked { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is parts list verification control by Oem requested].
        /// </summary>
        /// <value>
        /// <c>true</c> if [is parts list verification control by Oem requested]; otherwise, <c>false</c>.
        /// </value>
        public bool IsPartsListVerificationByOemRequested { get; set; }

        /// <summary>
        /// Gets or sets the node id.
        /// </summary>
        public int NodeId { get; set; }

        /// <summary>
        /// Gets or sets the node name path.
        /// </summary>
        public MultilanguageString NodeNamePath { get; set; }

        /// <summary>
        /// Gets or sets the name of the node.
        /// </summary>
        /// <value>
        /// The name of the node.
        /// </value>
        public MultilanguageString NodeName { get; set; }

        /// <summary>
        /// Gets or sets the type of the parts list.
        /// </summary>
        public PartslistType PartsListType { get; set; }

        /// <summary>
        /// Gets or sets the name of the parts list.
        /// </summary>
        public string PartsListName { get; set; }

        /// <summary>
        /// Gets or sets the name of the project.
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// Gets or sets the project number.
        /// </summary>
        public string ProjectNumber { get; set; }

        /// <summary>
        /// Gets or sets the name of the plant.
        /// </summary>
        public string PlantName { get; set; }

        /// <summary>
        /// Gets or sets the plant number.
        /// </summary>
        public string PlantNumber { get; set; }

        /// <summary>
        /// Gets or sets the plant category.
        /// </summary>
        public string PlantCategory { get; set; }

        /// <summary>
        /// Gets or sets the inventory number.
        /// </summary>
        public string InventoryNumber { get; set; }

        /// <summary>
        /// These three flags are independent. Nothing here stops more than one, or none, from being
        /// true at once.
        /// </summary>
        public bool IsFluidic { get; set; }
        public bool IsMechanical { get; set; }
        public bool IsElectrical { get; set; }

        /// <summary>
        /// Plain document name. HasDocument is a separate flag and is not worked out from this
        /// value.
        /// </summary>
        public string PartsListManualDocumentName { get; set; }

        /// <summary>
        ///     Gets or sets the number of items.
        /// </summary>
        public int? NumberOfItems { get; set; }

        /// <summary>
        /// Gets or sets the number of unappoved items.
        /// </summary>
        public int? NumberOfUnappovedItems { get; set; }

        /// <summary>
        /// Gets or sets the number of unresolved items.
        /// </summary>
        public int? NumberOfUnresolvedItems { get; set; }

        /// <summary>
        /// Gets or sets the number of items with invalid device count.
        /// </summary>
        /// <value>
        /// The number of items with invalid device count.
        /// </value>
        public int? NumberOfItemsWithInvalidDeviceCount { get; set; }

        /// <summary>
        /// Gets or sets the number of different devices.
        /// </summary>
        /// <value>
        /// The number of different devices.
        /// </value>
        public int? NumberOfDifferntDevices { get; set; }

        /// <summary>
        /// Gets or sets the number of different devices with are not approved.
        /// </summary>
        /// <value>
        /// The number of different devices with are not approved.
        /// </value>
        public int? NumberOfDifferntDevicesWithAreNotApproved { get; set; }

        /// <summary>
        /// Gets or sets the number of items with empty article number.
        /// </summary>
        /// <value>
        /// The number of items with empty article number.
        /// </value>
        public int? NumberOfItemsWithEmptyArticleNumber { get; set; }

        /// <summary>
        /// Gets or sets the number of different unknown manufacturers.
        /// </summary>
        /// <value>
        /// The number of different unknown manufacturers.
        /// </value>
        public int? NumberOfDifferentUnknownManufacturers { get; set; }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string Text
        {
            // Built from ImageKey and Id: Id 42 gives "PartsList42". A null Id adds nothing,
            // giving just "PartsList".
            get
            {
                return this.ImageKey + this.Id;
            }
        }

        /// <summary>
        /// Gets or sets the name of the user created.
        /// </summary>
        public string UserNameCreated { get; set; }

        /// <summary>
        /// Gets or sets the name of the user updated.
        /// </summary>
        public string UserNameUpdated { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has a document.
        /// </summary>
        public bool HasDocument { get; set; }

        /// <summary>
        /// Gets or sets the last analyzation at.
        /// </summary>
        /// <value>
        /// The last analysed at.
        /// </value>
        public DateTime? LastAnalyzationAt { get; set; }

        /// <summary>
        /// Gets or sets the last analyzation user name.
        /// </summary>
        /// <value>
        /// The last analyzation user name.
        /// </value>
        public string LastAnalyzationUserName { get; set; }

        /// <summary>
        /// Clones to.
        /// </summary>
        /// <param name="target">The target.</param>
        public void CloneTo(PartsList target)
        {
            // Copies this instance's mapped members onto an existing target through the static
            // AutoMapper configuration. A PartsList-to-PartsList map must be registered before the
            // first call. Get-only members such as ImageKey and Text are computed, so they follow
            // from the copied Id.
            Mapper.Map(this, target);
        }

        /// <summary>
        /// Gets the clone.
        /// </summary>
        /// <returns>A clone of the object.</returns>
        public PartsList GetClone()
        {
            // Builds a new PartsList through the same static map and leaves this instance
            // unchanged. It needs the same map registration as CloneTo.
            return Mapper.Map<PartsList>(this);
        }
    }
}
