/*
 * Plays the true ending staff roll. Start stores ClearTrueEnd and FirstTrueEnd through PPManager,
 * moves the two logos from goBg4 under MiddleObj, loads the audio and starts sc_StaffRoll.
 * sc_StaffRoll steps through goBg1 to goBg4 on fixed waits, shows and fades the first logo, then
 * shows the TrueEnd logo and enables its collider. actBgTweenPos plays kawa, fades the TrueEnd
 * logo, enables the goBg4 position tween and starts sc_Restart. After 42.5 s, sc_Restart shows the
 * title button and, if iReviewFlg is 0, the review prompt.
 */
using UnityEngine;
using System.Collections;

public class StaffRollManager : MonoBehaviour {
	GameManager gcGameMng;
	private GameObject goMiddleObj;

	public GameObject goBg1;
	public GameObject goBg2;
	public GameObject goBg3;
	public GameObject goBg4;
	
	public GameObject goTitleBtn;


	public TweenPosition twpBg4;

	public TweenAlpha twaTELVOVOLogo;
	public TweenAlpha twaTrueEndLogo;

	private GameObject goTrueEndLogo;
	private GameObject goTELVOVOLogo;

	// Use this for initialization
	void Start () {
		goMiddleObj = GameObject.Find("MiddleObj");

		//true end ﾌﾗｸﾞON
		PPManager.instance.setPP("ClearTrueEnd" , 1);

		PPManager.instance.getPP ("iReviewFlg");
		PPManager.instance.getPP("FirstTrueEnd");

		goTitleBtn.SetActive(false);

		gcGameMng = GameObject.FindWithTag ("SceneManager").GetComponent<GameManager> ();

		goTrueEndLogo = goBg4.transform.FindChild("TrueEndLogo").gameObject;
		goTELVOVOLogo = goBg4.transform.FindChild("TELVOVOLogo").gameObject;

		// Reparenting to MiddleObj means the later twpBg4 movement of goBg4 does not carry these
		// logos with it.
		goTrueEndLogo.transform.parent = goMiddleObj.transform;
		goTELVOVOLogo.transform.parent = goMiddleObj.transform;

		AudioManager.instance._SetData("bgm10", enumSoundType.BGM,  false, 0.5f, true);
		AudioManager.instance._SetData("kawa", enumSoundType.SE,  false, 0.5f, true);
		AudioManager.instance._SetData("message", enumSoundType.SE,  false, 0.5f, false);
		
		AudioManager.instance._Play("bgm10");

		StartCoroutine ("sc_StaffRoll");


		PPManager.instance.getPP("FirstTrueEnd");
		if (PPManager.instance.iFirstTrueEndFlg != 1) {
			PPManager.instance.setPP("FirstTrueEnd", 1);
		}
	}
	
	/// <summary>
	/// Each background is turned on 2 s before the previous one is hidden, so they overlap. goBg4
	/// appears at 3.5+16.5+2+16+2+17 = 57 s.
	/// </summary>
	IEnumerator sc_StaffRoll(){
		yield return new WaitForSeconds(3.5f);

		goBg1.SetActive (true);
		yield return new WaitForSeconds(16.5f);

		goBg2.SetActive (true);
		yield return new WaitForSeconds(2f);

		goBg1.SetActive (false);
		yield return new WaitForSeconds(16f);

		goBg3.SetActive (true);
		yield return new WaitForSeconds(2f);

		goBg2.SetActive (false);
		yield return new WaitForSeconds(17f);

		goBg4.SetActive (true);
		yield return new WaitForSeconds(2f);

		goBg3.SetActive (false);

		goTELVOVOLogo.gameObject.SetActive(true);
		// スクロール終わり

		yield return new WaitForSeconds(20f);
		twaTELVOVOLogo.PlayReverse ();
		yield return new WaitForSeconds(3f);

		goTrueEndLogo.gameObject.SetActive(true);

		yield return new WaitForSeconds(7f);
		twaTELVOVOLogo.PlayReverse ();

		// The collider is enabled only after the TrueEnd logo has been shown for 7 s, so it gets
		// no hits before then.
		goTrueEndLogo.GetComponent<BoxCollider>().enabled = true;

		yield return new WaitForSeconds(4f);
		goTELVOVOLogo.SetActive(false);
	}

	IEnumerator sc_Restart(){
		yield return new WaitForSeconds(34.5f);

		yield return new WaitForSeconds (3f);
		yield return new WaitForSeconds (5f);
		if (!goTitleBtn.activeSelf) {
			goTitleBtn.SetActive(true);
		}

		screenReview();
	}

	private void actBgTweenPos(){
		AudioManager.instance._Play("kawa");
		twaTrueEndLogo.PlayReverse();
		twpBg4.enabled = true;

		StartCoroutine ("sc_Restart");
	}

	/// <summary>
	/// エンディング完了画面
	/// 初完了。
	/// </summary>
	private void screenComp(){
		if(PPManager.instance.iFirstTrueEndFlg == 0){
		AudioManager.instance._Play("message");
		setMiddleObj ("common/comped");
		}

	}

	/// <summary>
	/// アプリを評価していただくためのリクエスト画面
	/// 初回TrueEnd時
	/// </summary>
	private void screenReview(){
		if (PPManager.instance.iReviewFlg == 0) {
			AudioManager.instance._Play("message");
			setMiddleObj("common/Review");
		}
	}

	/// <summary>
	/// 中央にあるm_obj（テキストボックスエリア）にオブジェクトをぶち込みます。
	/// </summary>
	/// <param name="strPrefabPath">ぶち込むPrefabパスを指定。</param>
	protected void setMiddleObj(string strPrefabPath){
		// Instantiates the prefab at strPrefabPath and parents it under goMiddleObj, which Start
		// must have found first.
		GameObject goObj;
		goObj = MyLib.MyMethod.setInstantiate (strPrefabPath);
		MyLib.MyMethod.setParrent (ref goObj, ref goMiddleObj);
		
		goObj = null;
	}
}
