/*
 * Caches downloaded asset bundles in a static dictionary keyed by url plus version, shared by
 * every instance, while each instance tracks the status of its own latest download.
 * downloadAssetBundle runs as a coroutine, and callers poll GetStatus or GetProgress, both of
 * which re-read the request and can move the status to FAILED or COMPLETED. getAssetBundle,
 * AddAssetBundle and Unload work on the same keys.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AssetBundleManager
{
	private WWW www;
	
	public enum Status
	{
		NONE = 0,
		FAILED = 1,
		STARTED  = 2,
		COMPLETED = 3
	}
	
	private Status mStatus;
	
	public Status GetStatus()
	{
        try
        {
            // The request is still held after downloadAssetBundle's using block ends, so reading
            // it can throw; in either path a COMPLETED status is never turned back into FAILED.
            if (www != null && www.error != null && mStatus != Status.COMPLETED)
                mStatus = Status.FAILED;
        }
        catch (Exception e)
        {
            Debug.Log("Exception " + e.ToString());
            if (mStatus != Status.COMPLETED)
                mStatus = Status.FAILED;
        }
		return mStatus;
	}
	public float GetProgress()
	{
		if (www != null)
		{
            try
            {
                if (www.error != null)
                {
                    if (mStatus != Status.COMPLETED)
                        mStatus = Status.FAILED;
                }
                else if (www.progress.Equals(1.0f) && mStatus != Status.FAILED)
                    mStatus = Status.COMPLETED;
            }
            catch (Exception ex)
            {
                Debug.Log("Exception ex:" + ex.ToString());
                if (mStatus != Status.COMPLETED)
                    mStatus = Status.FAILED;
                // After an exception, full progress is reported only if the download had already
                // completed.
                return mStatus == Status.COMPLETED ? 1f : 0f;
            }
			return www.progress;
		}
		return 0f;
	}
	
	
	//--------------------------------------------------------------------------
	// BUNDLE MANAGEMENT

	private static Dictionary<string, AssetBundleRef> dictAssetBundleRefs = new Dictionary<string, AssetBundleRef>();

	// Class with construct with AssetBundle class and an URL
	public class AssetBundleRef
	{
		public AssetBundle assetBundle = null;
		public int version;
		public string url;

		public AssetBundleRef(string strUrlIn, int intVersionIn)
		{
			url = strUrlIn;
			version = intVersionIn;
		}
	};

	// Get the AssetBundle Object from the collection
	public AssetBundle getAssetBundle(string url, int version)
	{
		// The key joins the url and the version text, for example url "levels/a" with version 2
		// gives "levels/a2".
		string keyName = url + version.ToString();
		AssetBundleRef abRef = null;
		if(dictAssetBundleRefs.TryGetValue(keyName, out abRef))
		{	return abRef.assetBundle;
		}
		return null;
	}

	// Download Assets from the Server.
	public IEnumerator downloadAssetBundle(string url, int version)
	{
		mStatus = Status.NONE;

		// Because the AssetBundle can be cached, we append the version to the key name.
		string keyName = url + version.ToString();

		// Check if  the assets are cached
		if(dictAssetBundleRefs.ContainsKey(keyName))
		{
			mStatus = Status.COMPLETED;
			yield return null;
		}
		else
		{
			// LoadFromCacheOrDownload may serve this version from Unity's disk cache; the using
			// block disposes the request once the bundle has been stored.
			using( www = WWW.LoadFromCacheOrDownload(url, version))
			{
				mStatus = Status.STARTED;
				yield return www;
				if (www.error != null)
				{
					mStatus = Status.FAILED;
					yield return null;
				}
				else
				{
					AssetBundleRef abRef = new AssetBundleRef(url, version);
					abRef.assetBundle = www.assetBundle;
					dictAssetBundleRefs.Add(keyName, abRef);
					mStatus = Status.COMPLETED;
				}
				// Memory is freed from the web stream (www.Dispose() gets called implicitly)
			}
		}
	}
	
	public void AddAssetBundle(string url, int version, AssetBundle bundle)
	{
		string keyName = url + version.ToString();
		AssetBundleRef abRef = new AssetBundleRef(url, version);
		abRef.assetBundle = bundle;
		// Dictionary.Add throws ArgumentException if this url and version are already stored, for
		// example after a finished download of the same key.
		dictAssetBundleRefs.Add(keyName, abRef);
	}

	public void Unload(string url, int version, bool allObjects)
	{
		string keyName = url + version.ToString();
		AssetBundleRef abRef = null;
		if(dictAssetBundleRefs.TryGetValue(keyName, out abRef))
		{
			// Unload(true) also destroys objects already loaded from the bundle; dropping the
			// entry means a later downloadAssetBundle for this key fetches it again.
			abRef.assetBundle.Unload(allObjects);
			abRef.assetBundle = null;
			dictAssetBundleRefs.Remove(keyName);
		}
	}
} // End of class
