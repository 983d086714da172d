using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json.Linq;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// OAuth 2.0 access token of a web API data source (client credentials grant).
    /// </summary>
    public static class OAuth2Data
    {
        /// <summary>
        /// Posts the client credentials to the token service and returns its JSON response. The
        /// token, its type, its lifetime in seconds and its expiry time (Unix seconds) are read from
        /// it. A refused request throws with the service's status and answer.
        /// </summary>
        public static string PullAccessToken(string authURL, string clientId, string clientSecret, string scope,
            out string accessToken, out long expiresIn, out long expiresAt, out string tokenType)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            form.Add("grant_type", "client_credentials");
            form.Add("client_id", clientId);
            form.Add("client_secret", clientSecret);
            form.Add("scope", scope);

            string result;
            using (HttpClient client = new HttpClient())
            using (HttpResponseMessage response = client.PostAsync(authURL, new FormUrlEncodedContent(form)).GetAwaiter().GetResult())
            {
                result = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode)
                    throw new Exception(string.Format("{0} {1}\n{2}", (int)response.StatusCode, response.ReasonPhrase, result));
            }

            JObject json = JObject.Parse(result);
            accessToken = (string)json["access_token"];
            tokenType = (string)json["token_type"];
            expiresIn = (json["expires_in"] != null) ? (long)json["expires_in"] : 0;
            expiresAt = (json["expires_on"] != null) ? (long)json["expires_on"] : DateTimeOffset.UtcNow.ToUnixTimeSeconds() + expiresIn;
            return result;
        }
    }
}
