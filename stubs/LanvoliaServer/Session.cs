// Stand-in of the Lanvolia server: the session cookie. A session starts at login (the answer carries a Set-Cookie),
// later calls carry the cookie (CookieManagerEndpointBehavior on the client) and belong to the session's user.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Faults;
using Newtonsoft.Json.Linq;

namespace LanvoliaServer
{
    public static class Session
    {
        public const string CookieName = "ASP.NET_SessionId";

        // Operations that are called before a session exists.
        private static readonly HashSet<string> Anonymous = new HashSet<string>
        {
            "Login", "LoginAs", "Logout", "RequestAutoLoginToken", "RequestNewPassword", "RegisterUserWithContactData",
            "ChangePasswordForUser", "GetUpdateInformation", "GetFileContent",
        };

        private static readonly Dictionary<Guid, Account> Sessions = new Dictionary<Guid, Account>();

        public static bool IsAnonymous(string operation) => Anonymous.Contains(operation);

        /// <summary>The account of the calling session: NotAuthenticatedFault without a cookie, SessionTimedOutFault for an unknown one.</summary>
        public static Account Current
        {
            get
            {
                List<Guid> ids = ReadCookies();
                if (ids.Count == 0)
                {
                    throw Fault<NotAuthenticatedFault>();
                }

                return ids.Where(Sessions.ContainsKey).Select(id => Sessions[id]).FirstOrDefault() ?? throw Fault<SessionTimedOutFault>();
            }
        }

        /// <summary>The user name of the calling session, null outside a call or session.</summary>
        public static string UserNameOrNull
        {
            get
            {
                List<Guid> ids = OperationContext.Current == null ? new List<Guid>() : ReadCookies();
                return ids.Where(Sessions.ContainsKey).Select(id => Sessions[id].User.UserName).FirstOrDefault();
            }
        }

        /// <summary>
        /// The data language of the calling session's user: the one of the settings the client saved (its CustomUserSettings as json),
        /// else the language of the first priority (de, which the client's default settings name too).
        /// </summary>
        public static string DataLanguage => (string)JObject.Parse(Current.Settings?.Custom ?? "{}")["DataLanguage"] ?? Store.All<LanguageDto>().OrderBy(l => l.LanguagePriority).First().LanguageCode;

        public static IEnumerable<Account> Online => Sessions.Values.Distinct();

        public static Guid Start(Account account)
        {
            var id = Guid.NewGuid();
            Sessions[id] = account;
            account.LastSeenAt = DateTime.Now;
            var response = new HttpResponseMessageProperty();
            response.Headers.Add(HttpResponseHeader.SetCookie, CookieName + "=" + id.ToString("N") + "; path=/; HttpOnly");
            OperationContext.Current.OutgoingMessageProperties[HttpResponseMessageProperty.Name] = response;
            return id;
        }

        public static Account Find(Guid sessionId) => Sessions.TryGetValue(sessionId, out Account account) ? account : null;

        public static void End()
        {
            foreach (Guid id in ReadCookies().Where(Sessions.ContainsKey))
            {
                Sessions[id].LastLogoutAt = DateTime.Now;
                Sessions.Remove(id);
            }
        }

        public static FaultException<T> Fault<T>() where T : new()
        {
            return new FaultException<T>(new T(), new FaultReason(typeof(T).Name.Replace("Fault", "Exception")));
        }

        private static List<Guid> ReadCookies()
        {
            if (!OperationContext.Current.IncomingMessageProperties.TryGetValue(HttpRequestMessageProperty.Name, out object property))
            {
                return new List<Guid>();
            }

            string header = ((HttpRequestMessageProperty)property).Headers[HttpRequestHeader.Cookie] ?? string.Empty;
            return header.Split(';', ',')
                .Select(c => c.Trim())
                .Where(c => c.StartsWith(CookieName + "=", StringComparison.Ordinal))
                .Select(c => Guid.TryParse(c.Substring(CookieName.Length + 1), out Guid id) ? id : Guid.Empty)
                .Where(id => id != Guid.Empty)
                .Reverse()
                .ToList();
        }
    }
}
