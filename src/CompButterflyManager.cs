/*
 * Shows a completion screen with four percentage labels from PPManager and one object per
 * collected butterfly, plus a fade back to the title. Start runs the PPManager checks, sets up
 * bgm8 and the effects, then fills the labels and the butterflies in that order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MyLib;
using static MyLib.MyDT;
#region CompButterflyScene
public class CompButterflyManager : MonoBehaviour {
	public GameObject goTopObj;
	public GameObject goMiddleObj;
	public GameObject goBottomObj;

	public GameObject goAllNonActive;
	public GameObject goFade;
	public UILabel uilEndComp;
	public UILabel uilQuizComp;
	public UILabel uilButterfryComp;
	public UILabel uilClothsComp;
	public GameObject[] goButterfrys;
	void Start () {
		PPManager.instance.setComp3();	// 制限解除ワード使用項目チェック
		PPManager.instance.getPPCompCloths();	// 制限解除用衣装変更ワード
		soundinit();
		setPerLabel();
		setButterfrys();
	}
	#region sound
	// BGM設定（イベントで音とめる）
	void soundinit(){
		AudioManager.instance._Destroy( enumSoundType.BGM , true );
		AudioManager.instance._SetData( "bgm8" , enumSoundType.BGM , false , 0.7f , true );
		AudioManager.instance._SetData( "button" , enumSoundType.SE , false , 0.5f , false );
		AudioManager.instance._SetData( "cancel" , enumSoundType.SE , false , 0.3f , false );
		AudioManager.instance._Play( "bgm8" );
	}
	#endregion
	void setPerLabel(){
		// Each value gets a percent sign, so 75 shows "75%".
		uilEndComp.text = PPManager.instance.iEndPerGet.ToString() + "%";
		uilQuizComp.text = PPManager.instance.iQuestionPerGet.ToString() + "%";
		uilButterfryComp.text = PPManager.instance.iButterfryPerGet.ToString() + "%";
		uilClothsComp.text = PPManager.instance.iClothsPerGet.ToString() + "%";
	}
	// バタフライを表示する。
	void setButterfrys(){
		// Character i of cGetButterfry matches goButterfrys[i]. Only '1' activates an object,
		// other characters leave it as set in the scene, and the string must be at least as long
		// as the array.
		for(int i = 0; i < goButterfrys.Length; i++){
			if(PPManager.instance.cGetButterfry[i] == '1'){
				goButterfrys[i].SetActive(true);
			}
		}
	}
	#region goTo
	void goToTitle(){
		AudioManager.instance._Play("button");
		this.StartCoroutine("scGoToTitle");
	}
	/// <summary>
	/// Same sequence as the gallery: blocker and fade, a 3.5-second wait, then Title is recorded
	/// and the Load scene is entered.
	/// </summary>
	IEnumerator scGoToTitle(){
		goAllNonActive.SetActive(true);
		goFade.SetActive(true);
		yield return new WaitForSeconds(3.5f);
		AppManager.instance.strLoadScene = "Title";
		AppManager.instance.setMoveScene("Load");
	}
	#endregion
}
#endregion
