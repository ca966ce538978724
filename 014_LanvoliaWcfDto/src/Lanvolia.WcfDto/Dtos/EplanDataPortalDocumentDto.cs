using System;
using System.Runtime.Serialization;



namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// This class is a data transfer object for class Lanvolia.BusinessLayer.Interfaces.BoundaryConditions.IEplanDataPortalDocument.
    /// It inherits from class BaseItemDto and adds some more attributes.
    /// </summary>
    /// <remarks>
    /// Do not change this class.
    /// Any kind of changes may cause data loss in existing databases.
    /// This class maps the entity Document with attribute DocumentType = DocumentTypeEnum.EplanDataPortal.
    /// </remarks>
    [Serializable]
    [DataContract]
    public class EplanDataPortalDocumentDto : DocumentDto
    {    
    }

}
