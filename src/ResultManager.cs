/*
 * Runs the stage result screen. Start clears the old audio, loads the clear and button sounds, and
 * switches banners unless bkakinNoAd is set. It then blocks input with goAllNonActive and starts
 * scClearLogo, which shows the logo after 2 s and the button 2 s after that. nextStage and
 * moveTitle share the bNextBtnUsed latch, so only the first press acts. Both block input and run
 * scFadeIn, which fades the clear sound, waits 2 s, stores the target scene name and moves to the
 * Load scene.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using MyLib;

public class ResultManager : MonoBehaviour {

	[SerializeField]
	private GameObject goAllNonActive;
	[SerializeField]
	private GameObject goWhiteFadeInOut;
	[SerializeField]
	private GameObject goFadeIn;
	public BtnMng bNextBtnBtm;
	public bool bNextBtnUsed = false;

	[SerializeField]
	GameObject goClearLogo;
	[SerializeField]
	GameObject goBtn;

	private void Awake(){
	}

	// Use this for initialization
	void Start () {
		AudioManager.instance._Destroy (enumSoundType.BGM, true);
		AudioManager.instance._Destroy (enumSoundType.SE, true);

		AudioManager.instance._SetData("clear", enumSoundType.SE, false, 0.5f, false);
		AudioManager.instance._SetData("button", enumSoundType.SE,  false, 0.5f, false);

		if(!AppManager.instance.bkakinNoAd){
			AdsManager.instance.ctrlShowBanner(1,false);
			AdsManager.instance.ctrlShowBanner(2, true);
		}

		goAllNonActive.SetActive(true);
		StartCoroutine("scClearLogo", 2f);
	}

	public void touchAvailable(){
		goAllNonActive.SetActive(false);
	}

	public void nextStage(string[] strArry){
		if(bNextBtnUsed){
			return;
		}

		goAllNonActive.SetActive(true);
		AudioManager.instance._Play("button");

		// The increment comes before the check, so finishing stage 8 gives 9 and loads Title
		// instead of strArry[0].
		AppManager.instance.iChallengeStgNum ++;

		if(AppManager.instance.iChallengeStgNum > 8){
			StartCoroutine("scFadeIn","Title");
		}else{
			StartCoroutine("scFadeIn",strArry[0]);

		}
		bNextBtnUsed = true;
	}

	public void moveTitle(string[] strArry){
		if(bNextBtnUsed){
			return;
		}

		goAllNonActive.SetActive(true);
		AudioManager.instance._Play("button");

		StartCoroutine("scFadeIn",strArry[0]);
		bNextBtnUsed = true;
	}

	/// <summary>
	/// Blocks input and restarts the alpha tween from its start; scWhiteFadeInOut unblocks input
	/// 1.5 s later.
	/// </summary>
	private void whiteFadeInOut(){
		goAllNonActive.SetActive(true);

		goWhiteFadeInOut.GetComponent<TweenAlpha> ().ResetToBeginning ();
		goWhiteFadeInOut.GetComponent<TweenAlpha> ().enabled = true;
		StartCoroutine("scWhiteFadeInOut");
	}

	private IEnumerator scWhiteFadeInOut(){
		goWhiteFadeInOut.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		goAllNonActive.SetActive(false);
	}

	private IEnumerator scFadeIn(string nextSceneName){
		goFadeIn.SetActive(true);
		AudioManager.instance._StopEffect("clear", 1.9f);
		
		yield return new WaitForSeconds(2.0f);
		AudioManager.instance._Destroy("clear");

		AppManager.instance.strLoadScene = nextSceneName;
		AppManager.instance.setMoveScene ("Load");
	}

	private IEnumerator scClearLogo(float fTime){
		yield return new WaitForSeconds(fTime);
		goClearLogo.SetActive(true);
		AudioManager.instance._Play("clear");


		yield return new WaitForSeconds(fTime);
		goBtn.SetActive(true);
	}

}
