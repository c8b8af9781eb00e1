/*
 * Shows the channel name and package version on this object's UILabel at start.
 */
using GSDKUnityLib;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class setVersion : MonoBehaviour {

	void Start () {
        string path = DataManager.GetInstance().BundleDatePath("Version.txt");
        GetComponent<UILabel>().text = GSDK.Instance.GSDKChannelName + "版本" + GSDK.Instance.PackageVersionName; 
    }
	/// <summary>
	/// Coroutine that loads the text at path and, once done, uses it as the version shown in the
	/// label.
	/// </summary>
	private IEnumerator DownLoadTxT(string path)
	{
		WWW www = new WWW(path);
		yield return www;
		if (www.isDone)
		{
			GetComponent<UILabel>().text = GSDK.Instance.GSDKChannelName+"版本" + www.text;
		}
	}
}
