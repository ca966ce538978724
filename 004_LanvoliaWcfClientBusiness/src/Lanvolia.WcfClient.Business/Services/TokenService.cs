/*
 * Forwards token operations to the token service access. Delete and both read methods first
 * require a non-null token or node that carries an Id, throw a plain Exception otherwise, and send
 * only that Id. Saving maps the whole token to a DTO and back with no such check, so it also
 * accepts tokens that have no Id yet.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Token;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.Business.Services
{
    public class TokenService : ServiceBase, ITokenService
    {
        private readonly ITokenServiceAccess _tokenServiceAccess;

        public TokenService(ITokenServiceAccess tokenServiceAccess)
        {
            _tokenServiceAccess = tokenServiceAccess;
        }

        public void DeleteToken(Token token)
        {
            if (token == null || !token.Id.HasValue)
            {
                // The request is refused before any remote call is made. Callers see a general
                // Exception, not an ArgumentException.
                throw new Exception("Can not delete non existing token");
            }
            _tokenServiceAccess.DeleteToken(token.Id.Value);
        }

        public List<Token> GetAllTokensForNode(Node node)
        {
            if (node == null || !node.Id.HasValue)
            {
                throw new Exception("Can not retrieve token for a non existing node");
            }
            // Only the node's Id is sent. The returned token DTOs are mapped into a new list.
            IEnumerable<TokenDto> tokenDtos = _tokenServiceAccess.GetAllTokensForNode(node.Id.Value);
            return tokenDtos.Map<TokenDto, Token>();
        }

        public List<TokenAccessLog> GetTokenAccessLogForToken(Token token)
        {
            if (token == null || !token.Id.HasValue)
            {
                throw new Exception("Can not retrieve access log for a non existing token");
            }
            IEnumerable<TokenAccessLogDto> tokenAccessLogDtos = _tokenServiceAccess.GetTokenAccessLogForToken(token.Id.Value);
            return tokenAccessLogDtos.Map<TokenAccessLogDto, TokenAccessLog>();
        }

        public Token SaveToken(Token token)
        {
            var dto = Mapper.Map<Token, TokenDto>(token);
            var savedTokenDto = _tokenServiceAccess.SaveToken(dto);
            // The returned entity comes from the DTO the server sends back, so it can differ from
            // the token passed in.
            return Mapper.Map<TokenDto, Token>(savedTokenDto);
        }

        public IList<Guid> GetAccessedTokenValuesForLoggedOnUser()
        {
            return _tokenServiceAccess.GetAccessedTokenValuesForLoggedOnUser();
        }
    }
}
