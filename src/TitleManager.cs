/*
 * Runs the title screen. Start clears and registers the scene's sounds, turns stored purchase keys
 * into AppManager flags, sets up ads, blocks touch with goAllNonActive and may show a kakinCM
 * prompt after one second. touchAvailable, called from outside, lifts the block and shows
 * completion screens that are latched in PlayerPrefs so each appears once. Popups are prefabs
 * instantiated under goBottomObj or goMiddleObj; the ones kept in fields are destroyed by their
 * close methods. Each scene change shows goFadeIn, waits, stores the target in
 * AppManager.strLoadScene and then opens the Load scene.
 */
using UnityEngine;
using System.Collections;

/// @file   TitleManager.cs
/// @brief	TitleManagerクラス
public class TitleManager : MonoBehaviour {
	//!< パブリック変数
	/// ゲームオブジェクト
	public GameObject	goBottomObj;			///< 下に出す窓用オブジェクト
	public GameObject	goMiddleObj;			///< 中間に出す窓用オブジェクト
	//!< プライベート変数
	/// ゲームオブジェクト
	private GameObject goTmp;					///< ゲームオブジェクト入れ物
	/// <summary>
	/// Scratch slot that setItemPricePanel fills with the price child of a kakin button.
	/// </summary>
	private GameObject goTmp2;					///< ゲームオブジェクト入れ物２
	private GameObject goTmp3;					///< ゲームオブジェクト入れ物３
	/// <summary>
	/// Each of the eight stage buttons needs a direct child named LockN (N = 1 to 8) with a
	/// UISprite, which setStgSelect disables to show the stage as open.
	/// </summary>
	public  GameObject goStg1Btn;				///< ステージ１ボタン
	public  GameObject goStg2Btn;				///< ステージ２ボタン
	public  GameObject goStg3Btn;				///< ステージ３ボタン
	public  GameObject goStg4Btn;				///< ステージ４ボタン
	public  GameObject goStg5Btn;				///< ステージ５ボタン
	public  GameObject goStg6Btn;				///< ステージ６ボタン
	public  GameObject goStg7Btn;				///< ステージ７ボタン
	public  GameObject goStg8Btn;				///< ステージ８ボタン
	/// <summary>
	/// Active while touch is blocked. Start, whiteFadeInOut and the ending coroutines turn it on;
	/// touchAvailable, startGame, the goto methods, scWhiteFadeInOut and setStgSelect turn it off.
	/// </summary>
	[SerializeField]
	private GameObject	goAllNonActive;			///< タッチに反応しないゲームオブジェクト
	/// <summary>
	/// Overlay shared by the menu popup, kakinCM and the kakin menu. setMenuPopUp sets its depth to
	/// 48 and closePopUp sets it back to 98.
	/// </summary>
	[SerializeField]
	private GameObject	goOverlay;				///< オーバーレイオブジェクト
	/// UI
	private UISprite	uisOverlay;				///< オーバーレイオブジェクト
	/// TweenAlpha
	[SerializeField]
	private GameObject goWhiteFadeInOut;		///< 白フェードインアウトオブジェクト
	/// <summary>
	/// Activated by scFadeIn and the ending coroutines just before their 2 to 2.5 s wait and scene
	/// change.
	/// </summary>
	[SerializeField]
	private GameObject goFadeIn;				///< フェードインオブジェクト
	/// すごろくボタンの挙動
	public BtnMng bNextBtnBtm;					///< 始める・遊ぶボタンの挙動用
	/// <summary>
	/// Set by startGame, gotoClothChange and gotoCompConfirm once a transition starts. All three
	/// return at once while it is true, so repeated taps start no second fade. Nothing in this
	/// class sets it back to false.
	/// </summary>
	public bool	bNextBtnUsed = false;			///< 始める・遊ぶボタンが使われたか否かのフラグ
	/// ボタン
	[SerializeField]
	private GameObject goMenuPopUp;				///< メニューポップアップオブジェクト
	[SerializeField]
	private GameObject goStgSelectPopUp;		///< ステージセレクトポップアップオブジェクト
	[SerializeField]
	private GameObject goBtn;					///< ボタンオブジェクト
	[SerializeField]
	private GameObject goScreenFlame;			///< ColorbookのTransition1オブジェクト
	/// <summary>
	/// Gate for the unlock pass in setStgSelect. A pass clears it, and btnActOn sets it again after
	/// fBtnWait.
	/// </summary>
	private bool	bBtnActFlg = false;			///< ボタンを検知するか否かのフラグ
	/// <summary>
	/// Delay in seconds that btnActOn waits before re-arming bBtnActFlg, so a second setStgSelect
	/// within 0.21 s skips the unlock pass.
	/// </summary>
	private float	fBtnWait = 0.21f;			///< ボタンを実際に動作させるまでのウェイト
	/// ヘルプ
	private GameObject goHelp;					///< ヘルプオブジェクト

	/// 課金メニュー
	private GameObject goKakinMenu;				///< 課金メニューオブジェクト
	/// <summary>
	/// Holds the Common/kakinCM instance from scRandumKakinCM so that closeKakinCM or showKakinMenu
	/// can destroy it.
	/// </summary>
	private GameObject goKakinCM;				///< 課金メニューオブジェクト

	//---------------------------------------------------------------------
	//! @brief  Awake
	//---------------------------------------------------------------------
	private void Awake() {
	}
	//---------------------------------------------------------------------
	//! @brief  Start
	//---------------------------------------------------------------------
	private void Start () {

		// Clearing comes before registration. Every clip name later passed to _Play or _Stop in
		// this class (bgm2, stagebgm, button, start, cancel) is registered in the lines below.
		AudioManager.instance._Destroy(enumSoundType.BGM, true);
		AudioManager.instance._Destroy(enumSoundType.SE, true);
		AudioManager.instance._SetData("bgm2",enumSoundType.BGM,false, 0.7f,true);
		AudioManager.instance._SetData("stagebgm",enumSoundType.BGM,false, 0.7f,true);
		AudioManager.instance._SetData("button",enumSoundType.SE,false, 0.5f,false);
		AudioManager.instance._SetData("start",enumSoundType.SE,false, 0.5f,false);
		AudioManager.instance._SetData("cancel",enumSoundType.SE,false, 0.5f,false);
		AudioManager.instance._Play("bgm2");
		// Cached only here, so setMenuPopUp and closePopUp rely on Start having run.
		uisOverlay = goOverlay.GetComponent<UISprite>();

		//	課金検査
		if (PPManager.instance.getPPPurchase("allactive") == "1") {
			AppManager.instance.bkakinNoAd = true;
			AppManager.instance.bkakinSkipBtn = true;
		}
		if (PPManager.instance.getPPPurchase("skipactive") == "1") {
			AppManager.instance.bkakinSkipBtn = true;
		}
		if (PPManager.instance.getPPPurchase("noadactive") == "1") {
			AppManager.instance.bkakinNoAd = true;
		}

		// 広告管理
		if (!AppManager.instance.bkakinNoAd) {
			AdsManager.instance.ctrlShowBanner (2, false);
			AdsManager.instance.ctrlShowBanner (1, true);
			AdsManager.instance.NendAdNative_View (false);
		} else {
			AdsManager.instance.NendAdNative_View (false);
		}
		AdsManager.instance.Get_AdsView ();


		// Touch stays blocked from here until touchAvailable or a stage-select or start call turns
		// this off.
		goAllNonActive.SetActive (true);


		// 課金ランダムで誘導メッセージ
		StartCoroutine("scRandumKakinCM");

		// 無限遷移バグ取り
		PPManager.instance.setComp3();

	}
	//---------------------------------------------------------------------
	//! @brief  課金ランダムで誘導メッセージ
	//---------------------------------------------------------------------
	private IEnumerator scRandumKakinCM() {

		yield return new WaitForSeconds(1.0f);

		// The lottery runs first: setLotteryGimmik(11) draws 0 to 10 and wins only on 1, so about
		// 1 in 11 title visits get the prompt, and none do once bkakinNoAd is set. The overlay is
		// raised with it at its current depth.
		if (setLotteryGimmik(11) && !AppManager.instance.bkakinNoAd ) {
			setBottomObj("Common/kakinCM", ref goKakinCM);
			goOverlay.SetActive(true);
		}
	}
	//---------------------------------------------------------------------
	//! @brief  Quiz全クリア画面表示
	//---------------------------------------------------------------------
	private void screenQuizCompMessage() {
		// QuizCompView latches which step was already shown. At step 1, GalleryOpen shows once
		// while the key is 0 or missing and the key becomes 1. At step 2 it shows only when the
		// key is exactly 1; the key becomes 2 and AllCompleted is queued. If the key is missing
		// and iQuizComp is already 2, nothing is shown.
		if (PPManager.instance.iQuizComp == 1) {
			if ( PlayerPrefs.GetInt("QuizCompView") == 0 || !(PlayerPrefs.HasKey("QuizCompView")) ){
				PlayerPrefs.SetInt("QuizCompView", 1);
				setMiddleObj ("Common/GalleryOpen");
			}
		} else if (PPManager.instance.iQuizComp == 2) {
			if (PlayerPrefs.GetInt("QuizCompView") == 1) {
				PlayerPrefs.SetInt("QuizCompView", 2);
				setMiddleObj ("Common/GalleryOpen");
				StartCoroutine("sc_fullCompMessage");
			}
		}
	}
	//---------------------------------------------------------------------
	//! @brief  全クリア画面表示
	//---------------------------------------------------------------------
	private void screenEndCompMessage() {
		// Same two-step latch using EndCompView. At step 2, AllCompleted is queued only if
		// getPPAllCompCheck also returns true.
		if (PPManager.instance.iEndComp == 1) {
			if ( PlayerPrefs.GetInt("EndCompView") == 0 || !(PlayerPrefs.HasKey("EndCompView")) ){
				PlayerPrefs.SetInt("EndCompView", 1);
				setMiddleObj ("Common/GalleryOpen");
			}
		} else if (PPManager.instance.iEndComp == 2) {
			if (PlayerPrefs.GetInt("EndCompView") == 1) {
				PlayerPrefs.SetInt("EndCompView", 2);
				setMiddleObj ("Common/GalleryOpen");
				if (PPManager.instance.getPPAllCompCheck ()) {
					StartCoroutine("sc_fullCompMessage");
				}
			}
		}
	}
	//---------------------------------------------------------------------
	//! @brief  全クリア画面表示
	//---------------------------------------------------------------------
	private IEnumerator	sc_fullCompMessage() {
		// The 2.3 s wait makes AllCompleted appear after the GalleryOpen instance created just
		// before this coroutine started; both become children of goMiddleObj.
		yield return new WaitForSeconds (2.3f);
		setMiddleObj ("Common/AllCompleted");
	}


	//---------------------------------------------------------------------
	//! @brief  全クリア画面表示
	//---------------------------------------------------------------------
	public void allCompScreen () {
		// Shows AllCompleted at once whenever getPPAllCompCheck is true, with no PlayerPrefs
		// latch, so repeated calls create repeated instances.
		if (PPManager.instance.getPPAllCompCheck ()) {
			setMiddleObj ("Common/AllCompleted");
		}
	}
	//---------------------------------------------------------------------
	//! @brief	抽選システム
	//! @arg iLotteryNum（券の数：ハズレも含む）
	//! @retrun 当たり:true　外れ:false
	//---------------------------------------------------------------------
	protected bool setLotteryGimmik(int iLotteryNum) {
		int iLotteryNumTmp;

		// Integer Random.Range excludes its maximum, giving 0 to iLotteryNum-1. Only 1 wins, so
		// the odds are 1/iLotteryNum for values of 2 or more, and it never wins for 1 or less.
		iLotteryNumTmp = Random.Range(0, iLotteryNum);
		if (iLotteryNumTmp == 1) {
			return true;
		} else {
			return false;
		}
	}
	//---------------------------------------------------------------------
	//! @brief  課金メニュー削除
	//---------------------------------------------------------------------
	public void closeKakinCM() {
		// Also hides the overlay that scRandumKakinCM raised together with the prompt.
		Destroy( goKakinCM );
		goKakinCM	= null;
		goOverlay.SetActive(false);
	}


	/// <summary>
	/// タッチ可能にする
	/// </summary>
	//---------------------------------------------------------------------
	//! @brief  タッチ可能にする
	//---------------------------------------------------------------------
	public void touchAvailable() {
		// The completion checks below run only from here, so the GalleryOpen and AllCompleted
		// screens appear only after touch is enabled.
		goAllNonActive.SetActive(false);
		// Quiz全クリア画面表示
		screenQuizCompMessage();
		//全クリア画面表示
		screenEndCompMessage();
	}
	//---------------------------------------------------------------------
	//! @brief  ゲームスタート
	//---------------------------------------------------------------------
	public void startGame(string[] strArry) {
		// The first accepted call wins; later calls do nothing because the flag is set at the end
		// of this method.
		if (bNextBtnUsed){
			return;
		}
		goAllNonActive.SetActive(false);
		AudioManager.instance._Play ("start");
		// Challenges the stage after the last cleared one; for example, iClearStgNum 3 gives stage
		// 4. strArry[0] is the scene that scFadeIn loads.
		AppManager.instance.iChallengeStgNum = PPManager.instance.iClearStgNum + 1;
		StartCoroutine ("scFadeIn", strArry [0]);
		bNextBtnUsed = true;
	}
	//---------------------------------------------------------------------
	//! @brief  着こなしスタート
	//---------------------------------------------------------------------
	private void gotoClothChange() {
		// Same guarded transition as startGame, but it targets ChangeClothes and leaves
		// iChallengeStgNum unchanged.
		if (bNextBtnUsed){
			return;
		}
		goAllNonActive.SetActive(false);
		AudioManager.instance._Play ("start");
		StartCoroutine ("scFadeIn", "ChangeClothes");
		bNextBtnUsed = true;
	}
	//---------------------------------------------------------------------
	//! @brief  羽スタート
	//---------------------------------------------------------------------
	private void gotoCompConfirm() {
		// Same guarded pattern, targeting CompButterfly.
		if (bNextBtnUsed){
			return;
		}
		goAllNonActive.SetActive(false);
		AudioManager.instance._Play ("start");
		StartCoroutine ("scFadeIn", "CompButterfly");
		bNextBtnUsed = true;
	}
	//---------------------------------------------------------------------
	//! @brief  WhiteFadeInOut
	//---------------------------------------------------------------------
	private void whiteFadeInOut() {
		// The tween is reset before it is enabled so each call replays it from its starting value.
		// Touch stays blocked until scWhiteFadeInOut clears it 1.5 s later.
		goAllNonActive.SetActive(true);
		goWhiteFadeInOut.GetComponent<TweenAlpha> ().ResetToBeginning ();
		goWhiteFadeInOut.GetComponent<TweenAlpha> ().enabled = true;
		StartCoroutine ("scWhiteFadeInOut");
	}
	//---------------------------------------------------------------------
	//! @brief  WhiteFadeInOut
	//---------------------------------------------------------------------
	private IEnumerator scWhiteFadeInOut() {
		// The object is activated here, after whiteFadeInOut has already reset and enabled its
		// tween.
		goWhiteFadeInOut.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		goAllNonActive.SetActive(false);
	}
	//---------------------------------------------------------------------
	//! @brief  フェードイン
	//---------------------------------------------------------------------
	private IEnumerator scFadeIn(string nextSceneName) {
		goFadeIn.SetActive(true);
		// 2秒待つ（動かす分）
		yield return new WaitForSeconds(2.0f);
		// The target name is stored before setMoveScene opens Load. Each scene change in this
		// class goes through Load this way.
		AppManager.instance.strLoadScene = nextSceneName;
		AppManager.instance.setMoveScene("Load");
	}
	//---------------------------------------------------------------------
	//! @brief  ポップアップを閉じる
	//---------------------------------------------------------------------
	public void closePopUp() {
		AudioManager.instance._Play ("cancel");
		goMenuPopUp.SetActive(false);
		goOverlay.SetActive(false);
		// Restores the depth that setMenuPopUp lowered to 48. Later kakinCM prompts reuse the
		// overlay at whatever depth was set last.
		uisOverlay.depth = 98;
	}
	//---------------------------------------------------------------------
	//! @brief  メニューポップアップ
	//---------------------------------------------------------------------
	public void setMenuPopUp() {
		AudioManager.instance._Play ("button");
		goMenuPopUp.SetActive(true);
		uisOverlay.depth = 48;
		goOverlay.SetActive(true);
	}
	//---------------------------------------------------------------------
	//! @brief  ステージセレクトポップアップ
	//---------------------------------------------------------------------
	public void setStgSelectPopUp() {
		// Swaps the title BGM for stagebgm; closeStgSelectPopUp swaps them back. Forcing
		// bBtnActFlg to true makes the setStgSelect call below always run its unlock pass, even
		// within the 0.21 s window.
		AudioManager.instance._Stop ("bgm2"); 
		AudioManager.instance._Play ("stagebgm");
		AudioManager.instance._Play ("button");
		bBtnActFlg = true;
		goStgSelectPopUp.SetActive(true);
		goScreenFlame.SetActive(true);
		setStgSelect();
	}
	//---------------------------------------------------------------------
	//! @brief  ステージセレクトポップアップを閉じる
	//---------------------------------------------------------------------
	public void closeStgSelectPopUp() {
		// Undoes setStgSelectPopUp's music swap. The popup objects are hidden, but the lock
		// sprites already disabled stay disabled.
		AudioManager.instance._Stop ("stagebgm"); 
		AudioManager.instance._Play ("cancel"); 
		AudioManager.instance._Play ("bgm2");
		goStgSelectPopUp.SetActive(false);
		goScreenFlame.SetActive(false);
	}
	//---------------------------------------------------------------------
	//! @brief  ボタンアクション
	//---------------------------------------------------------------------
	private IEnumerator btnActOn() {
		// Re-arms setStgSelect's unlock pass once the wait has passed.
		yield return new WaitForSeconds(fBtnWait);
		bBtnActFlg = true;
	}
	//---------------------------------------------------------------------
	//! @brief  ゲームスタート
	//---------------------------------------------------------------------
	public void startStg(string[] strArry) {
		// Takes the stage number from strArry[0]; for example, "5" sets iChallengeStgNum to 5
		// before fading to Game. int.Parse throws on non-numeric text before the fade starts.
		// There is no bNextBtnUsed check here.
		AudioManager.instance._Play ("start");
		AppManager.instance.iChallengeStgNum = int.Parse(strArry[0]);
		StartCoroutine ("scFadeIn", "Game");
	}
    /*==================================
     *  Debug用
     * ===============================*/
    //---------------------------------------------------------------------
    //! @brief  各エンディング表示
    //! @param  1:ノーマルエンディング1 2:ノーマルエンディング2 3:バットエンディング 4:トゥルーエンディング
    //---------------------------------------------------------------------
    public void debugNormalEnd(string[] strArrArgs) {
		// "1", "2" and "3" store EndingNum 1, 2 or 3 and start the matching ending coroutine. "4"
		// stores 1 and follows the same NormalEnd1 path as "1". Any other value does nothing.
		switch (strArrArgs [0].ToString ()) {
		case "1":
			PlayerPrefs.SetString ("EndingNum", "1");
			StartCoroutine ("scDebugNormalEnd");
			break;
		case "2":
			PlayerPrefs.SetString ("EndingNum", "2");
			StartCoroutine ("scDebugNormalEnd2");
			break;
		case "3":
			PlayerPrefs.SetString ("EndingNum", "3");
			StartCoroutine ("scDebugBadEnd");
			break;
		case "4":
			PlayerPrefs.SetString ("EndingNum", "1");
			StartCoroutine ("scDebugNormalEnd");
			break;
		default:
			break;
		}
    }
    //---------------------------------------------------------------------
    //! @brief  全開放
    //---------------------------------------------------------------------
    public void debugResetAll() {
        AudioManager.instance._Play("button");
		// GameObject.Find returns only active objects, so this needs an active object named
		// resetAll in the scene.
		GameObject go = GameObject.Find ("resetAll");
		go.GetComponent<TweenAlpha> ().enabled = true;
		PlayerPrefs.DeleteKey("skipactive"); 
		PlayerPrefs.DeleteKey("noadactive");
		PlayerPrefs.DeleteKey("allactive");
		PlayerPrefs.DeleteKey("ProfileKaihou");
		PlayerPrefs.DeleteKey("EndingNum");
		PlayerPrefs.DeleteKey("ClearTrueEnd");
		PlayerPrefs.DeleteKey("ClearNormalEnd");
		PlayerPrefs.DeleteKey("ClearStgNum");
		//さしかえたとき用Review下げ
		PlayerPrefs.DeleteKey("iReviewFlg");
		// Clears both in-memory stage counters along with the keys above, so a following startGame
		// challenges stage 1 (0 + 1).
		PPManager.instance.iClearStgNum = 0;
		AppManager.instance.iChallengeStgNum = 0;
    }
    //---------------------------------------------------------------------
    //! @brief  全エンディング解放
    //---------------------------------------------------------------------
    public void debugSetComp() {
        AudioManager.instance._Play("button");
		// Like debugResetAll, this needs an active object named setComp for its TweenAlpha.
		GameObject go = GameObject.Find ("setComp");
		go.GetComponent<TweenAlpha> ().enabled = true;
		PlayerPrefs.SetString("ProfileKaihou", "111111");
		PlayerPrefs.SetString("EndingNum", "1");
		PPManager.instance.setPP("ClearTrueEnd", 1);
        PPManager.instance.setPP("ClearNormalEnd", 1);
        PPManager.instance.setPP("ClearStgNum", 7);
		// The purchase keys are written as the string "1", the value that Start and showKakinMenu
		// compare against.
		PlayerPrefs.SetString("skipactive", "1"); 
		PlayerPrefs.SetString("noadactive", "1");
		PlayerPrefs.SetString("allactive", "1");
    }
	//---------------------------------------------------------------------
	//! @brief  全エンディング解放
	//---------------------------------------------------------------------
	public void debugSetNormalEndClear() {

		// Sets only the clear count and the normal-end flag through setPP; the purchase and ending
		// keys are left as they are.
		PPManager.instance.setPP("ClearStgNum", 7);
		PPManager.instance.setPP("ClearNormalEnd", 1);
	}
    //---------------------------------------------------------------------
    //! @brief  エンディングシーン
    //---------------------------------------------------------------------
    protected IEnumerator scDebugNormalEnd(){
		// Each ending coroutine blocks touch, shows goFadeIn, waits 2.5 s (0.5 s longer than
		// scFadeIn) and then opens its ending through Load.
		goAllNonActive.SetActive (true);
		goFadeIn.SetActive(true);
		yield return new WaitForSeconds(2.5f);
		AppManager.instance.strLoadScene = "NormalEnd1";
		AppManager.instance.setMoveScene("Load");
    }
    //---------------------------------------------------------------------
    //! @brief  エンディングシーン
    //---------------------------------------------------------------------
    protected IEnumerator scDebugNormalEnd2(){
		goAllNonActive.SetActive (true);
		goFadeIn.SetActive(true);
		yield return new WaitForSeconds(2.5f);
		AppManager.instance.strLoadScene = "NormalEnd2";
		AppManager.instance.setMoveScene("Load");
	}
    //---------------------------------------------------------------------
    //! @brief  エンディングシーン
    //---------------------------------------------------------------------
	protected IEnumerator scDebugBadEnd(){
		goAllNonActive.SetActive (true);
		goFadeIn.SetActive(true);
		yield return new WaitForSeconds(2.5f);
		AppManager.instance.strLoadScene = "BadEnd";
		AppManager.instance.setMoveScene("Load");
    }
	//---------------------------------------------------------------------
	//! @brief  ヘルプ表示
	//---------------------------------------------------------------------
	private void showHelp() {
		AudioManager.instance._Play ("button");
		// The ref overload keeps the instance in goHelp so that closeHelp can destroy it.
		setMiddleObj("Common/Help", ref goHelp);
	}
	//---------------------------------------------------------------------
	//! @brief  ヘルプを削除
	//---------------------------------------------------------------------
	private void closeHelp() {
		AudioManager.instance._Play ("cancel");
		// Clearing the field after Destroy lets later code test goHelp for null.
		Destroy( goHelp );
		goHelp	= null;
	}
	//---------------------------------------------------------------------
	//! @brief  下にオブジェクトを生成する
	//! @param  args[0]：オブジェクトへのパス
	//! @param  args[1]：オブジェクトの位置名
	//! @param  args[2]：オブジェクトの形状
	//! @param  args[n]：args[2]に対して必要な情報
	//---------------------------------------------------------------------
	protected void setBottomObj(string strPrefabPath) {
		// Instantiates the prefab at the path, parents it under goBottomObj and then drops goTmp,
		// so the caller keeps no handle. Use the ref overload when the object must be destroyed
		// later.
		goTmp	= MyLib.MyMethod.setInstantiate( strPrefabPath );	// オブジェクト生成
		MyLib.MyMethod.setParrent( ref goTmp, ref goBottomObj );		// 親子構造セット
		tmpNull();
	}
	//---------------------------------------------------------------------
	//! @brief  下にオブジェクトを生成する（上はこっから流用）
	//! @param  args[0]：オブジェクトへのパス
	//! @param  args[1]：オブジェクトの位置名
	//! @param  args[2]：オブジェクトの形状
	//! @param  args[n]：args[2]に対して必要な情報
	//---------------------------------------------------------------------
	protected GameObject setBottomObj(string strPrefabPath, ref GameObject goObj) {
		// Writes the new instance into the caller's field as well as returning it; goKakinCM and
		// goKakinMenu are tracked this way.
		goObj	= MyLib.MyMethod.setInstantiate( strPrefabPath );	// オブジェクト生成
		MyLib.MyMethod.setParrent( ref goObj, ref goBottomObj );		// 親子構造セット
		return	goObj;
	}
	//---------------------------------------------------------------------
	//! @brief  ステージセレクトボタン生成、解放
	//---------------------------------------------------------------------
	public void setStgSelect () {
		// The unlock pass hides Lock sprites from stage 1 up to iClearStgNum + 1. For example, 2
		// cleared stages select case 3 and hide Lock1 to Lock3. A sum outside 1 to 8 hides
		// nothing, and nothing here shows a lock again.
		goAllNonActive.SetActive (false);

		// Within 0.21 s of the previous pass, the call only unblocks touch.
		if (bBtnActFlg) {
			bBtnActFlg = false;
			StartCoroutine ("btnActOn");
			switch (PPManager.instance.iClearStgNum + 1) {
			case 1:
				// Transform.FindChild searches direct children only, so each LockN must sit
				// immediately under its button.
				goStg1Btn.transform.FindChild("Lock1").gameObject.GetComponent<UISprite>().enabled = false;
				break;
			case 2:
				goStg1Btn.transform.FindChild("Lock1").gameObject.GetComponent<UISprite>().enabled = false;
				goStg2Btn.transform.FindChild("Lock2").gameObject.GetComponent<UISprite>().enabled = false;
				break;
			case 3:
				goStg1Btn.transform.FindChild("Lock1").gameObject.GetComponent<UISprite>().enabled = false;
				goStg2Btn.transform.FindChild("Lock2").gameObject.GetComponent<UISprite>().enabled = false;
				goStg3Btn.transform.FindChild("Lock3").gameObject.GetComponent<UISprite>().enabled = false;
				break;
			case 4:
				goStg1Btn.transform.FindChild("Lock1").gameObject.GetComponent<UISprite>().enabled = false;
				goStg2Btn.transform.FindChild("Lock2").gameObject.GetComponent<UISprite>().enabled = false;
				goStg3Btn.transform.FindChild("Lock3").gameObject.GetComponent<UISprite>().enabled = false;
				goStg4Btn.transform.FindChild("Lock4").gameObject.GetComponent<UISprite>().enabled = false;
				break;
			case 5:
				goStg1Btn.transform.FindChild("Lock1").gameObject.GetComponent<UISprite>().enabled = false;
				goStg2Btn.transform.FindChild("Lock2").gameObject.GetComponent<UISprite>().enabled = false;
				goStg3Btn.transform.FindChild("Lock3").gameObject.GetComponent<UISprite>().enabled = false;
				goStg4Btn.transform.FindChild("Lock4").gameObject.GetComponent<UISprite>().enabled = false;
				goStg5Btn.transform.FindChild("Lock5").gameObject.GetComponent<UISprite>().enabled = false;
				break;
			case 6:
				goStg1Btn.transform.FindChild("Lock1").gameObject.GetComponent<UISprite>().enabled = false;
				goStg2Btn.transform.FindChild("Lock2").gameObject.GetComponent<UISprite>().enabled = false;
				goStg3Btn.transform.FindChild("Lock3").gameObject.GetComponent<UISprite>().enabled = false;
				goStg4Btn.transform.FindChild("Lock4").gameObject.GetComponent<UISprite>().enabled = false;
				goStg5Btn.transform.FindChild("Lock5").gameObject.GetComponent<UISprite>().enabled = false;
				goStg6Btn.transform.FindChild("Lock6").gameObject.GetComponent<UISprite>().enabled = false;
				break;
			case 7:
				goStg1Btn.transform.FindChild("Lock1").gameObject.GetComponent<UISprite>().enabled = false;
				goStg2Btn.transform.FindChild("Lock2").gameObject.GetComponent<UISprite>().enabled = false;
				goStg3Btn.transform.FindChild("Lock3").gameObject.GetComponent<UISprite>().enabled = false;
				goStg4Btn.transform.FindChild("Lock4").gameObject.GetComponent<UISprite>().enabled = false;
				goStg5Btn.transform.FindChild("Lock5").gameObject.GetComponent<UISprite>().enabled = false;
				goStg6Btn.transform.FindChild("Lock6").gameObject.GetComponent<UISprite>().enabled = false;
				goStg7Btn.transform.FindChild("Lock7").gameObject.GetComponent<UISprite>().enabled = false;
				break;
			case 8:
				goStg1Btn.transform.FindChild("Lock1").gameObject.GetComponent<UISprite>().enabled = false;
				goStg2Btn.transform.FindChild("Lock2").gameObject.GetComponent<UISprite>().enabled = false;
				goStg3Btn.transform.FindChild("Lock3").gameObject.GetComponent<UISprite>().enabled = false;
				goStg4Btn.transform.FindChild("Lock4").gameObject.GetComponent<UISprite>().enabled = false;
				goStg5Btn.transform.FindChild("Lock5").gameObject.GetComponent<UISprite>().enabled = false;
				goStg6Btn.transform.FindChild("Lock6").gameObject.GetComponent<UISprite>().enabled = false;
				goStg7Btn.transform.FindChild("Lock7").gameObject.GetComponent<UISprite>().enabled = false;
				goStg8Btn.transform.FindChild("Lock8").gameObject.GetComponent<UISprite>().enabled = false;
				break;
			default:
				break;
			}
		}
	}
	//---------------------------------------------------------------------
	//! @brief  ゲームオブジェクト入れ物Null
	//---------------------------------------------------------------------
	protected void tmpNull() {
		goTmp = null;
	}
	//---------------------------------------------------------------------
	//! @brief  中央にオブジェクトを生成する
	//! @param  args[0]：オブジェクトへのパス
	//! @param  args[1]：オブジェクトの位置名
	//! @param  args[2]：オブジェクトの形状
	//! @param  args[n]：args[2]に対して必要な情報
	//---------------------------------------------------------------------
	protected void setMiddleObj(string strPrefabPath) {
		// Same as setBottomObj but parented under goMiddleObj. GalleryOpen, AllCompleted and
		// PowerRecovery are created through this form, which keeps no handle.
		goTmp	= MyLib.MyMethod.setInstantiate( strPrefabPath );	// オブジェクト生成
		MyLib.MyMethod.setParrent( ref goTmp, ref goMiddleObj );		// 親子構造セット
		tmpNull();
	}
	//---------------------------------------------------------------------
	//! @brief  中央にオブジェクトを生成する（上はそっから流用）
	//! @param  args[0]：オブジェクトへのパス
	//! @param  args[1]：オブジェクトの位置名
	//! @param  args[2]：オブジェクトの形状
	//! @param  args[n]：args[2]に対して必要な情報
	//---------------------------------------------------------------------
	protected GameObject setMiddleObj(string strPrefabPath, ref GameObject goObj) {
		// Ref form used by showHelp, so the instance can later be destroyed through the field it
		// was written to.
		goObj	= MyLib.MyMethod.setInstantiate( strPrefabPath );	// オブジェクト生成
		MyLib.MyMethod.setParrent( ref goObj, ref goMiddleObj );		// 親子構造セット
		return	goObj;
	}
	//---------------------------------------------------------------------
	//! @brief  課金メニュー表示
	//---------------------------------------------------------------------
	private void showKakinMenu() {

		// 課金メニューゲット
		if (goKakinCM != null) {
			// An open kakinCM prompt is destroyed without hiding goOverlay, so the overlay stays
			// up behind the menu until closeKakinMenu hides it.
			Destroy (goKakinCM);
			goKakinCM = null;
		}
		AudioManager.instance._Play ("button");
		setBottomObj("Common/kakinMenu", ref goKakinMenu);
		// setItemPricePanel searches goKakinMenu, so it has to run after the ref call above has
		// filled that field.
		setItemPricePanel ("kakinbutton1", AppManager.instance.strItem1Price);
		setItemPricePanel ("kakinbutton2", AppManager.instance.strItem2Price);
		setItemPricePanel ("kakinbutton3", AppManager.instance.strItem3Price);
		// 課金メニューは全部購入の場合はそれ以外を非表示する
		// 全部購入していた場合の処理
		if (
			(PPManager.instance.getPPPurchase ("allactive") == "1" ) ||
			(PPManager.instance.getPPPurchase ("skipactive") == "1" && PPManager.instance.getPPPurchase ("noadactive") == "1") ) {
			// allactive, or both skipactive and noadactive, activates all three kabuse children.
			// Either key alone activates only its own: kabuse2 for skipactive, kabuse3 for
			// noadactive. So kabuse1 appears only in the first case.
			goKakinMenu.transform.FindChild("kakinbuttonkabuse1").gameObject.SetActive(true);
			goKakinMenu.transform.FindChild("kakinbuttonkabuse2").gameObject.SetActive(true);
			goKakinMenu.transform.FindChild("kakinbuttonkabuse3").gameObject.SetActive(true);
		}
		// Skip購入していた場合の処理
		if (PPManager.instance.getPPPurchase ("skipactive") == "1" ) {
			goKakinMenu.transform.FindChild("kakinbuttonkabuse2").gameObject.SetActive(true);
		}
		// NO_ADを購入していた場合の処理
		if (PPManager.instance.getPPPurchase ("noadactive") == "1" ) {
			goKakinMenu.transform.FindChild("kakinbuttonkabuse3").gameObject.SetActive(true);
		}
	}
	//---------------------------------------------------------------------
	//! @brief  アイテム名・アイテム価格の書き込み
	//---------------------------------------------------------------------
	private void setItemPricePanel(string strTarget, string strItemPrice) {
		// Path is kakinMenu, then strTarget, then price, then kakakuLabel. If a name is missing,
		// FindChild returns null and the .gameObject access throws.
		goTmp  = goKakinMenu.transform.FindChild(strTarget).gameObject;
		goTmp2 = goTmp.transform.FindChild("price").gameObject;
		goTmp2.transform.FindChild("kakakuLabel").gameObject.GetComponent<UILabel>().text = strItemPrice;

	}
	//---------------------------------------------------------------------
	//! @brief  課金メニュー削除
	//---------------------------------------------------------------------
	private void closeKakinMenu() {
		AudioManager.instance._Play ("cancel");
		// Also hides the overlay left on when showKakinMenu replaced the prompt.
		Destroy( goKakinMenu );
		goKakinMenu	= null;
		goOverlay.SetActive(false);
	}
	//---------------------------------------------------------------------
	//! @brief  課金設定データ削除
	//---------------------------------------------------------------------
	public void resetKakin() {
		// Deletes only the three purchase keys. AppManager flags that Start already raised stay
		// set until Start runs again.
		PlayerPrefs.DeleteKey("skipactive"); 
		PlayerPrefs.DeleteKey("noadactive");
		PlayerPrefs.DeleteKey("allactive");
	}
	//---------------------------------------------------------------------
	//! @brief  動画再生
	//---------------------------------------------------------------------
	public void viewMovieAd(){
		AdsManager.instance.ctrlShowVideo_OnReward ();
	}
	//---------------------------------------------------------------------
	//! @brief  動画再生終了後に呼ばれる
	//---------------------------------------------------------------------
	public void viewMovieAdDone() {
		// Adds PowerRecovery under goMiddleObj without storing a handle, so this class cannot
		// destroy it later.
		setMiddleObj("PowerRecovery");
	}
}
