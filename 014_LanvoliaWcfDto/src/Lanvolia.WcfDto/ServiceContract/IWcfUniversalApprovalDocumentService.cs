using System.Collections.Generic;
using System.ServiceModel;
using Lanvolia.WcfDto.Attributes;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfDto.ServiceContract
{
	/// <summary>
	/// LANVOLIA WCF Service für die Bearbeitung von Universalfreigabedokumenten
	/// </summary>
	[ServiceContract]
	[StandardFaults]
	public interface IWcfUniversalApprovalDocumentService : IContract
	{
		#region Methods

		/// <summary>Universalfreigabedokument aktualisieren.</summary>
		/// <param name="dto">Zu speicherndes Universalfreigabedokument</param>
		/// <param name="overrideDocumentData">Sollen die Dokumentendaten überschrieben werden?</param>
		/// <returns>Das gespeicherte Universalfreigabedokument.</returns>
		[OperationContract]
		UniversalApprovalDocumentDto UpdateUniversalApprovalDocument(UniversalApprovalDocumentDto dto, bool overrideDocumentData);

		/// <summary>Universalfreigabedokument löschen.</summary>
		/// <param name="dto">Zu löschenes Universalfreigabedokument.</param>
		[OperationContract]
		void DeleteUniversalApprovalDocument(UniversalApprovalDocumentDto dto);

		/// <summary> Alle Universalfreigabedokumenten einer bestimmten Universalfreigabe auswählen.</summary>
		/// <param name="universalApprovalId">Universalfreigaben Id</param>
		/// <returns>Alle Universalfreigabedokumente.</returns>
		[OperationContract]
		IList<UniversalApprovalDocumentDto> GetDocumentsForUniversalApproval(int universalApprovalId);
		#endregion
	}
}
