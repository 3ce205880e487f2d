// Stand-in for the 9Apps payment SDK's Unity bridge (SDKUnityCore: init, pay, exitSDK, getProductList).
// Like the native SDK it answers through SendMessage to the "SDKUnityCallbackListener" object
// (onSuccessful / onErrorResponse with the JSON the listener parses). Init succeeds; the store lists the
// five diamond packs once initialised; a payment answers unpaid unless a test's own call says paid
// (AnswerPaid), and then as the SDK's test payment (pay type "401"), since no money is taken here.
// Compiled with the game (src/Game.csproj) because getProductList hands back the game's Product class.
using System.Collections.Generic;
using UnityEngine;

namespace nineapps
{
	// ScreenPlacement.cs names this namespace; the SDK classes are global, as their callers use them.
}

public class SDKUnityCore
{
	const string Listener = "SDKUnityCallbackListener";
	static readonly string[] s_Packs = { "500", "1050", "3000", "4500", "7250" };
	static readonly string[] s_Prices = { "0.99", "1.99", "4.99", "6.99", "9.99" };
	static bool s_Initialised, s_Paid;

	/// <summary>Stand-in only: what the game asked the SDK for ("init {json}", "pay {json}", "exit").</summary>
	public static readonly List<string> Requests = new List<string>();

	static SDKUnityCore() { Host.ResetHooks += () => { s_Initialised = false; s_Paid = false; Requests.Clear(); }; }

	/// <summary>Stand-in only: from now on payments go through (as test payments).</summary>
	public static void AnswerPaid() { s_Paid = true; }

	public static void init(string json)
	{
		Requests.Add("init " + json);
		s_Initialised = true;
		Answer("onSuccessful", new Dictionary<string, object> { { Response.TYPE, Response.LISTENER_TYPE_INIT }, { Response.CODE, 0L }, { Response.MESSAGE, "init success" } });
	}

	public static void pay(string json)
	{
		Requests.Add("pay " + json);
		var args = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
		object id = null;
		if (args != null) args.TryGetValue(SDKUnityProtocolKeys.PRODUCT_ID, out id);
		Product product = s_Initialised ? getProductList().Find(p => p.id == (id as string)) : null;
		if (product == null)
		{
			Answer("onErrorResponse", new Dictionary<string, object> { { Response.TYPE, Response.LISTENER_TYPE_PAY }, { Response.CODE, 1L },
				{ Response.MESSAGE, s_Initialised ? "product not found" : "sdk not initialised" } });
			return;
		}
		var data = new Dictionary<string, object> {
			{ PayResponse.PRO_NAME, product.name }, { SDKUnityProtocolKeys.PRODUCT_ID, product.id },
			{ PayResponse.PAY_TYPE, "401" }, { PayResponse.ORDER_STATUS, s_Paid ? OrderStatus.Success : OrderStatus.Failure } };
		Answer("onSuccessful", new Dictionary<string, object> { { Response.TYPE, Response.LISTENER_TYPE_PAY }, { Response.CODE, 0L }, { Response.DATA, MiniJSON.Json.Serialize(data) } });
	}

	public static void exitSDK()
	{
		Requests.Add("exit");
		s_Initialised = false;
		Answer("onSuccessful", new Dictionary<string, object> { { Response.TYPE, Response.LISTENER_TYPE_EXIT }, { Response.CODE, 0L } });
	}

	public static List<Product> getProductList()
	{
		var list = new List<Product>();
		if (s_Initialised)
			for (int i = 0; i < s_Packs.Length; i++)
				list.Add(new Product { id = "diamond_pack_" + s_Packs[i], type = "1", name = "Diamond Pack " + s_Packs[i], currencyId = "USD", price = s_Prices[i] });
		return list;
	}

	static void Answer(string method, Dictionary<string, object> answer)
	{
		GameObject listener = GameObject.Find(Listener);
		if (listener == null)
			Debug.LogWarning("SendMessage: object " + Listener + " not found!");
		else
			listener.SendMessage(method, MiniJSON.Json.Serialize(answer));
	}
}
