/*
 * Drives an update prompt whose buttons are scene objects picked by a physics raycast from this
 * object's camera. A press highlights the hit object's sprite. The release restores that sprite
 * and then acts on the object's name: "Download" opens the store page for the running platform,
 * and "Later" hides the prompt and marks the version check as done. The "Later" button is switched
 * on only when the update type allows skipping.
 */
using UnityEngine;

/// <summary>
/// This class handles the UI behaviours for the UpdateVersion Controls
/// </summary>
public class NewVersionInfo : MonoBehaviour
{    
    public enum UpdateType
    {
        eUT_FORCEUPDATE = 0, /// - No user input is required: For update sent from P31
        eUT_UPDATEINFO       /// - Can User input is required : For update sent from Admin Panel
    }
    
    #region Contants
    public const string ANDROID_STORE_LINK = "https://play.google.com/store/apps/details?id=com.privador.happynewyearthegame";
    public const string IOS_STORE_LINK = "https://itunes.apple.com/us/app/happy-new-year-the-game/id923920146?ls=1&mt=8";
    public const string WINDOWS_PHONE_STORE_LINK = @"http:\\www.google.com";
    public const string WONDOWS_METRO_STORE_LINK = @"http:\\www.google.com";
    #endregion

    /// <summary>
    /// Carries the object hit on press over to the release frame, and is cleared after each
    /// release; a release with no earlier hit does nothing.
    /// </summary>
    private GameObject _clickedObj = null;
    /// <summary>
    /// The App Update Check Behaviour.  
    /// </summary>
    [HideInInspector]
    public UpdateType m_TypeOfUpdate;
    // Use this for initialization
    void Start()
    {
        // Read only once, here in Start, so changing the type later does not show the button. For
        // eUT_FORCEUPDATE nothing is changed, and Later keeps the active state the scene gave it.
        if (m_TypeOfUpdate == UpdateType.eUT_UPDATEINFO)
        {            
            (GlobalHelper.FindChildGameObject(transform, "Later", true)).gameObject.SetActive(true);
        }        
    }

    // Update is called once per frame
    void Update()
    {
        CheckInput();
    }

    private void CheckInput()
    {        
        if (Input.GetMouseButtonDown(0))
        {
            // Needs a Camera component on this same GameObject; without one GetComponent returns
            // null and this line throws.
            Ray ray = (GetComponent<Camera>()).ScreenPointToRay(Input.mousePosition);
            RaycastHit info;
            if (Physics.Raycast(ray.origin, ray.direction, out info, float.PositiveInfinity))
            {
                if (info.collider.gameObject != null)
                {                    
                    _clickedObj = info.collider.gameObject;
                    // Only objects carrying a SpriteHolder are highlighted, and they must also
                    // have a SpriteRenderer.
                    if (_clickedObj.GetComponent<SpriteHolder>() != null)
                    {
                        _clickedObj.GetComponent<SpriteRenderer>().sprite = _clickedObj.GetComponent<SpriteHolder>().m_Highlight;    
                    }
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // The release acts on whatever was hit at press time, with no second raycast, so
            // moving the pointer off the button before releasing still counts as a click.
            if (_clickedObj != null)
            {                
                if (_clickedObj.GetComponent<SpriteHolder>() != null)
                {
                    _clickedObj.GetComponent<SpriteRenderer>().sprite = _clickedObj.GetComponent<SpriteHolder>().m_Normal;
                }
                // Buttons are matched by GameObject name, so renaming them in the scene stops
                // these branches from running.
                if (_clickedObj.name == "Download")
                {
                    Debug.Log("Download Clicked");
                    OpenAppURL();
                }
                else if (_clickedObj.name == "Later")
                {
                    gameObject.SetActive(false);
                    // Records that the user skipped, after the prompt has been hidden.
                    BundleVersionChecker.IsVersionCheckDone = true;
                    Debug.Log("Skipped the Update message");                    
                }                
                _clickedObj = null;
            }
        }
    }

    void OpenAppURL()
    {
        // Platforms not listed, including the editor, fall through and open nothing.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                Application.OpenURL(ANDROID_STORE_LINK);
                break;
            case RuntimePlatform.IPhonePlayer:
                Application.OpenURL(IOS_STORE_LINK);
                break;
            case RuntimePlatform.WSAPlayerARM:
                Application.OpenURL(WINDOWS_PHONE_STORE_LINK);
                break;
            case RuntimePlatform.WSAPlayerX86:
            case RuntimePlatform.WSAPlayerX64:
                Application.OpenURL(WONDOWS_METRO_STORE_LINK);
                break;
        }
    }
}
