using System.Collections.Generic;
using System.ServiceModel;
using Lanvolia.WcfDto.Attributes;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Faults;

namespace Lanvolia.WcfDto.ServiceContract
{
	/// <summary>
	/// LANVOLIA WCF Service für die Bearbeitung von Universalfreigaben
	/// </summary>
	[ServiceContract]
	[StandardFaults]
	public interface IWcfUniversalApprovalService : IContract
	{
		#region Methods

		#region save methods

		/// <summary>
		/// Speichert die Universalfreigabe.
		/// </summary>
		/// <param name="saveUniversalApprovalRequestDto">Information zur zu speicherden Universalfreigabe</param>
		/// <returns>Die gespeicherte Universalfreigabe. Insbesondere ist der zugewiesene Id dort zu finden</returns>
		[OperationContract]
		UniversalApprovalDto SaveUniversalApproval(SaveUniversalApprovalRequestDto saveUniversalApprovalRequestDto);

		/// <summary>Löscht eine Universalfreigabe.</summary>
		/// <param name="universalApprovalDto">Zu löschende Universalfreigabe</param>
		/// <param name="force">Wird die Universalfreigabe einfach gelöscht auch wenn Ziel-Universalfreigaben vorhanden sind.</param>
		[OperationContract]
		[FaultContract(typeof(TargetUniversalApprovalsStillExistFault))]
		void DeleteUniversalApproval(UniversalApprovalDto universalApprovalDto, bool force);

		/// <summary>Löscht mehrere Universalfreigaben.</summary>
		/// <param name="universalApprovals">Zu löschende Universalfreigaben</param>
		/// <param name="force">Werden die Universalfreigaben einfach gelöscht auch wenn Ziel-Universalfreigaben vorhanden sind.</param>
		[OperationContract]
		[FaultContract(typeof(TargetUniversalApprovalsStillExistFault))]
		void DeleteUniversalApprovals(IList<UniversalApprovalDto> universalApprovals, bool force);

		/// <summary>Erstellt Ziel-Universalfreigaben anhand von Referenz-Universalfreigabe.</summary>
		/// <param name="createTargetUniversalApprovals">Daten zu erstellenden Ziel-Universalfreigaben</param>
		/// <returns>Neu erstellte Ziel-Universalfreigaben</returns>
		[OperationContract]
		IList<UniversalApprovalDto> CreateTargetUniversalApprovalsByReferenceUniversalApprovals(IList<CreateTargetUniversalApprovalDto> createTargetUniversalApprovals);

		/// <summary>Erstellt Referenz-Universalfreigaben anhand von Referenz-Universalfreigaben</summary>
		/// <param name="copyUniversalApprovalAsReferenceUniversalApprovals">Daten zu erstellenden Referenz-Universalfreigaben</param>
		/// <returns>Neu erstellte Referenz-Universalfreigaben</returns>
		[OperationContract]
		IList<UniversalApprovalDto> CreateReferenceUniversalApprovalByReferenceUniversalApprovals(IList<CopyUniversalApprovalAsReferenceUniversalApprovalDto> copyUniversalApprovalAsReferenceUniversalApprovals);

		#endregion

		#region get methods

		/// <summary>
		/// Holt die Universalfreigabe mit der übergebenen ID aus der LANVOLIA
		/// </summary>
		/// <param name="id"></param>
		[OperationContract]
		UniversalApprovalDto GetUniversalApprovalById(int id);

		/// <summary>
		/// Holt alle Ziel-Universalfreigaben einer Referenz-Universalfreigabe.
		/// </summary>
		/// <param name="referenceUniversalApprovalId">Id der Referenz-Universalfreigabe</param>
		/// <returns>Die gefundenen Ziel-Universalfreigaben</returns>
		[OperationContract]
		IList<UniversalApprovalDto> GetTargetUniversalApprovalsByReferenceUniversalApproval(int referenceUniversalApprovalId);

		#endregion

		#region Filter UniversalApproval

		/// <summary>
		/// Prüft ob der übergebene Filter gültig ist.
		/// </summary>
		/// <param name="universalApprovalFilterCheckDto"></param>
		/// <returns></returns>
		[OperationContract]
		bool CheckForValidUniversalApprovalFilter(UniversalApprovalFilterCheckDto universalApprovalFilterCheckDto);

		/// <summary>
		/// holt alle PartsListItems von einem Knoten die für einerden UniversalApprovalFilter passend sind.
		/// </summary>
		/// <param name="universalApprovalFilterDto">Der Filter</param>
		/// <param name="nodeId">der knoten für den die partslistitems geholt werden sollen</param>
		/// <returns></returns>
		[OperationContract]
		IList<PartsListItemDto> GetMatchingPartsListItemsForNodeByUniversalApprovalFilter(UniversalApprovalFilterDto universalApprovalFilterDto, int nodeId);

		/// <summary>
		/// holt alle CatalogArticle von einem Manufacturer für den der Filter passt.
		/// </summary>
		/// <param name="universalApprovalFilterDto">Der Filter</param>
		/// <param name="manufacturerId">der Hersteller, für den die CatalogArticles geholt werden sollen</param>
		/// <returns></returns>
		[OperationContract]
		IList<CatalogArticleDto> GetMatchingCatalogArticlesForManufacturerByUniversalApprovalFilter(UniversalApprovalFilterDto universalApprovalFilterDto, int manufacturerId);

		/// <summary>
		/// Holt alle Devices für den der Filter passt.
		/// </summary>
		/// <param name="universalApprovalFilterDto">Der Filter</param>
		/// <returns></returns>
		[OperationContract]
		DeviceResponseDto GetMatchingDevicesByUniversalApprovalFilter(UniversalApprovalFilterDto universalApprovalFilterDto);

		#endregion

		#region history


		/// <summary>Gibt Historie einer bestimmten Universalfreigabe aus.</summary>
		/// <param name="id">Id</param>
		/// <returns>Historieneinträge</returns>
		[OperationContract]
		IList<UniversalApprovalHistoryEntryDto> GetHistoryForUniversalApproval(int id);
		#endregion
		#endregion
	}
}
