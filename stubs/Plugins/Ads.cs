// Stand-in for the ad services: the banner/interstitial/rewarded-video service AdsManager and the
// rewarded-video SDK component. Nothing is shown here, so each call prints one "ad" line; a
// rewarded video completes at once and reports back to the scene's SceneManager object.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public enum ADTYPE
	{
		NEND = 1,
		ADMOB = 2,
	}

	static AdsManager AdsManagerInstance;

	public static AdsManager instance
	{
		get { return AdsManagerInstance; }
	}

	bool bAdsView = true;

	void Awake()
	{
		if (AdsManagerInstance)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		AdsManagerInstance = this;
	}

	public void ctrlShowBanner(int iType, bool bShow)
	{
		Engine.Print("ad", "banner " + iType + (bShow ? " on" : " off"));
	}

	public void ctrlShowBanner(ADTYPE type, bool bShow)
	{
		ctrlShowBanner((int)type, bShow);
	}

	public void NendAdNative_View(bool bShow)
	{
		Engine.Print("ad", "native" + (bShow ? " on" : " off"));
	}

	public void ctrlShowInters(bool bShow, float fTime)
	{
		Engine.Print("ad", "interstitial");
	}

	public void Set_AdsView(bool bView)
	{
		bAdsView = bView;
	}

	public bool Get_AdsView()
	{
		return bAdsView;
	}

	public void ctrlShowVideo_OnReward()
	{
		Engine.Print("ad", "rewarded video");
		AdfurikunMovieRewardUtility.ReportReward();
	}
}

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
	public void playMovieReward()
	{
		Engine.Print("ad", "rewarded video");
		ReportReward();
	}

	internal static void ReportReward()
	{
		GameObject goScene = GameObject.FindWithTag("SceneManager");
		if (goScene)
		{
			goScene.SendMessage("viewMovieAdDone");
		}
	}
}
