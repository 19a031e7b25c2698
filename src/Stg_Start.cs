/*
 * Runs a stage that opens on background 6. StartStg registers the sounds, loads CSV data, prepares
 * the background objects and footer arrows, then starts an intro coroutine that blocks input while
 * the stage title shows. The overrides react to base-class callbacks: the footer arrows cycle
 * through backgrounds 1 to 8; taps on background colliders start talks, an item pickup or a
 * spider-web bounce; and talk codes start coroutines by name. Object references such as the Buddha
 * pair and the spider-web tween are cached in fields between these callbacks.
 */
using UnityEngine;
using System.Runtime;
using System.Collections;
using System.Collections.Generic;
using MyLib;


//*------------------ 基点シーン / [0]SPOT INFO			--start-------------------
public class Stg_Start : StgBase {

	bool bSpiderWebDestroy;
	int iTapStone;
	int iTapCage;
	int iBeeDestroy;

	/// <summary>
	/// Cached by the first setObjOpteBg5 call and reused on later visits.
	/// </summary>
	GameObject goBuddha;
	GameObject goBuddhaBreak;

	/// <summary>
	/// Set in setObjOpteBg6 and played when the SpidersWeb collider is tapped, so background 6 must
	/// be set up before that tap.
	/// </summary>
	TweenScale twsSpidersWeb;


	protected override void AwakeStg(){
	}
	// 初期化
	protected override void StartStg() {
	//イベントシーンスタート
	iNowBg = 6;

	bFirstShowPlaceBg06 = true;

	//背景音セットして再生
	AudioManager.instance._SetData ("bgm1"	  ,enumSoundType.BGM, false, 0.5f, true); 
	AudioManager.instance._SetData ("kick"    ,enumSoundType.SE , false, 0.5f, false); 
	AudioManager.instance._SetData ("akanai"  ,enumSoundType.SE , false, 0.5f, false); 
	AudioManager.instance._SetData ("boyoyon" ,enumSoundType.SE , false, 0.5f, false); 

	AudioManager.instance._Play ("bgm1");

	//最初だけ読み込み
	setCsvData();
	//ゲーム開始時、数か所のみtrueであとはすべてfalseに
	setObjBaseBg6   ();
	setObjOpteBg6 ();

	//ステージタイトルセット
	changeStageTitle ( "spot03",true );

	// Reads iNowBg, which is set to 6 above, so the footer arrows lead to backgrounds 5 and 7.
	setFooterBtnParamOpt ();

	setHeaderShowActive(false);
	setFooterShowActive(false);
	// The header and footer stay hidden until this coroutine shows them again after its waits.
	StartCoroutine ("scfirstScene");
	} // StartStg

	IEnumerator scfirstScene(){
		//全ていじれなくしとく
		setAllNotActive (true, 7000);
		setBtnBlock (true);

		// The title appears 1.5 seconds in. The header, footer and input return at 6.5 seconds,
		// after the second wait.
		yield return new WaitForSeconds(1.5f);
		screenStageTitle ("02");

		yield return new WaitForSeconds(5f);
		setHeaderShowActive(true);
		setFooterShowActive(true);

		//全て解除
		setAllNotActive (false,7000);
		// Input is released with the same 7000 argument that was used to block it.
		setBtnBlock (false);

	}

	//--------- 背景1.. --------------
	protected override void setObjOpteBg1() {
		// Backgrounds 1 to 4, 7 and 8 have no stage-specific objects to prepare.
		tmpNull ();
	}

	protected override void setObjOpteBg2() {
		tmpNull ();
	}

	protected override void setObjOpteBg3() {
		tmpNull ();
	}

	protected override void setObjOpteBg4() {
		tmpNull ();
	}

	protected override void setObjOpteBg5() {
		//仏像破壊Obj
		if( !goBuddha ){
			goBuddha      = goBg.transform.FindChild("Buddha").gameObject;
			goBuddhaBreak = goBg.transform.FindChild("BuddhaBreak").gameObject;
		}
		// Each visit resets BuddhaBreak to fully opaque with its fade stopped, then shows the
		// broken statue in place of the whole one.
		goBuddhaBreak.GetComponent<UISprite> ().color = new Color32 (255, 255, 255, 255);
		goBuddhaBreak.GetComponent<TweenAlpha> ().enabled = false;
		goBuddha.SetActive (false);
		goBuddhaBreak.SetActive (true);

		//excel通り使い回した方が良いと思ったので関数化はやめる
		//檻消しとく
		goBg.transform.FindChild("Cage").gameObject.SetActive (false);
		//----土台の縄消しとく
		goBg.transform.FindChild("Rope").gameObject.SetActive (false);

		tmpNull ();
	}

	protected override void setObjOpteBg6() {
		// Looked up every time background 6 is prepared, unlike the Buddha objects, which are
		// cached.
		twsSpidersWeb = goBg.transform.FindChild ("SpidersWeb").gameObject.GetComponent <TweenScale>();

		tmpNull ();
	}

	protected override void setObjOpteBg7() {
		tmpNull ();
	}

	protected override void setObjOpteBg8() {
		tmpNull ();
	}

	protected override void setFooterBtnParamOpt(){
		//フッター左右ボタン付与
		switch( iNowBg ){
		case 1:
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "8" },false);
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "2" },false);
			break;
		case 2:
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "1" },false);
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "3" },false);
			break;
		case 3:
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "2" },false);
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "4" },false);
			break;
		case 4:
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "3" },false);
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "5" },false);
			break;
		case 5:
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "4" },false);
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "6" },false);
			break;
		case 6:
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "5" },false);
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "7" },false);
			break;
		case 7:
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "6" },false);
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "8" },false);
			break;
		case 8:
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "7" },false);
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "1" },false);
			break;
		default:
			break;
		}
	}

	protected override void setBgCollider( string[] strArrArg ){
		//イベントオブジェクト存在する
		if (GC_GameManager.C_TalkObj.goFullBodyBase.activeSelf) {
			GC_GameManager.C_TalkObj.goFullBodyBase.SetActive (false);
		}

		// strArrArg[0] names the tapped collider, so the array must hold at least one element.
		switch( strArrArg[0] ){
		case "UpCol" :
			ctrlTalk(8,true,false,false);
			break;
		case "BuddhaBreak" :
			ctrlTalk(2,true,false,false);
			break;
		case "Water" :
			ctrlGetItem (new string[]{"item4"});
			break;
		case "Door" :
			ctrlTalk(5,true,false,false);
			break;
		case "SpidersWeb" :
			AudioManager.instance._Play ("boyoyon");
			// Resetting before PlayForward replays the scale bounce from its start on every tap.
			twsSpidersWeb.ResetToBeginning ();
			twsSpidersWeb.PlayForward ();
			break;

		default :
			break;
		}
	}//setBgCollider


	//_1_____-------------------------アイテムを拾った時--------------------------
	//_1______ 1>イベント/アイテム入手
	protected virtual void ctrlGetItem (string[] strArrAtgs) {
		AudioManager.instance._Play ("item");
		// Every ItemIcon-tagged object is removed at the end of the frame, whichever item was
		// picked.
		MyMethod.setDestroyTag("ItemIcon");
		switch( strArrAtgs[0] ){
		case "item1" :
			break;
		default :
			break;
		}
	}//ctrlGetItem



	//_3_____-------------------------アイテム選択、重ねあわせ---------------------
	//_3________3-2>アイテム選択、重ねあわせ、共通処理 /* スッキリ手続き※敵キャラの場合は戻る必要が出てくるのでやっぱ直接呼ぶべ */
	protected override void setItemTalkCommon (string strItemName) {
		switch(strItemName) {
		// Choosing item3 starts talk 44. For every item, the tap layer is then hidden and the zoom
		// cancel button is shown.
		case "item3": ctrlTalk(44,false,true,false);	break;
		default: break;
		}

		GC_GameManager.goTap.SetActive (false);
		GC_GameManager.goZmItemCancelBtn.SetActive (true);
	}//setItemTalkCommon



	//_5_____-------------------------アイテムを掛け合わせた時--------------------------
	//_5________5-2>ひとつのオブジェクトに2つの変数を使ったあとに当たる処理
	protected override void setItemGousei(string[] strArrArgs){

	}//setItemGousei



	//_6_____-------------------------ズームアイテム--------------------------

	//_6________6-2-3>Zoom特別処理
	//何が選択されたか
	protected override void ctrlItemChoiceZmOpt (string sItemName) {
	}//ctrlItemChoiceZmOpt




	//_7_____-------------------------セリフ中に呼ばれる特別処理(主に消し処理)----------------------
	//_＃７_____７－２>セリフ中に、他のUI等間で処理が必要な場合の特別処理
	// セリフ背景が７に呼ばれるけど、どんな場合でも、状況に応じて分岐させるべき処理
	//-------------------------- 閉じるボタンやローディングへ帰る時に呼ばれる　-----------------------------------
	//closePopUp（）メソッド
	protected override void closePopUpOpt () {
	}


	protected override void destroyZmItemOpt () {

	}



	protected override void setNextTalkOpt(string[] strArrArgs){
		// Once the game is over, no talk code starts a coroutine.
		if( GC_GameManager.bGameOver ){
			return;
		}
		// Talk codes 46, 135 and 68 each start a coroutine by name. Code 46 first hides the skip
		// button for its sequence.
		switch( strArrArgs[0] ){
		case "46" :
			GC_GameManager.goSkip.SetActive (false);
			StartCoroutine ("sc_CutRope");
			break;
		case "135" :
			StartCoroutine ("sc_KickBuddha");
			break;
		case "68":
			StartCoroutine ("sc_Outside");
			break;
		default:
			break;
		}
	}//setNextTalkOpt

	protected override void setEndTalkOption(string[] strArrArg){
		// The header buttons come back whenever any talk ends.
		ctrlHeaderBtnShow (true);
	}


	IEnumerator scGoToResult(){
		setFooterShowActive (false);
		// Starts a black fade and shows the mask before the 3.5-second wait, then the stage is
		// recorded and the scene changes.
		fadeInOut (false, 5f, 0f, 5000, "Black");
		GC_GameManager.goMask.SetActive (true);

		yield return new WaitForSeconds(3.5f);

		//解放したらpref記録書き換え
		if (PPManager.instance.iClearStgNum < AppManager.instance.iChallengeStgNum) {
			PPManager.instance.setPP ("ClearStgNum", AppManager.instance.iChallengeStgNum);
		}

		//リザルト情報書き換え
		upDateStringPrefs ("StageCreared", 3, 7);

		// The scene name is stored before setMoveScene moves to the Load scene.
		AppManager.instance.strLoadScene = "Result";
		AppManager.instance.setMoveScene("Load");
	}

}//Stg_Start
//*------------------ 基点シーン / [0]SPOT INFO			--end-------------------
