/*
 * Receives SDK results as JSON strings and forwards them to Helper_9Apps.Instance. An init result
 * marks the SDK initialized, a pay result becomes success, pay type and product name for
 * PaymentCompletionEvent, and an error reports a failed payment. A lazily found or created
 * singleton component hosts these handlers, and showToast shows an Android toast.
 */
using System.Collections.Generic;
using UnityEngine;
public class SDKUnityCallbackListener : MonoBehaviour {
    private static SDKUnityCallbackListener _instance;
    public SDKUnityCallbackListener()
    {
    }

    /// <summary>
    /// Reuses a listener already in the scene; only when none is found is a new GameObject created
    /// to carry one.
    /// </summary>
    public static SDKUnityCallbackListener Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SDKUnityCallbackListener>();
            }
            if (_instance == null)
            {
                _instance = new GameObject("SDKUnityCallbackListener").AddComponent<SDKUnityCallbackListener>();
            }
            return _instance;
        }
    }

    private void onSuccessful(string jsonString) {
		Debug.Log ("Calling from android onSuccessful callback result:" + jsonString);
        Dictionary<string, object> jsonObject = MiniJSON.Json.Deserialize(jsonString) as Dictionary<string, object>;
        if (jsonObject.ContainsKey(Response.TYPE))
        {
            
            // MiniJSON yields integers as long, hence the cast before comparing with the Response
            // codes; other type values change nothing.
            long type = (long)jsonObject[Response.TYPE];
            if (type == Response.LISTENER_TYPE_INIT)
            {
                Helper_9Apps.Instance.IsSDKInitilized = true;
            }            
            if (type == Response.LISTENER_TYPE_PAY)
            {
                Dictionary<string, object> data_Data = new Dictionary<string, object>();
                if (jsonObject.ContainsKey(Response.DATA))
                {
                    // The data value is itself a JSON string, so it is deserialized a second time
                    // to reach the payment fields.
                    string DATA = (string)jsonObject[Response.DATA];
                    data_Data = MiniJSON.Json.Deserialize(DATA) as Dictionary<string, object>;



                    string proName = (string)data_Data[PayResponse.PRO_NAME];
                    bool isPaySuccessful = false;
                    PayType payType=PayType.Real; 

                    // A pay type field equal to "401" marks the payment as Test; any other value
                    // keeps Real.
                    if((string)data_Data[PayResponse.PAY_TYPE]=="401")
                    {
                        Debug.Log("Test Payment SuccessFull");
                        payType=PayType.Test;

                    }
                    // Only an order status of "00" counts as success; otherwise the event still
                    // fires with false.
                    if ((string)data_Data[PayResponse.ORDER_STATUS] == "00")
                    {//Pay Successfull
                        isPaySuccessful=true;

                    }

                    if (Helper_9Apps.Instance.PaymentCompletionEvent != null)
                    {
                        Helper_9Apps.Instance.PaymentCompletionEvent(isPaySuccessful, payType, (string)data_Data[PayResponse.PRO_NAME], data_Data);
                    }
                    else
                    {
                        Debug.Log("Payment callback event Is Empty !!");
                    }
                }
            }
        }
    }

    private void onErrorResponse(string jsonString) {
        Debug.LogError("Calling from android onErrorResponse callback result:" + jsonString);
        // The callback type is not checked, so every error is reported as a failed payment with
        // PayType.None and null product and data.
        if (Helper_9Apps.Instance.PaymentCompletionEvent != null)
        {
            Helper_9Apps.Instance.PaymentCompletionEvent(false, PayType.None, null, null);
        }
    }

    public void showToast(string msg)
    {
        AndroidJavaClass unity3DClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject mContext = unity3DClass.GetStatic<AndroidJavaObject>("currentActivity");
        unity3DClass.Dispose();
        // The activity reference is released inside the runnable, after show, because the toast
        // still needs it as context.
        mContext.Call("runOnUiThread", new AndroidJavaRunnable(()=> {
            // Duration argument 1 selects Toast.LENGTH_LONG.
            using (AndroidJavaClass toast = new AndroidJavaClass("android.widget.Toast"))
            using (AndroidJavaObject jo = toast.CallStatic<AndroidJavaObject>("makeText", mContext, msg, 1))
            {
                jo.Call("show");
            }
            mContext.Dispose();
        }));
    }
}
