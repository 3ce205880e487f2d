// Stand-in for the Facebook SDK for Unity (Facebook.Unity): FB.Init, login with read permissions and the app
// request dialog, answering through the SDK's delegates. What Facebook answers comes from FacebookStandIn:
// the player declines the login and sends no request unless a test's own call says otherwise.
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
	}
	public interface ILoginResult : IResult { }
	public interface IAppRequestResult : IResult { }

	public static class FB
	{
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }
		internal static void Reset() { IsInitialized = false; IsLoggedIn = false; }

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			FacebookStandIn.Calls.Add("Init");
			IsInitialized = true;
			if (onInitComplete != null) onInitComplete();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			Check();
			FacebookStandIn.Calls.Add("LogInWithReadPermissions " + string.Join(",", permissions ?? new string[0]));
			IsLoggedIn = FacebookStandIn.AcceptLogin;
			var result = new Result(IsLoggedIn ? "{\"user_id\":\"" + FacebookStandIn.UserId + "\"}" : "{\"cancelled\":true}", !IsLoggedIn, null);
			if (callback != null) callback(result);
		}

		public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			Check();
			FacebookStandIn.Calls.Add("AppRequest " + message + " | " + string.Join(",", (filters ?? new object[0]).Select(f => f.ToString())));
			var chosen = IsLoggedIn ? FacebookStandIn.RequestRecipients.ToList() : new List<string>();
			string raw = chosen.Count > 0 ? "{\"request\":\"1\",\"to\":\"" + string.Join(",", chosen) + "\"}" : "{\"cancelled\":true}";
			var result = new Result(raw, chosen.Count == 0, IsLoggedIn ? null : "The user is not logged in");
			if (callback != null) callback(result);
		}

		static void Check()
		{
			if (!IsInitialized) throw new System.InvalidOperationException("Facebook object is not yet loaded.  Did you call FB.Init()?");
		}

		class Result : ILoginResult, IAppRequestResult
		{
			internal Result(string raw, bool cancelled, string error) { RawResult = raw; Cancelled = cancelled; Error = error; }
			public string Error { get; private set; }
			public bool Cancelled { get; private set; }
			public string RawResult { get; private set; }
		}
	}

	/// <summary>Stand-in only: what a test (or the example) answers as Facebook and as the player in its dialogs.</summary>
	public static class FacebookStandIn
	{
		/// <summary>Whether the player accepts the login dialog (default: declines).</summary>
		public static bool AcceptLogin;
		public static string UserId = "10001";
		/// <summary>The friends the player picks in the request dialog (default: none, so it is cancelled).</summary>
		public static readonly List<string> RequestRecipients = new List<string>();
		/// <summary>What the game asked of the SDK, in order: "Init", "LogInWithReadPermissions ...", "AppRequest message | filters".</summary>
		public static readonly List<string> Calls = new List<string>();
		[System.Runtime.CompilerServices.ModuleInitializer] internal static void Hook() { UnityEngine.Host.ResetHooks += Reset; }
		public static void Reset() { AcceptLogin = false; UserId = "10001"; RequestRecipients.Clear(); Calls.Clear(); FB.Reset(); }
	}
}
