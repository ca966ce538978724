using System;
using System.Collections.Generic;
using System.ServiceModel;
using Lanvolia.WcfDto.Attributes;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfDto.ServiceContract
{
	/// <summary>
	/// WCF Service für die Bearbeitung von Token
	/// </summary>
	[ServiceContract]
	[StandardFaults]
	public interface IWcfTokenService : IContract
	{
		/// <summary>
		/// Löscht einen Token
		/// </summary>
		/// <param name="tokenDto"></param>
		[OperationContract]
		void DeleteToken(TokenDto tokenDto);

		/// <summary>
		/// Holt alle verfügbaren Freigabebelege eines bestimmte Knoten aus LANVOLIA
		/// </summary>
		/// <param name="nodeId"></param>
		[OperationContract]
		IList<TokenDto> GetAllTokensForNode(int nodeId);

		/// <summary>
		/// Holt alle Zugriffsprotokolleinträge für einen bestimmten Token aus LANVOLIA
		/// </summary>
		/// <param name="tokenId"></param>
		[OperationContract]
		IList<TokenAccessLogDto> GetTokenAccessLogForToken(int tokenId);

		/// <summary>
		/// Speichert den übergebenen Token in Token
		/// </summary>
		/// <param name="dto"></param>
		[OperationContract]
		TokenDto SaveToken(TokenDto dto);

		/// <summary>
		/// Holt die Liste aller für den aktuell eingloggten Benutzer verfügbaren accessierten Tokenschlüssel
		/// </summary>
		[OperationContract]
		IList<Guid> GetAccessedTokenValuesForLoggedOnUser();
	}
}
