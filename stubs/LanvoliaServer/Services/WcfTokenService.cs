// Stand-in of the Lanvolia server: IWcfTokenService over the in-memory Store; calls belong to the Session's user.
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Faults;
using Lanvolia.WcfDto.ServiceContract;

namespace LanvoliaServer.Services
{
    public class WcfTokenService : IWcfTokenService
    {
        public void DeleteToken(TokenDto tokenDto) => Store.Delete(tokenDto);

        public IList<TokenDto> GetAllTokensForNode(int nodeId) => Store.Where<TokenDto>(("NodeId", nodeId)).Select(WithState).ToList();

        public IList<TokenAccessLogDto> GetTokenAccessLogForToken(int tokenId) => Store.Where<TokenAccessLogDto>(("TokenId", tokenId));

        public TokenDto SaveToken(TokenDto dto)
        {
            NodeDto node = WcfNodeService.Node(dto.NodeId);
            dto.NodeName = node.NodeName;
            dto.TokenValue = dto.TokenValue == Guid.Empty ? Guid.NewGuid() : dto.TokenValue;
            dto.DateCreated = dto.Id == null ? DateTime.Now : dto.DateCreated;
            dto.UserNameCreated = dto.UserNameCreated ?? Session.Current.User.UserName;
            return WithState(Store.Save(dto));
        }

        public IList<Guid> GetAccessedTokenValuesForLoggedOnUser()
        {
            return Store.Where<TokenAccessLogDto>(("UserId", Session.Current.User.Id)).Select(l => Store.Get<TokenDto>(l.TokenId)).Where(t => t != null).Select(t => t.TokenValue).Distinct().ToList();
        }

        private static TokenDto WithState(TokenDto token)
        {
            token.IsExpired = token.TokenExpiresAt < DateTime.Now;
            return token;
        }
    }
}
