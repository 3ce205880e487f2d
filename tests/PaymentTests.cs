/*
 * Tests drive the payment screens and the SDK listener through Scene helpers, then check three
 * outputs: the request strings SDKUnityCore.Requests records, the completions Helper_9Apps raises,
 * and the lines in Host's log and error list. Each test starts from Scene.Reset, builds one screen
 * with Scene.PaymentScreen and presses its GUI buttons by their labels. Completions only sees
 * events raised after it subscribes, so it is called before the payment it is meant to record.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PaymentTests
{
	// what reaches Helper_9Apps.PaymentCompletionEvent, beside the screen's own callback
	static List<string> Completions()
	{
		var got = new List<string>();
		// Each completion is flattened to "ok type name" and the data argument is dropped, so
		// "False Test Diamond Pack 3000" means not paid, type Test, product Diamond Pack 3000.
		Helper_9Apps.Instance.PaymentCompletionEvent += (ok, type, name, data) => got.Add(ok + " " + type + " " + name);
		return got;
	}

	[Fact]
	public void TestingWrapperInitListsTheDiamondPacksAndAnUnpaidPaymentFails()
	{
		Scene.Reset();
		Scene.PaymentScreen<TestingWrapper>();
		// Before Init the store title is not drawn.
		Assert.DoesNotContain(GUI.Drawn, d => d.Text == "Products Store");

		Scene.ClickGUI("Init");
		Assert.True(Helper_9Apps.Instance.IsSDKInitilized);
		// Init creates the listener object, and the one found by name must be the same singleton
		// the SDK calls back into.
		Assert.Same(GameObject.Find("SDKUnityCallbackListener").GetComponent<SDKUnityCallbackListener>(), SDKUnityCallbackListener.Instance);
		Assert.Equal(new[] { "Init", "Diamond Pack 500", "Diamond Pack 1050", "Diamond Pack 3000", "Diamond Pack 4500", "Diamond Pack 7250" },
			GUI.Drawn.Where(d => d.Kind == "Button").Select(d => d.Text));

		var got = Completions();
		Scene.ClickGUI("Diamond Pack 3000");
		// A pay request carries the app name and the snake_case id of the pressed pack.
		Assert.Equal("pay {\"app_name\":\"Happy New Year\",\"product_id\":\"diamond_pack_3000\"}", SDKUnityCore.Requests.Last());
		// With no answer set by the test, the payment comes back unpaid, as a False Test
		// completion plus the failure log line.
		Assert.Equal(new[] { "False Test Diamond Pack 3000" }, got);
		Assert.Contains("Payment Failed, hip-hip", Host.Log);
	}

	[Fact]
	public void APaidAnswerSetByTheTestReachesTheGameAsSuccessAfterASceneLoad()
	{
		Scene.Reset();
		Host.SceneBuilders["Store"] = () => Scene.Obj("TestingWrapper", null, default(Vector3), typeof(TestingWrapper));
		Scene.PaymentScreen<TestingWrapper>();
		Scene.ClickGUI("Init");
		var listener = Object.FindObjectOfType<SDKUnityCallbackListener>();
		Host.LoadLevel("Store");
		Host.Step();
		// The listener made before the scene load must still be the only one afterwards, even
		// though the Store scene builds a new TestingWrapper.
		Assert.Same(listener, Object.FindObjectsOfType<SDKUnityCallbackListener>().Single());

		var got = Completions();
		// AnswerPaid is set before the click, so the pay request that follows comes back paid.
		SDKUnityCore.AnswerPaid();
		Scene.ClickGUI("Diamond Pack 7250");
		Assert.Equal(new[] { "True Test Diamond Pack 7250" }, got);
		Assert.Contains("Payment Successfull, Yeppi !!", Host.Log);
	}

	[Fact]
	public void DemoButtonsCallInitProductListPayAndExit()
	{
		Scene.Reset();
		Scene.NineAppsListener();
		Scene.PaymentScreen<Demo>();
		Scene.ClickGUI("InitSDK");
		Scene.ClickGUI("Get ProductList");
		Scene.ClickGUI("Start Pay");
		Scene.ClickGUI("Exit");
		// Only three requests go out: Get ProductList sends none and only logs a name, and the
		// Start Pay request has no product_id.
		Assert.Equal(new[] { "init {\"app_id\":\"000000001\"}", "pay {\"app_name\":\"unity demo\"}", "exit" }, SDKUnityCore.Requests);
		Assert.True(Helper_9Apps.Instance.IsSDKInitilized);
		Assert.Contains("Get ProductName:Diamond Pack 7250", Host.Log);
		Assert.Contains(Host.Errors, e => e.Contains("onErrorResponse") && e.Contains("product not found"));
	}

	[Fact]
	public void SDKGameDemoInitsOnStartPaysByProductAndExitsWhenDestroyed()
	{
		Scene.Reset();
		Scene.NineAppsListener();
		var demo = Scene.PaymentScreen<SDKGameDemo>();
		var got = Completions();
		Scene.ClickGUI("Diamond Pack 4500");
		Scene.ClickGUI("Pay");
		// Destroying the demo and stepping a frame is what sends the closing exit request.
		Object.Destroy(demo.gameObject);
		Host.Step();
		Assert.Equal(new[] {
			"init {\"app_id\":\"YOUR_9APPS_APP_ID\",\"private_key\":\"YOUR_9APPS_PRIVATE_KEY\",\"public_key\":\"YOUR_9APPS_PUBLIC_KEY\"}",
			"pay {\"app_name\":\"unity demo\",\"product_id\":\"diamond_pack_4500\"}", "pay {\"app_name\":\"unity demo\"}", "exit" }, SDKUnityCore.Requests);
		// The plain Pay button sends no product, which completes as False with type None and an
		// empty name.
		Assert.Equal(new[] { "False Test Diamond Pack 4500", "False None " }, got);
	}

	[Fact]
	public void APaymentBeforeInitAsksTheSdkNothingAndInitIsSentOnce()
	{
		Scene.Reset();
		Scene.PaymentScreen<TestingWrapper>();
		Helper_9Apps.Instance.PaymentRequest(ProductName.DiamondPack_500);
		// Before Init a payment request sends nothing and only logs an error.
		Assert.Empty(SDKUnityCore.Requests);
		Assert.Contains(Host.Errors, e => e.Contains("not initilized"));
		Scene.ClickGUI("Init");
		Scene.ClickGUI("Init");
		// A second Init press does not send init again.
		Assert.Single(SDKUnityCore.Requests);
	}

	[Fact]
	public void ARealPaymentTheSdkReportsPaidReachesTheGameAsRealAndSuccessful()
	{
		Scene.Reset();
		Scene.PaymentScreen<TestingWrapper>();
		Scene.ClickGUI("Init");
		var got = Completions();
		// A pay callback built the way the SDK sends it: the data dictionary is serialized to a
		// string and then nested inside the outer JSON, and these field values are expected to
		// complete as True Real for that product.
		var data = new Dictionary<string, object> { { PayResponse.PRO_NAME, "Diamond Pack 500" }, { PayResponse.PAY_TYPE, "1" }, { PayResponse.ORDER_STATUS, "00" } };
		GameObject.Find("SDKUnityCallbackListener").SendMessage("onSuccessful", MiniJSON.Json.Serialize(new Dictionary<string, object> {
			{ Response.TYPE, Response.LISTENER_TYPE_PAY }, { Response.DATA, MiniJSON.Json.Serialize(data) } }));
		Assert.Equal(new[] { "True Real Diamond Pack 500" }, got);
	}
}
