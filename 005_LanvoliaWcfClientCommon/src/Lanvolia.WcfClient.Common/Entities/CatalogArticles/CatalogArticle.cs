/*
 * Catalog article entity whose Properties list is kept filled with one dynamic property per loaded
 * definition. The constructor calls EnsureDynamicProperties, so
 * CatalogArticlePropertyDefinitionSetup.All must be loaded before any article is created, or
 * construction throws. That method adds a string, number or virtual property for each definition
 * id not yet present, then orders the list by definition id. Cloning goes through AutoMapper's
 * static Mapper, which needs a CatalogArticle map configured.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.Common.Interfaces;
using Lanvolia.Common;
using AutoMapper;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Common.Entities.CatalogArticles
{
    public class CatalogArticle : IBaseItem, IIdentity, ICloneable<CatalogArticle>, ICloneTo<CatalogArticle>, IGetClone<CatalogArticle>, IHaveDynamicProperties
    {
        public CatalogArticle()
        {
            // Runs before any member is assigned, so Properties starts null and Id is null; every
            // property added here gets CatalogArticleId 0.
            EnsureDynamicProperties();
        }

        #region special access methods

        public string ImageKey { get; private set; }
        public string Text { get; private set; }

        #endregion special access methods

        public int? DeviceId { get; set; }
        public string ArticleNumber { get; set; }
        public string ArticleType { get; set; }
        public int ManufacturerId { get; set; }
        public string ManufacturerName { get; set; }
        public string AdditionalManufacturerInformation { get; set; }
        public IList<ManufacturerPermissionFunction> ManufacturerPermissionsForCurrentUser { get; set; }
        public ManufacturerRanking ManufacturerRanking { get; set; }
        public string Standard { get; set; }
        public string CertificateCCC { get; set; }
        public string CertificateCE { get; set; }
        public string CertificateCSA { get; set; }
        public string CertificateUL { get; set; }
        public float? Depth { get; set; }
        public MultilanguageString Description { get; set; }
        public MultilanguageString Denomination { get; set; }
        public int? DeviceClassId { get; set; }
        public string DeviceClassName { get; set; }
        public MultilanguageString DeviceTypeName { get; set; }
        public float? Diameter { get; set; }
        public float? Height { get; set; }
        public float? Length { get; set; }
        public string Note { get; set; }
        public int? PackingUnit { get; set; }
        public string PerformanceLevel { get; set; }
        public MultilanguageString Remark { get; set; }
        public float? Width { get; set; }
        public float? ListPriceInEuro { get; set; }
        public string BarcodeValue { get; set; }
        public int UserIdCreated { get; set; }
        public int UserIdUpdated { get; set; }
        public DateTime DateCreated { get; set; }
        public string UserNameCreated { get; set; }
        public DateTime DateUpdated { get; set; }
        public string UserNameUpdated { get; set; }
        public List<CatalogArticleProperty> Properties { get; set; }
        public int? Id { get; set; }


        /// <summary>
        /// Copies this article's mapped members onto an existing target instead of creating a new
        /// object.
        /// </summary>
        public void CloneTo(CatalogArticle target)
        {
            Mapper.Map(this, target);
        }

        /// <summary>
        /// Returns a new CatalogArticle produced by mapping this one.
        /// </summary>
        public CatalogArticle GetClone()
        {
            return Mapper.Map<CatalogArticle>(this);
        }

        /// <summary>
        /// Can be called again after Properties or Id change; it only adds what is missing and
        /// never removes a property whose definition is gone.
        /// </summary>
        public void EnsureDynamicProperties()
        {
            // All is set only by InitCatalogArticlePropertyDefinitions; an empty dictionary passes
            // this check and adds nothing.
            if (CatalogArticlePropertyDefinitionSetup.All == null)
            {
                throw new InvalidOperationException("No CatalogArticlePropertyDefinitions were loaded!");
            }

            if (Properties == null)
            {
                Properties = new List<CatalogArticleProperty>();
            }

            // first only missing ones
            var existingProperties = Properties.Select(x => x.PropertyDefinitionId).ToList();
            // All maps each device class id to its definitions, so one definition can appear under
            // several classes. Flattening, skipping definitions without an Id or already present,
            // and the Distinct call on Id yields one entry per id. Example: definition 7 listed
            // under classes 3 and 5, with existing properties for 2 and 4, produces a single new
            // property for 7.
            foreach (var cap in
                CatalogArticlePropertyDefinitionSetup.All.Values.SelectMany(x => x).Where(x => x.Id.HasValue && !existingProperties.Contains(x.Id.Value)).Distinct(x => x.Id).ToList())
            {
                CatalogArticleProperty cop = null;

                // The definition's runtime type picks the property type: string, number or
                // virtual.
                if (cap is CatalogArticleStringPropertyDefinition)
                {
                    cop = new CatalogArticleStringProperty();
                }

                if (cap is CatalogArticleNumberPropertyDefinition)
                {
                    cop = new CatalogArticleNumberProperty();
                }

                if (cap is CatalogArticleVirtualPropertyDefinition)
                {
                    cop = new CatalogArticleVirtualProperty();
                }

                // Any other definition subclass ends the loop with an exception, leaving the
                // properties added so far in the list, unsorted.
                if (cop == null)
                {
                    throw new ArgumentOutOfRangeException("cap");
                }

                // Id has a value here because the filter above kept only definitions with
                // HasValue.
                cop.PropertyDefinitionId = Convert.ToInt32(cap.Id);
                // An article without an Id yet links its new properties to 0.
                cop.CatalogArticleId = Id.GetValueOrDefault();
                cop.PropertyName = cap.PropertyName;

                // The OrderBy after the loop replaces Properties with a new list, so a caller
                // holding the old list reference sees the additions but not the sorting.
                Properties.Add(cop);
            }

            // now sort them
            Properties = Properties.OrderBy(x => x.PropertyDefinitionId).ToList();
        }
    }
}
