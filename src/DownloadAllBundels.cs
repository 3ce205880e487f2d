/*
 * Runs a content-download screen as a state machine kept in downloadStatus. In state 0, Update
 * waits for AssetBundleDataManager to report COMPLETED, starts downloads and moves to state 1.
 * State 1 feeds averaged bundle progress to the circular bar until every bundle completes. Then it
 * shows the login and back buttons and moves to state 2, where Update does nothing more.
 */
using UnityEngine;

public class DownloadAllBundels : MonoBehaviour
{
    private GameObject loginBtn;
	private CircularProgress progressBar;
	private GameObject circleObj;
    private TextMesh connectionProblem;

    private int downloadStatus = 0;
    private bool isSuccess = false;
	public GameObject backButton;

	void Start () {
        loginBtn = GlobalHelper.FindChildGameObject(this.transform, "LoginBtn", true);
        circleObj = GlobalHelper.FindChildGameObject(this.transform, "Circle", true);
        connectionProblem = GlobalHelper.FindChildGameObject(this.transform, "ConnectionText", true).GetComponent<TextMesh>();
		if(circleObj) {
			progressBar = circleObj.GetComponentInChildren<CircularProgress>();
		}

		circleObj.SetActive(false);
        loginBtn.SetActive(false);

		progressBar.Apply (0f);
	}

    void OnDisable() { 
    }

    void Update () {
        if (AssetBundleDataManager.Instance == null)
            return;

		if (downloadStatus == 0)
        {
			if(AssetBundleDataManager.Instance.GetStatus() == AssetBundleManager.Status.COMPLETED)
			{
                downloadStatus = 1;
                connectionProblem.text = "Please wait dowloading content....";
				backButton.SetActive(false);
                circleObj.SetActive(true);
				for(int i =0; i < GameConsts.ABList.Length; ++i) {
					// Only NONE bundles get a download started, and each is started once because
					// the state moves to 1 here.
					if(GameConsts.ABList[i].GetStatus() == AssetBundleManager.Status.NONE) {
                        // The same index i reads ABList and bundlesData, so both must list bundles
                        // in the same order, and bundlesData needs at least as many entries.
                        string abDownloadLink = AssetBundleDataManager.Instance.bundlesData[i].link;
						StartCoroutine(GameConsts.ABList[i].downloadAssetBundle(abDownloadLink, AssetBundleDataManager.Instance.bundlesData[i].version));
					}
				}
			}
			else
			{
                // downloadStatus stays 0, so this check runs again every frame until the data
                // manager reports COMPLETED.
                connectionProblem.text = "Connection Problem";
				backButton.SetActive(true);
			}
		}
        else if (downloadStatus == 1)
        {
			float totalProgress = 0;
			int completeCount = 0;
			for(int i =0; i < GameConsts.ABList.Length; ++i) {
				if(GameConsts.ABList[i].GetStatus() == AssetBundleManager.Status.COMPLETED) {
					completeCount ++;
					totalProgress ++;
				}else {
					totalProgress += GameConsts.ABList[i].GetProgress();
				}
			}

			if(completeCount == GameConsts.ABList.Length) {
				backButton.SetActive(true);
                downloadStatus = 2;
                loginBtn.SetActive(true);
				circleObj.SetActive(false);
                connectionProblem.gameObject.SetActive(false);
			}else {
				// A completed bundle counts as 1.0. For example, three bundles with one done and
				// two at 0.5 and 0.25 give 1.75 / 3 ≈ 0.58.
				float curProgress = totalProgress / GameConsts.ABList.Length;
				Debug.Log(curProgress);
				progressBar.Apply(curProgress);
			}
        }
    }
}
