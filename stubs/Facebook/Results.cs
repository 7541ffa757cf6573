// Stand-in for the Facebook SDK's result types in Facebook.Unity (IResult, ILoginResult, IGraphResult).
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }

        IDictionary<string, object> ResultDictionary { get; }

        string RawResult { get; }

        bool Cancelled { get; }
    }

    /// <summary>
    /// Unlike the SDK's ILoginResult, this one carries no AccessToken property; the token is read
    /// from AccessToken.CurrentAccessToken or from ResultDictionary.
    /// </summary>
    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }

    internal class FacebookResult : ILoginResult, IGraphResult
    {
        public string Error { get; private set; }

        public IDictionary<string, object> ResultDictionary { get; private set; }

        public string RawResult { get; private set; }

        public bool Cancelled { get; private set; }

        internal static FacebookResult Ok(Dictionary<string, object> answer)
        {
            return new FacebookResult { ResultDictionary = answer, RawResult = JsonConvert.SerializeObject(answer) };
        }

        internal static FacebookResult Cancel()
        {
            Dictionary<string, object> answer = new Dictionary<string, object>();
            answer["cancelled"] = true;
            return new FacebookResult { Cancelled = true, ResultDictionary = answer, RawResult = JsonConvert.SerializeObject(answer) };
        }

        internal static FacebookResult Fail(string error)
        {
            return new FacebookResult { Error = error, ResultDictionary = new Dictionary<string, object>(), RawResult = "" };
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Error) ? RawResult : "Error: " + Error;
        }
    }
}
