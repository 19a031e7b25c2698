/*
 * Keeps one persistent instance that counts seconds by invoking countTime every 1 s. At 60 it
 * resets the count and shows an interstitial unless bkakinNoAd is set or a StaffRoll-tagged object
 * exists.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour {
	private static TimeManager TimeManagerInstance = null;
	public static TimeManager instance {
		get {
			return TimeManagerInstance;
		}
	}

	int iCountTime;
	bool bShowAd;

	void Awake(){
		if (TimeManagerInstance != null) {
			Destroy (gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		TimeManagerInstance = this;
	}

	public void startAdCount(int iTime){
		iCountTime = iTime;
		bShowAd = false;

		if (IsInvoking ("countTime"))
			return;

		// The loop starts only when iTime is 0 and no loop is running; a call during a loop only
		// resets the count and re-arms bShowAd.
		if (iCountTime == 0) {
			countTime ();
		}
	}

	private void countTime(){
		iCountTime ++;

		if (iCountTime == 60 && !bShowAd) {
			iCountTime = 0;
			bShowAd = true;

			if (!AppManager.instance.bkakinNoAd && !GameObject.FindWithTag("StaffRoll")) {
				AdsManager.instance.ctrlShowInters(true, 9999f);
			}
		}

		Invoke ("countTime", 1f);
	}
}
