/*
 * Defines token management for a node: list, save, delete, and read a token's access log. It also
 * lists the token values the logged-on user has accessed.
 */
namespace Lanvolia.WcfClient.Business.Interfaces
{
   using System;
   using System.Collections.Generic;

   using Lanvolia.WcfClient.Common.Entities.Nodes;
   using Lanvolia.WcfClient.Common.Entities.Token;

   public interface ITokenService
   {
      List<Token> GetAllTokensForNode(Node node);

      void DeleteToken(Token token);

      List<TokenAccessLog> GetTokenAccessLogForToken(Token token);

      Token SaveToken(Token token);

      /// <summary>
      /// Returns Guid values rather than Token objects.
      /// </summary>
      IList<Guid> GetAccessedTokenValuesForLoggedOnUser();
   }
}
