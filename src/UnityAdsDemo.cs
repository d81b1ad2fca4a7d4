/*
 * Demo screen for UnityAdsManager: buttons request a video or a rewardedVideo ad, and each outcome
 * switches on its own indicator object.
 */
using UnityEngine;
using UnityMyUnityAds;
using UnityEngine.UI;

public class UnityAdsDemo : MonoBehaviour {

	public GameObject Finish;
	public GameObject Skip;
	public GameObject Fail;

    /// <summary>
    /// Requests a video ad as soon as the scene starts.
    /// </summary>
    void Start () {
		OnSkipAdClick();
    }


	public void AdsFinishSusses(){
		Finish.SetActive(true);
	}

	public void AdsSkipHandle(){
		Skip.SetActive(true);
	}

	public void AdsFailHandle(){
		Fail.SetActive(true);
	}

	/// <summary>
	/// Hides all three indicators; the result handlers only ever switch them on.
	/// </summary>
	public void Reset(){
		Finish.SetActive(false);
		Skip.SetActive(false);
		Fail.SetActive(false);

	}


	public void OnSkipAdClick(){
		UnityAdsManager.ShowAd (UnityAdsManager.ZoneId.video,AdsFinishSusses,AdsSkipHandle,AdsFailHandle);

	}


	public void OnNoSkipAdClick(){
		UnityAdsManager.ShowAd (UnityAdsManager.ZoneId.rewardedVideo,AdsFinishSusses,AdsSkipHandle,AdsFailHandle);
	}


}
