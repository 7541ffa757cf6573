// Stand-in for the Facebook SDK's Facebook.Unity.FB (sign-in and Graph calls answered from a local account file, not the real service).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST
    }

    /// Login fails while the network is not reachable, else answers from AccountFile ({"id","name","picture","friends":[{"id","name","picture"}]}), else it is cancelled.
    public static class FB
    {
        private static string _accountFile;

        /// <summary>
        /// Not part of the Facebook SDK; setting it also signs the player out by clearing the
        /// current token.
        /// </summary>
        public static string AccountFile
        {
            get { return _accountFile; }
            set
            {
                _accountFile = value;
                AccessToken.CurrentAccessToken = null;
            }
        }

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        /// <summary>
        /// The SDK calls onInitComplete once its initialization finishes and onHideUnity when its
        /// own screens cover or uncover the game; here onInitComplete runs at once, before Init
        /// returns, onHideUnity is never called and authResponse is ignored.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        /// <summary>
        /// The SDK logs an app activation event here; this stub does nothing.
        /// </summary>
        public static void ActivateApp()
        {
        }

        /// <summary>
        /// The requested permissions are ignored here, while the SDK asks the user to grant them.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            Firebase.FirebaseGameObject.Later(false, () =>
            {
                FacebookResult result = LogIn();
                if (callback != null)
                {
                    callback(result);
                }
            });
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            Firebase.FirebaseGameObject.Later(false, () =>
            {
                FacebookResult result = Graph(query, method, formData);
                if (callback != null)
                {
                    callback(result);
                }
            });
        }

        private static FacebookResult LogIn()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                return FacebookResult.Fail("network not reachable");
            }
            if (_accountFile == null)
            {
                return FacebookResult.Cancel();
            }
            JObject account = ReadAccount();
            if (account == null)
            {
                return FacebookResult.Fail("account file not readable: " + _accountFile);
            }
            string id = (string)account["id"] ?? "";
            AccessToken.CurrentAccessToken = new AccessToken("standin-token-" + id);
            Dictionary<string, object> answer = new Dictionary<string, object>();
            answer["user_id"] = id;
            answer["access_token"] = AccessToken.CurrentAccessToken.TokenString;
            return FacebookResult.Ok(answer);
        }

        private static FacebookResult Graph(string query, HttpMethod method, IDictionary<string, string> formData)
        {
            if (!IsLoggedIn)
            {
                return FacebookResult.Fail("not logged in");
            }
            JObject account = ReadAccount();
            if (account == null)
            {
                return FacebookResult.Fail("account file not readable: " + _accountFile);
            }
            string path = query.Split('?')[0].Trim('/');
            JArray friends = account["friends"] as JArray ?? new JArray();
            Dictionary<string, object> answer = new Dictionary<string, object>();
            if (path == "me")
            {
                answer = Profile(account);
            }
            else if (path.EndsWith("/friends"))
            {
                List<object> data = new List<object>();
                foreach (JToken friend in friends)
                {
                    data.Add(Profile(friend));
                }
                answer["data"] = data;
            }
            else if (path.EndsWith("/scores") && method == HttpMethod.POST)
            {
                long score;
                if (formData == null || !formData.ContainsKey("score") || !long.TryParse(formData["score"], out score))
                {
                    return FacebookResult.Fail("missing score");
                }
                answer["success"] = true;
            }
            else
            {
                return FacebookResult.Fail("unsupported query: " + query);
            }
            return FacebookResult.Ok(answer);
        }

        private static Dictionary<string, object> Profile(JToken person)
        {
            Dictionary<string, object> url = new Dictionary<string, object>();
            url["url"] = (string)person["picture"] ?? "";
            Dictionary<string, object> picture = new Dictionary<string, object>();
            picture["data"] = url;
            Dictionary<string, object> profile = new Dictionary<string, object>();
            profile["id"] = (string)person["id"] ?? "";
            profile["name"] = (string)person["name"] ?? "";
            profile["picture"] = picture;
            return profile;
        }

        private static JObject ReadAccount()
        {
            try
            {
                return JObject.Parse(File.ReadAllText(_accountFile));
            }
            catch (Exception e)
            {
                Debug.LogWarning("FB account file: " + e.Message);
                return null;
            }
        }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; private set; }

        internal AccessToken(string tokenString)
        {
            TokenString = tokenString;
        }
    }
}
