/*
 * Draws a debug menu of four buttons with immediate-mode GUI. Each press logs, skips the SDK on
 * non-Android platforms, and otherwise calls SDKUnityCore to initialize, pay, list products or
 * exit. Init and pay pass their parameters as a JSON object serialized from a string dictionary
 * keyed by SDKUnityProtocolKeys.
 */
using UnityEngine;
using System.Collections.Generic;

public class Demo :MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void OnGUI() {
		
		if (GUILayout.Button("InitSDK",GUILayout.Width(200),GUILayout.Height(50)))
		{
			Debug.Log("Start InitSDK!");
			// Returning here leaves OnGUI for the whole event, so buttons below this one are not
			// handled in that pass.
			if(Application.platform!=RuntimePlatform.Android){
				return;
			}

			string appId = "000000001";//--- 游戏appid
			Dictionary<string,string> args = new Dictionary<string,string>();
			args.Add(SDKUnityProtocolKeys.APP_ID,appId);

			//初始化参数:appId:游戏id
			string extraParams = MiniJSON.Json.Serialize(args);
			
			SDKUnityCore.init(extraParams);
		}
		
		if (GUILayout.Button("Start Pay",GUILayout.Width(200),GUILayout.Height(50)))
		{
			Debug.Log("Start Pay!");			
			if(Application.platform!=RuntimePlatform.Android){
				return;
			}

			//商品名参数必填
			string productName = "unity demo";
			Dictionary<string,string> args = new Dictionary<string,string>();
			args.Add(SDKUnityProtocolKeys.APP_NAME,productName);

			//商品名扩展参数:商品名参数必填
			string extraParams = MiniJSON.Json.Serialize(args);
			SDKUnityCore.pay(extraParams);
		}

		if(GUILayout.Button("Get ProductList",GUILayout.Width(200),GUILayout.Height(50)))
		{
			if(Application.platform!=RuntimePlatform.Android){
				return;
			}

			// Only logs each product's name; an empty list logs nothing.
			List<Product> lists = SDKUnityCore.getProductList();
			foreach(Product product in lists){
				Debug.Log("Get ProductName:"+product.name);
			}
		}

		if(GUILayout.Button("Exit",GUILayout.Width(200),GUILayout.Height(50)))
		{
			Debug.Log("Exit!");
			if(Application.platform!=RuntimePlatform.Android){
				return;
			}
			SDKUnityCore.exitSDK();
		}

	}

}
