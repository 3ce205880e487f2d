/*
 * Runs a loading screen that waits for the bundle manager's check, starts a download coroutine for
 * each bundle still in NONE status, shows their averaged progress, and loads the "Loading01" scene
 * once every bundle completes. Update steps through downloadStatus: 0 waits for the check, 1
 * tracks downloads, 2 moves on, 4 shows Retry and Skip, and 3 does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckForUpdate : MonoBehaviour
{
	public Text messageObj;
	public Image progressBar;
	public GameObject skipBtn;
	public GameObject retryBtn;

	int downloadStatus;

	void Start ()
	{

		GameConsts.InitABList ();
		progressBar.fillAmount = 0f;
		skipBtn.SetActive (false);
		retryBtn.SetActive (false);
	}

	public void OnSkip ()
	{
		
	
		SingleTon<SaveManager>.Instance.SetInt ("LevelToLoad", 10);
		Application.LoadLevel ("Loading01");

	}

	public void OnRetry ()
	{
		retryBtn.SetActive (false);
		skipBtn.SetActive (false);
		progressBar.fillAmount = 0f;
		GameConsts.InitABList ();

		AssetBundleDataManager.Instance.RetryDownload ();

		// Back to 0 so Update waits for the new check before starting downloads again.
		downloadStatus = 0;
	}

	void OnFailedToConnect ()
	{
		// Stops the download coroutines this component started.
		StopAllCoroutines ();
		messageObj.text = "Check your connection and Press 'RETRY'";


		retryBtn.SetActive (true);
		skipBtn.SetActive (true);
	}

	void Update ()
	{
		if (AssetBundleDataManager.Instance == null) {
			return;
		}

		if (downloadStatus == 0) {
			if (AssetBundleDataManager.Instance.GetStatus () == AssetBundleManager.Status.COMPLETED) {
				messageObj.text = "Downloading Assets...";
				downloadStatus = 1;

				for (int i = 0; i < GameConsts.ABList.Length; i++) {
					if (GameConsts.ABList [i].GetStatus () == AssetBundleManager.Status.NONE) {
						// Index i must line up between ABList and bundlesData.
						string link = AssetBundleDataManager.Instance.bundlesData [i].link;
						StartCoroutine (GameConsts.ABList [i].downloadAssetBundle (link, AssetBundleDataManager.Instance.bundlesData [i].version));
					}
				}

				Debug.Log ("download all links started");
			} else if (AssetBundleDataManager.Instance.GetStatus () == AssetBundleManager.Status.STARTED) {
				messageObj.text = "Checking for connection...";
				Debug.Log ("Checcking for connection");
			} else if (AssetBundleDataManager.Instance.GetStatus () == AssetBundleManager.Status.FAILED) {
				OnFailedToConnect ();
				Debug.Log ("Failed to connect");
			}
		} else if (downloadStatus == 1) {
			float prog = 0f;
			int readyCount = 0;
			for (int i = 0; i < GameConsts.ABList.Length; i++) {
				if (GameConsts.ABList [i].GetStatus () == AssetBundleManager.Status.COMPLETED) {
					// Each completed bundle is saved as 1 again on every frame until the state
					// changes.
					GameConsts.Enums.AssetBundleID abID = (GameConsts.Enums.AssetBundleID)(i + 1);//enum should be +1 w.r.to ABList to accomodate "NONE" enumb
					SingleTon<SaveManager>.Instance.SetInt (abID.ToString (), 1);
					Debug.Log ("Asset Bundle loaded ... ");
					readyCount++;
					prog += 1;
				} else if (GameConsts.ABList [i].GetStatus () == AssetBundleManager.Status.FAILED) {
					Debug.Log ("Asset Bundle Failed ");
					// The first failed bundle ends the scan; next frame, state 4 shows Retry and
					// Skip.
					downloadStatus = 4;
					break;//brake operation
				} else {
					prog = prog + GameConsts.ABList [i].GetProgress ();
					Debug.Log ("Get Progress ");
				}
			}
			if (readyCount == GameConsts.ABList.Length) {
				downloadStatus = 2;
				Debug.Log ("staus == 2");
			
			
			} else {
				// Example: with three bundles, one done, one at 0.5 and one at 0, prog is 1.5, so
				// the bar fills to 0.5 and the text shows 50.
				float uiProg = prog / GameConsts.ABList.Length;
				Debug.Log ("Update staus");
				progressBar.fillAmount = uiProg;
				messageObj.text = "Downloading Assets : " + (int)(uiProg * 100);
			}

		} else if (downloadStatus == 2) {
			Debug.Log ("Update Done");
			OnSkip ();
			// State 3 keeps OnSkip from running on later frames.
			downloadStatus = 3;
		} else if (downloadStatus == 4) {
			Debug.Log ("Retry buttons");
			OnFailedToConnect ();
			downloadStatus = 3;
		}
	}
}
