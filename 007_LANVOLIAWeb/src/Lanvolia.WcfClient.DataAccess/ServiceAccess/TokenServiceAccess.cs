/*
 * Passes token operations to the injected IWcfTokenService. Only deletion builds its own argument:
 * a TokenDto made from the id. Every other call forwards its arguments and returns the service's
 * result as it is.
 */
using System;
using System.Collections.Generic;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class TokenServiceAccess : ITokenServiceAccess
    {
        private readonly IWcfTokenService _tokenService;

        public TokenServiceAccess(IWcfTokenService tokenService)
        {
            _tokenService = tokenService;
        }

        public void DeleteToken(int tokenId)
        {
            // The service deletes by DTO, so the id is wrapped in a new TokenDto with only Id set.
            // The DTO's other members keep their default values.
            _tokenService.DeleteToken(new TokenDto { Id = tokenId });
        }

        public IEnumerable<TokenDto> GetAllTokensForNode(int nodeId)
        {
            return _tokenService.GetAllTokensForNode(nodeId);
        }

        public IEnumerable<TokenAccessLogDto> GetTokenAccessLogForToken(int tokenId)
        {
            return _tokenService.GetTokenAccessLogForToken(tokenId);
        }

        public TokenDto SaveToken(TokenDto dto)
        {
            // Returns the DTO the service gives back, not the one passed in, so callers should use
            // the result to see what was saved.
            return _tokenService.SaveToken(dto);
        }

        public IList<Guid> GetAccessedTokenValuesForLoggedOnUser()
        {
            return _tokenService.GetAccessedTokenValuesForLoggedOnUser();
        }
    }
}
