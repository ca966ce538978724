/*
 * Document data passed between client and service, with optional data and upload ids. Both clone
 * methods go through AutoMapper's static Mapper, so a Document mapping must be configured before
 * either is called.
 */
using AutoMapper;
using Lanvolia.WcfClient.Common.Interfaces;

using System;

namespace Lanvolia.WcfClient.Common.Entities.Documents
{
    public class Document : IIdentity, ICloneable<Document>
    {
        public string Description { get; set; }

        public Guid? DocumentDataId { get; set; }
        public Guid? UploadIdentifier { get; set; }


        public string DocumentName { get; set; }

        public double DocumentSize { get; set; }

        public string DocumentType { get; set; }

        public int? Id { get; set; }

        public bool IsUrl { get; set; }

        public int ManufacturerId { get; set; }


        public void CloneTo(Document target)
        {
            // Overwrites the mapped members of an existing target instead of creating a new
            // object.
            Mapper.Map(this, target);
        }

        public Document GetClone()
        {
            return Mapper.Map<Document>(this);
        }
    }
}
