using UnityEngine;
using Prime31;

/// <summary>
/// Google Play billing of the diamond packs. query_inventory_products lists the product IDs in the
/// order of the store's Buy1..Buy5 buttons; a paid purchase is credited through StoreScreen.ConfirmBuy.
/// </summary>
public class InAppPurchaseManager : MonoBehaviour
{
	static InAppPurchaseManager _instance;

	public string[] query_inventory_products = new string[] { "diamond_pack_500", "diamond_pack_1050", "diamond_pack_3000", "diamond_pack_4500", "diamond_pack_7250" };

	public static InAppPurchaseManager GetInstance()
	{
		if (_instance == null)
		{
			GameObject obj = new GameObject("InAppPurchaseManager");
			DontDestroyOnLoad(obj);
			_instance = obj.AddComponent<InAppPurchaseManager>();
		}
		return _instance;
	}

	void OnEnable()
	{
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
	}

	void OnDisable()
	{
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
	}

	// The store still holds the Buy button that started the purchase, which names the pack.
	void purchaseSucceededEvent(GooglePurchase purchase)
	{
		Debug.Log("purchaseSucceededEvent: " + purchase.productId);
		StoreScreen.GetInstance().ConfirmBuy();
	}

	void purchaseFailedEvent(string error, int response)
	{
		Debug.Log("purchaseFailedEvent: " + error + " (" + response + ")");
	}
}
