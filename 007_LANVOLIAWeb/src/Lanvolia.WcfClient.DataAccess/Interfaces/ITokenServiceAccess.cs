/*
 * Declares token calls: delete by id, list a node's tokens, read a token's access log, save a
 * token, and get the Guid values the logged-on user has accessed.
 */
using System;
using System.Collections.Generic;
using Lanvolia.WcfDto;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface ITokenServiceAccess : IServiceAccess
    {
        void DeleteToken(int tokenId);
        IEnumerable<TokenDto> GetAllTokensForNode(int nodeId);
        IEnumerable<TokenAccessLogDto> GetTokenAccessLogForToken(int tokenId);
        /// <summary>
        /// Save returns a TokenDto, so callers should use the returned object.
        /// </summary>
        TokenDto SaveToken(TokenDto dto);
        IList<Guid> GetAccessedTokenValuesForLoggedOnUser();
    }
}
