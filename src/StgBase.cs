/*
 * Runs the shared logic for a stage scene. It covers moving between numbered backgrounds, playing
 * talk lines from CSV tables, choosing and zooming items, a power gauge that drains and refills, a
 * random quiz event, butterfly collection, ad buttons and scene changes. Awake takes the
 * GameManager and ItemManager from the same GameObject, and nearly every method works through
 * their shared UI objects and flags. Stage subclasses fill in the empty virtual hooks (AwakeStg,
 * StartStg, setObjOpteBgN, setEndTalkOption and others), and setCsvData has to run before the
 * first ctrlTalk. A talk advances through setNextTalk and closes in setEndTalk, which also moves
 * the quiz, butterfly and game-over flows on to their next step.
 */
using System;
using System.Collections;
using MyLib;
using UnityEngine;

/// <summary>
/// Base MonoBehaviour for every stage scene. It is meant to sit on the same GameObject as
/// GameManager and ItemManager, because Awake reads both with GetComponent and the methods below
/// use them without null checks.
/// </summary>
public class StgBase : MonoBehaviour
{
	// 汎用
	protected GameManager GC_GameManager;
	/// <summary>
	/// The ItemManager on the same GameObject. It owns item zoom state such as strBeforeChoiceItem
	/// and goZmItem, which ctrlItemChoice and ctrlTalk read.
	/// </summary>
	protected ItemManager GC_ItemManager;
	protected GameObject goItem;
	protected bool bNowEnding = false;
	/// <summary>
	/// Becomes true on the first End tap after the game-over talk. setEndTalk then plays the death
	/// effect once and sends the player to the GameOver scene on the next End. The recovery methods
	/// clear it.
	/// </summary>
	protected bool preGameOverEffect = false;
   //item
    protected bool bItem1Get = false, bItem2Get = false, bItem3Get = false,bItem4Get = false, bItem5Get = false, bItem6Get = false,
    bItem7Get = false, bItem8Get = false, bItem9Get = false, bItem10Get = false, bItem11Get = false, bItem12Get = false,
    bItem13Get = false, bItem14Get = false, bItem15Get = false, bItem16Get = false, bItem17Get = false, bItem18Get = false,
    bItem19Get = false, bItem20Get = false, bItem21Get = false, bItem22Get = false, bItem23Get = false, bItem24Get = false;
    protected bool bItem31Get = false, bItem32Get = false, bItem33Get = false, bItem34Get = false, bItem35Get = false, bItem36Get = false,
    bItem37Get = false;
    protected bool bItem41Get = false, bItem42Get = false, bItem43Get = false, bItem44Get = false, bItem45Get = false;
    protected bool bItem47Get = false;
    [HideInInspector]
    public bool bKakusiItemAllComp = false;
    private GameObject adUnityVideo;
    protected GameObject goStillEvent;
    protected bool bItemViewTalk = false;
	/// <summary>
	/// True from ctrlTalk until setEndTalk, resetAllTalk or destroyZmItem. scAdViewPanel reads it
	/// to decide whether the footer may come back.
	/// </summary>
	[HideInInspector]public bool bTalkingFlg = false;
	private GameObject goMenuPopUp;
	private GameObject goHelp;
    /// <summary>
    /// The background number now shown. setObjBg maps it to a prefab "Bg/N", and moveView uses it
    /// to decide fades and quiz chances. It starts at 1.
    /// </summary>
    public int iNowBg = 1;
    /// <summary>
    /// Skip argument taken from column 12 of the current talk row, kept so that ctrlSkip can pass
    /// it to setEndTalkOption and then clear it.
    /// </summary>
    protected string strSkipTalkArg = string.Empty;
	protected GameObject goStgTitle;
	protected GameObject goNormalBg;
	protected GameObject goZmBg;
	protected GameObject goZmBg2;
	protected GameObject goStill;
	/// <summary>
	/// Name of the still image now shown. setStill compares against it so that asking for the same
	/// still again does nothing.
	/// </summary>
	protected string strStillNameTmp = string.Empty;
	/// <summary>
	/// Name of the last background chosen through setBg. A different name makes setBg destroy goBg
	/// before building the new one.
	/// </summary>
	protected string strBgNameTmp = string.Empty;
	protected GameObject goSceneFadeOut;
	// quizevent
	protected GameObject goQuizEvent;
	protected UILabel uilQuizBtnLabel1;
	protected UILabel uilQuizBtnLabel2;
	protected GameObject goShinpakuUp;
	protected GameObject goJyoroStand;
	protected GameObject goKilledBySpiderCommon;
	// StgBase tmp
	protected int iTmp;
	protected string sTmp;
	/// <summary>
	/// Scratch references shared by many helpers. tmpNull clears them after each use, so none of
	/// them stays valid across calls.
	/// </summary>
	protected GameObject goTmp;
	protected GameObject goTmp2;
	protected GameObject goTmp3;
	protected BoxCollider bcTmp;
	protected TweenPosition twpTmp;
	protected TweenScale twsTmp;
	/// <summary>
	/// Scratch tween. chkPower and sc_IncorrectEffect point it at the header heart's TweenScale to
	/// change the pulse speed.
	/// </summary>
	protected TweenAlpha twaTmp;
	protected TweenRotation twrTmp;
	protected UISprite uisTmp;
	/// <summary>
	/// The background instance now shown. setObjBg, setBg and resetBg all destroy and replace it.
	/// </summary>
	protected GameObject goBg;
	protected bool bStartCountDown = false;
	/// <summary>
	/// CSV assets loaded by setCsvData. Each is parsed into one of the *TmpLoadText tables below.
	/// </summary>
	public TextAsset taStgCsvFile,taCommonCsvFile,taQuizCsvFile,taGalleryCsvFile;
	/// <summary>
	/// Table that ctrlTalk reads from. It is pointed at one of the tmp tables on each call, so it
	/// changes whenever the talk source changes. Rows are talk numbers and columns are fields.
	/// </summary>
	public string[,] strSLoadText;
	public string[,] strStgLoadText;
	public string[,] strStgTmpLoadText;
	public string[,] strCommonLoadText;
	public string[,] strCommonTmpLoadText;
	public string[,] strQuizTmpLoadText;
	public string[,] strGalleryTmpLoadText;
	// 声
	public TypingText ttTypingText;
	//背景が出た場合に呼ばれる関数彼用のフラグ
    protected bool bFirstShowPlaceBg01, bFirstShowPlaceBg02, bFirstShowPlaceBg03, bFirstShowPlaceBg04, bFirstShowPlaceBg05, bFirstShowPlaceBg06,
    bFirstShowPlaceBg07, bFirstShowPlaceBg08, bFirstShowPlaceBg09, bFirstShowPlaceBg10, bFirstShowPlaceBg11, bFirstShowPlaceBg12,
    bFirstShowPlaceBg13, bFirstShowPlaceBg14, bFirstShowPlaceBg15, bFirstShowPlaceBg16;
	/// <summary>
	/// A step is counted as first shown only when setObjBg records it in one of the
	/// bFirstShowPlaceBg flags above, per background number 1–16.
	/// </summary>
	protected bool bFirstPlaceComp = false;

	protected bool bPinchFlg = false;
	/// <summary>
	/// bPinchFlg and bNonPinchFlg make sure chkPower switches the pinch effects only once per
	/// crossing of the 0.2 threshold. They are never both true.
	/// </summary>
	protected bool bNonPinchFlg = false;
	/// <summary>
	/// Set after the first automatic line has played the "TalkSet" tween. Later auto lines play
	/// that tween forward instead of starting it over.
	/// </summary>
	public bool bScNextTalk = false;
    private bool bKankakuFullBody = false, bKankakuFaceIcon = false;
    protected bool bCharaStandBg = false;
    protected bool bAnasakuTalk = false, bKirisimaTalk = false, bReikaTalk = false, bTorimakiTalk = false, bSyuugouTalk = false;
    /// <summary>
    /// Character number of the last stand or icon shown. A change triggers the entry tween, and
    /// InitFirstSeconFlg clears it at the end of each talk, so the first line of every talk
    /// animates.
    /// </summary>
    public string strBeforeCharaNum = null;
    public string strBeforeStandOrIconNum = null;
    protected bool bOpFlg = false;
    protected string strTmpKankakuName = string.Empty;
    protected GameObject goFadeInOut;	
    protected GameObject goObake;
    /// <summary>
    /// True while a quiz event is running. It forces ctrlTalk to use the quiz table, hides the
    /// header and blocks power recovery until setEndTalk handles the answer.
    /// </summary>
    public bool bQuizEvent = false;
    protected GameObject goSinpakuUp;
    protected bool bUnityVideo = false;
    protected GameObject goAdViewPanel;
    private string strCharaNumTmp;
    protected bool bKamadoumaTobi = false;
    protected int iDaiyaruCounterFour = 0, iDaiyaruCounterThree = 0, iDaiyaruCounterTwo = 0, iDaiyaruCounterOne = 0;
    protected bool bDaiyaruFour = false, bDaiyaruThree = false, bDaiyaruTwo = false, bDaiyaruOne = false, bDaiyaruLockOpen = false, bDaiyaruLockOpenTosyo = false;
    protected bool bGoToRoom = false;
	//Quiz
	private int iQuizNo = 0, iQuizCorrectBtnNo = 0,iQuizCorrectNo = 0, iQuizInCorrectNo = 0;
	/// <summary>
	/// False until setQuizState has written the button labels. setEndTalk uses it to tell the intro
	/// talk (labels not set yet) from the question talk (labels set, so the answer buttons are
	/// shown).
	/// </summary>
	private bool bSetQuizBtnLabel = false;
	/// <summary>
	/// 0 while no answer is chosen, 1 for right and 2 for wrong. It is set in sc_SelectAnswer and
	/// acted on by setEndTalk once the answer talk ends.
	/// </summary>
	private	int iQuizSelectAnswer = 0;
	protected GameObject goZmButterfly,goZmButterflyCancelBtm,goZmButterflyGet;
	//list
    public System.Collections.Generic.List<string> listItem = new System.Collections.Generic.List<string>();
    /// <summary>
    /// Chance, checked once per moveView, that a quiz event starts. At 0.014 that is about 1.4 %
    /// per move.
    /// </summary>
    public float fHappenQuizEvent = 0.014f;
   // 下降用パワー
	public float fMoveDownPower = 0.002f;
	// 不正解だった場合の回復パワーへのペナルティー
	public float fQuizInCorrectDownPower = 0.45f;
   // 回復パワー
	public float fRecoveryPower = 0.2f;
	/// <summary>
	/// Chance per moveView of showing the recovery ad button, for players with bkakinNoAd unset.
	/// The next field is the same chance for players with it set. Both checks are skipped while
	/// either ad button is already active.
	/// </summary>
	public float fScreenRecoverBtn = 0.01f;
	public float fScreenRecoverBtnForKakinUser = 0.03f;
    /// <summary>
    /// Gets the manager components first so that subclass AwakeStg code can use them.
    /// </summary>
    void Awake()
    {
        GC_GameManager = gameObject.GetComponent<GameManager>();
        GC_ItemManager = gameObject.GetComponent<ItemManager>();
        AwakeStg();
    }
	protected virtual void AwakeStg()
    {
       
    }
   
    /// <summary>
    /// Clears any BGM still loaded, registers every sound effect this base class plays with its
    /// volume, resets the game-over number, loads saved progress values and then calls StartStg.
    /// Only after that does it choose which of the two ad buttons is visible, so StartStg cannot
    /// rely on the ad button state.
    /// </summary>
    void Start()
    {
		AudioManager.instance._Destroy(enumSoundType.BGM, true);
		AudioManager.instance._SetData("button", enumSoundType.SE, false, 0.5f,false);
		AudioManager.instance._SetData("cancel", enumSoundType.SE, false, 0.3f,false);
		AudioManager.instance._SetData("kaifuku", enumSoundType.SE, false, 0.5f,false);
		AudioManager.instance._SetData("item", enumSoundType.SE, false, 0.8f,false);
		AudioManager.instance._SetData("akanai", enumSoundType.SE, false, 0.5f,false);
		AudioManager.instance._SetData("subtitle", enumSoundType.SE, false, 0.5f,false);
		AudioManager.instance._SetData("unlock", enumSoundType.SE, false, 0.8f,false);
		AudioManager.instance._SetData("itemselect", enumSoundType.SE, false, 0.5f,false);
		AudioManager.instance._SetData("heart", enumSoundType.SE, false, 0.7f,true);
		AudioManager.instance._SetData("open", enumSoundType.SE, false, 0.7f,false);
		AudioManager.instance._SetData("view", enumSoundType.SE, false, 0.5f,false);
		AudioManager.instance._SetData("ito", enumSoundType.SE, false, 0.5f,false);
		AudioManager.instance._SetData("ito2", enumSoundType.SE, false, 0.5f,false);
		AudioManager.instance._SetData("jyousyou", enumSoundType.SE, false, 0.5f,false);

		AudioManager.instance._SetData("shitumon_bgm", enumSoundType.BGM, false, 0.5f,true);
		AppManager.instance.iGameOverNo = 0;
		PPManager.instance.getEndStatus();
		PPManager.instance.getPPCharButterfry();
		PPManager.instance.getPPcountCompQuiz();
		StartStg();
   //広告ボタン再配置
            if (AppManager.instance.bkakinNoAd) 
            {
                GC_GameManager.goAdButton.SetActive(false);
                GC_GameManager.goAdButton2.SetActive(true);
            }
            else
            {
                GC_GameManager.goAdButton.SetActive(true);
                GC_GameManager.goAdButton2.SetActive(false);
            }
    }
	protected virtual void StartStg()
    {
	}

	// Common
    protected void tmpNull()
    {
        goTmp = null;
        goTmp2 = null;
        goTmp3 = null;
        twpTmp = null;
        twaTmp = null;
        twsTmp = null;
        uisTmp = null;
        bcTmp = null;
    }
	/// <summary>
	/// Starts the talk for a collected butterfly. strArry[0] is the butterfly number. For "3" the
	/// prefab is "ZmButterfly/ZmButterfly_3", character index 2 of the "Butterfry" pref string is
	/// set to '1', and talk row 67 (3 + 64) is played. Because bNowButterfly is set first, ctrlTalk
	/// reads that row from the gallery table.
	/// </summary>
	protected void ctrlGetButterfly(string[] strArry)
	{
		AudioManager.instance._Play("item");

		// Raises the tap sprite above the mask, whose depth is set to 96 two lines below, so the
		// talk can still be tapped.
		GC_GameManager.goTap.GetComponent<UISprite> ().depth = 110;
		GC_GameManager.bNowButterfly = true;
		GC_GameManager.bZmItem = true;
		string sCgname = "ZmButterfly_" + strArry [0];
		setMiddleObj("ZmButterfly/" + sCgname, ref goZmButterfly);
		GC_GameManager.goMask.SetActive (true);
		GC_GameManager.uisMask.depth = 96;
		iTmp = int.Parse(strArry[0]);
		upDateStringPrefs("Butterfry",iTmp -1,14);
		PPManager.instance.getPPCharButterfry ();
		ctrlTalk (iTmp + 64, false, false,false);
		setHeaderMaskActive (true);
	}
	/// <summary>
	/// Called from setEndTalk when the butterfly talk closes. It hides the object tagged
	/// "Butterfly", takes down the zoom and mask, and shows the "got" popup. The mask depth goes
	/// back to 5000 for later use.
	/// </summary>
	private void ZmButterflyCancel()
	{
		GC_GameManager.bNowButterfly = false;
        // butterflyends
        UnityEngine.GameObject.FindWithTag("Butterfly").SetActive(false);

		setHeaderMaskActive (false);
		GC_GameManager.bZmItem = false;
		GC_GameManager.goMask.SetActive (false);
		GC_GameManager.uisMask.depth = 5000;
		destroyObj (goZmButterfly);
		destroyObj (goZmButterflyCancelBtm);
		setMiddleObj ("ZmButterfly/ButterflyGet", ref goZmButterflyGet);
		StartCoroutine ("sc_screenButterfryCompMessage");

	}
	/// <summary>
	/// Waits 2.3 s so the ButterflyGet popup is seen first, then shows gallery messages in stages
	/// stored in "ButterfryCompView": 0 to 1 when iButterfryComp is 1, and 1 to 2 when it is 2.
	/// Each message shows once. The stage 2 message needs stage 1 to have been recorded, and on
	/// stage 2 the all-complete message follows if every collection is complete.
	/// </summary>
	private IEnumerator sc_screenButterfryCompMessage()
	{
		yield return new WaitForSeconds (2.3f);
		if (PPManager.instance.iButterfryComp == 1) 
		{
			if(PlayerPrefs.GetInt("ButterfryCompView")==0 || !PlayerPrefs.HasKey ("ButterfryCompView"))
			{
				PlayerPrefs.SetInt ("ButterfryCompView", 1);
				setMiddleObj ("Common/GalleryOpen");
				yield break;
			}
		}
		if (PPManager.instance.iButterfryComp == 2 && PlayerPrefs.GetInt("ButterfryCompView")==1)
		{
			PlayerPrefs.SetInt ("ButterfryCompView", 2);
			setMiddleObj ("Common/GalleryOpen");
			if (PPManager.instance.getPPAllCompCheck ()) 
			{
				StartCoroutine ("sc_fullCompMessage");
			}
		}
	}
	/// <summary>
	/// Rolls once per background move. A normal hit sets bQuizEvent at once, so a second roll in
	/// the same call (debug mode, 20 %) can no longer start a second event.
	/// </summary>
	private void happenQuizEvent()
	{
		if (UnityEngine.Random.value < fHappenQuizEvent && !bQuizEvent)
		{
			bQuizEvent = true;
			setHeaderMaskActive (true);
			StartCoroutine ("sc_HappenQuizEvent");
		}
		if (AppManager.instance.bDebugQuizMode) 
		{
			if (UnityEngine.Random.value < 0.2f && !bQuizEvent)
			{
				bQuizEvent = true;
				StartCoroutine ("sc_HappenQuizEvent");
			}
		}
	}
	/// <summary>
	/// Moves to the next quiz in turn, saved in "NowQuizNo" and wrapping after 19. A saved 19
	/// becomes 20 and wraps to 1, and then mark 0 of the 19-character "CompQuiz" string is set.
	/// </summary>
	private void setQuizState()
	{
		PPManager.instance.getPP ("NowQuizNo");
		iQuizNo = PPManager.instance.iNowQuizNo;
		iQuizNo ++;
		if (iQuizNo > 19) 
		{
			iQuizNo = 1;
		}
		PPManager.instance.setPP ("NowQuizNo", iQuizNo);
		upDateStringPrefs ("CompQuiz", iQuizNo - 1, 19);
		PPManager.instance.getPPcountCompQuiz ();

		// Each case gives the talk row that asks the question (iTmp), the button that is right,
		// and the talk rows of the right and wrong replies.
		switch(iQuizNo)
		{
		case 1:
			iTmp = 2;iQuizCorrectBtnNo = 1;iQuizCorrectNo = 5;iQuizInCorrectNo = 10;
			break;
		case 2:
			iTmp = 12;iQuizCorrectBtnNo = 1;iQuizCorrectNo = 15;iQuizInCorrectNo = 21;
			break;
		case 3:
			iTmp = 24;iQuizCorrectBtnNo = 2;iQuizCorrectNo = 33;iQuizInCorrectNo = 27;
			break;
		case 4:
			iTmp = 37;iQuizCorrectBtnNo = 1;iQuizCorrectNo = 40;iQuizInCorrectNo = 45;
			break;
		case 5:
			iTmp = 50;iQuizCorrectBtnNo = 1;iQuizCorrectNo = 53;iQuizInCorrectNo = 58;
			break;
		case 6:
			iTmp = 62;iQuizCorrectBtnNo = 2;iQuizCorrectNo = 71;iQuizInCorrectNo = 65;
			break;
		case 7:
			iTmp = 79;iQuizCorrectBtnNo = 2;iQuizCorrectNo = 90;iQuizInCorrectNo = 82;
			break;
		case 8:
			iTmp = 94;iQuizCorrectBtnNo = 1;iQuizCorrectNo = 97;iQuizInCorrectNo = 105;
			break;
		case 9:
			iTmp = 113;iQuizCorrectBtnNo = 2;iQuizCorrectNo = 122;iQuizInCorrectNo = 116;
			break;
		case 10:
			iTmp = 128;iQuizCorrectBtnNo = 2;iQuizCorrectNo = 137;iQuizInCorrectNo = 131;
			break;
		case 11:
			iTmp = 142;iQuizCorrectBtnNo = 2;iQuizCorrectNo = 151;iQuizInCorrectNo = 145;
			break;
		case 12:
			iTmp = 155;iQuizCorrectBtnNo = 1;iQuizCorrectNo = 158;iQuizInCorrectNo = 164;
			break;
		case 13:
			iTmp = 172;iQuizCorrectBtnNo = 1;iQuizCorrectNo = 175;iQuizInCorrectNo = 180;
			break;
		case 14:
			iTmp = 185;iQuizCorrectBtnNo = 2;iQuizCorrectNo = 193;iQuizInCorrectNo = 188;
			break;
		case 15:
			iTmp = 202;iQuizCorrectBtnNo = 2;iQuizCorrectNo = 210;iQuizInCorrectNo = 205;
			break;
		case 16:
			iTmp = 215;iQuizCorrectBtnNo = 2;iQuizCorrectNo = 223;iQuizInCorrectNo = 218;
			break;
		case 17:
			iTmp = 231;iQuizCorrectBtnNo = 2;iQuizCorrectNo = 243;iQuizInCorrectNo = 234;
			break;
		case 18:
			iTmp = 256;iQuizCorrectBtnNo = 1;iQuizCorrectNo = 259;iQuizInCorrectNo = 270;
			break;
		case 19:
			iTmp = 277;iQuizCorrectBtnNo = 1;iQuizCorrectNo = 280;iQuizInCorrectNo = 291;
			break;
		}
		// Each button shows the text of the row just before its reply row. For quiz 1 the right
		// reply is row 5, so button 1 shows row 4 and button 2 shows row 9. strStgLoadText is
		// still the quiz table here because ctrlTalk sets it while bQuizEvent is true.
		if (iQuizCorrectBtnNo == 1) 
		{
			uilQuizBtnLabel1.text = strStgLoadText [iQuizCorrectNo - 1, 0];
			uilQuizBtnLabel2.text = strStgLoadText [iQuizInCorrectNo - 1, 0];
		} else 
		{
			uilQuizBtnLabel1.text = strStgLoadText [iQuizInCorrectNo - 1, 0];
			uilQuizBtnLabel2.text = strStgLoadText [iQuizCorrectNo - 1, 0];
		}
		bSetQuizBtnLabel = true;
		// Plays the question from the quiz table. Its End line comes back to setEndTalk with
		// bSetQuizBtnLabel true, which brings up the answer buttons.
		ctrlTalk(iTmp, true, false,true);
	}

	/// <summary>
	/// Button handler for an answer. strAnswerNo[0] is "1" or "2", matching the button pressed, and
	/// the rest is done by the coroutine.
	/// </summary>
	protected void selectAnswer(string[] strAnswerNo)
	{
		AudioManager.instance._StopEffect ("shitumon_bgm", 1.0f);

		AudioManager.instance._Play ("button");
		goQuizEvent.transform.FindChild ("SecondScene").gameObject.SetActive (false);
		StartCoroutine("sc_SelectAnswer", strAnswerNo[0]);
	}
	/// <summary>
	/// Fades out the button not chosen, waits 1 s, fades out the chosen one and plays its reply
	/// talk. It then waits 0.5 s and destroys the quiz object. Any other value of sSelectNo still
	/// destroys the quiz without choosing an answer.
	/// </summary>
	private IEnumerator sc_SelectAnswer(string sSelectNo)
	{
		setAllNotActive (true, 7000);
		switch(sSelectNo)
		{
		case "1":
			goQuizEvent.transform.FindChild ("QuizSelectScene/2").gameObject.GetComponent<TweenAlpha> ().enabled = true;
			yield return new WaitForSeconds (1.00f);
			goQuizEvent.transform.FindChild ("QuizSelectScene/1").gameObject.GetComponent<TweenAlpha> ().enabled = true;

			if(iQuizCorrectBtnNo == 1)
			{
				iQuizSelectAnswer = 1;
				ctrlTalk(iQuizCorrectNo,true, false,true);
			}else
			{
				iQuizSelectAnswer = 2;
				ctrlTalk(iQuizInCorrectNo,true, false,true);
			}
			break;
		case "2":
			goQuizEvent.transform.FindChild ("QuizSelectScene/1").gameObject.GetComponent<TweenAlpha> ().enabled = true;
			yield return new WaitForSeconds (1.00f);
			goQuizEvent.transform.FindChild ("QuizSelectScene/2").gameObject.GetComponent<TweenAlpha> ().enabled = true;

			if(iQuizCorrectBtnNo == 2)
			{
				iQuizSelectAnswer = 1;
				ctrlTalk(iQuizCorrectNo,true, false,true);
			}else
			{
				iQuizSelectAnswer = 2;
				ctrlTalk(iQuizInCorrectNo,true, false,true);
			}
			break;

		}
		yield return new WaitForSeconds (0.5f);
		destroyObj (goQuizEvent);
		setAllNotActive (false);
	}
	/// <summary>
	/// Builds the quiz scene and finds both button labels, then plays a timed sound sequence: stop
	/// bgm1, "ito", "ito2", the question music and "heart", about 6.5 s in all. It finishes with
	/// quiz talk row 1. Input stays masked until just before that talk.
	/// </summary>
	private IEnumerator sc_HappenQuizEvent()
	{
		setAllNotActive (true, 7000);
		setFooterShowActive (false);
		setHeaderMaskActive (true);
		setBottomObj ("still/QuizEvent", ref goQuizEvent);
		uilQuizBtnLabel1 = goQuizEvent.transform.FindChild ("QuizSelectScene/1/Label").gameObject.GetComponent<UILabel> ();
		uilQuizBtnLabel2 = goQuizEvent.transform.FindChild ("QuizSelectScene/2/Label").gameObject.GetComponent<UILabel> ();
		yield return new WaitForSeconds (1.00f);
		AudioManager.instance._StopEffect ("bgm1", 1.0f);
		yield return new WaitForSeconds (1.50f);
		AudioManager.instance._Play ("ito");
		yield return new WaitForSeconds (2.50f);
		AudioManager.instance._Play ("ito2");
		yield return new WaitForSeconds (1.50f);
		AudioManager.instance._Play ("shitumon_bgm");
		AudioManager.instance._Play ("heart");
		setAllNotActive (false, 7000);
		ctrlTalk(1,true, false,true);
	}
	/// <summary>
	/// Effect for a wrong answer. It speeds the heart pulse and shows the pinch frame for about 2.5
	/// s, then runs the quiz penalty drain (scPowerDown) and brings back the header, the footer and
	/// bgm1.
	/// </summary>
	private IEnumerator sc_IncorrectEffect()
	{
		setAllNotActive (true, 7000);
		setFooterShowActive (false);
		setMiddleObj ("Common/sinpakuUp", ref goShinpakuUp);
		twsTmp = GC_GameManager.twsPowerGaugeHart;
		GC_GameManager.goHeader.transform.FindChild ("PowerPinchFrame").gameObject.SetActive (true);

		twsTmp.duration = 0.2f;
		MyMethod.setTweenTag ("ExpTika");
		yield return new WaitForSeconds (1.00f);
		AudioManager.instance._Play ("jyousyou");
		yield return new WaitForSeconds (1.50f);
		twsTmp.enabled = false;
		GC_GameManager.goHeader.transform.FindChild ("PowerPinchFrame").gameObject.SetActive (false);
		destroyObj (goShinpakuUp);
		setPowerDownInCorrectAnswer ();
		setAllNotActive (false, 7000);
		setHeaderMaskActive (false);
		setFooterShowActive (true);
		AudioManager.instance._StopEffect ("heart", 1.0f);
		AudioManager.instance._Play ("bgm1");
	}
    /// <summary>
    /// Same staged message logic as the butterfly version, using "QuizCompView" and iQuizComp, but
    /// with no first delay. chkPower calls it on every non-zero check, so it can show as soon as
    /// the counters change.
    /// </summary>
    private void screenQuizCompMessage()
	{
		if (PPManager.instance.iQuizComp == 1) 
		{
			if(PlayerPrefs.GetInt("QuizCompView")==0 || !PlayerPrefs.HasKey ("QuizCompView"))
			{
				PlayerPrefs.SetInt ("QuizCompView", 1);
				setMiddleObj ("Common/GalleryOpen");
				return;
			}
		}
		if (PPManager.instance.iQuizComp == 2 && PlayerPrefs.GetInt("QuizCompView")==1)
		{
			PlayerPrefs.SetInt ("QuizCompView", 2);
			setMiddleObj ("Common/GalleryOpen");
			if (PPManager.instance.getPPAllCompCheck ()) 
			{
				StartCoroutine ("sc_fullCompMessage");
			}
		}
	}
	private IEnumerator sc_fullCompMessage()
	{
		yield return new WaitForSeconds (2.3f);
		setMiddleObj ("Common/AllCompleted");
	}

	/// <summary>
	/// Handler for moving to another background. strArrArg[0] is the target number. Each move
	/// drains fMoveDownPower from the gauge (0.002 by default, so 0.500 becomes 0.498), rebuilds
	/// the background and footer, may start a quiz or show an ad button, and briefly locks the
	/// footer.
	/// </summary>
	protected void moveView(string[] strArrArg)
	{
		AudioManager.instance._Play ("view");
		// stand
		if (bCharaStandBg) 
		{
			resetStandChara ();
			bCharaStandBg = false;
		}
		int iBgTmp = int.Parse (strArrArg[0]);
		// && binds tighter than ||, so each pair is a two-way link: 4↔9, 9↔12, 12↔13 and 15↔16.
		// Only these moves fade in from black over 2 s.
		if (iNowBg == 4 && iBgTmp == 9||iNowBg == 9 && iBgTmp == 4||iNowBg == 9 && iBgTmp == 12||iNowBg == 12 && iBgTmp == 9||
			iNowBg == 12 && iBgTmp == 13||iNowBg == 13 && iBgTmp == 12||iNowBg == 15 && iBgTmp == 16||iNowBg == 16 && iBgTmp == 15) 
		{
			fadeInOut (true, 2.0f, 0.0f, 5000);
		}
		iNowBg = iBgTmp;

		GC_GameManager.uisHpGauge.fillAmount -= fMoveDownPower;
		chkPower (GC_GameManager.uisHpGauge.fillAmount);
		setObjBg ();
		setFooterBtnParamOpt();
		setHeaderMaskActive (false);

		// クイズイベント呼び出し
		if (iNowBg != 16 && AppManager.instance.iChallengeStgNum <=7 && AppManager.instance.iChallengeStgNum >=4) 
		{
			if (iNowBg == 12 && AppManager.instance.iChallengeStgNum == 7)
			{
				return;
			}
			happenQuizEvent ();
		}
		// 回復ボタン表示
		if (!AppManager.instance.bkakinNoAd) 
		{
            if (UnityEngine.Random.value < fScreenRecoverBtn && !GC_GameManager.goAdButton.activeInHierarchy && !GC_GameManager.goAdButton2.activeInHierarchy)
            {
				ctrlAdButtonShow (true);
			}
		}
		else 
		{
            if (UnityEngine.Random.value < fScreenRecoverBtnForKakinUser && !GC_GameManager.goAdButton.activeInHierarchy && !GC_GameManager.goAdButton2.activeInHierarchy)
            {
				ctrlAdButtonShow (true);
			}
		}
		// The footer lock is skipped once a quiz has started, because the quiz hides the footer
		// itself.
		if (!bQuizEvent) 
		{
			StartCoroutine ("scFooterBtn");
		}
	}
	/// <summary>
	/// Background change driven by a script. It drains power and rebuilds the view like moveView
	/// but skips the fade, quiz roll, ad roll and footer lock, and it releases unused assets.
	/// </summary>
	protected void autoMoveView(string[] strArrArg)
	{
		AudioManager.instance._Play ("view");
		// stand
		if (bCharaStandBg) 
		{
			resetStandChara ();
			bCharaStandBg = false;
		}
		iNowBg = int.Parse (strArrArg[0]);

		GC_GameManager.uisHpGauge.fillAmount -= fMoveDownPower;
		chkPower (GC_GameManager.uisHpGauge.fillAmount);
		setObjBg ();
		setFooterBtnParamOpt();
		Resources.UnloadUnusedAssets ();
	}
	/// <summary>
	/// Keeps the footer hidden behind the mask for 0.5 s after a move, so a second tap cannot land
	/// on buttons still being rebuilt. If a quiz started meanwhile, the footer stays hidden.
	/// </summary>
	private IEnumerator scFooterBtn()
	{
		GC_GameManager.goMask.SetActive (true);
		GC_GameManager.C_FooterBtn.goParrent.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		if (!bQuizEvent) 
		{
			GC_GameManager.C_FooterBtn.goParrent.SetActive (true);
			GC_GameManager.goMask.SetActive (false);
		}else
		{
			GC_GameManager.C_FooterBtn.goParrent.SetActive (false);
			GC_GameManager.goMask.SetActive (false);
		}
	}
	/// <summary>
	/// Shows or hides the footer by alpha. The parent BoxCollider is enabled exactly when the
	/// footer is made invisible and disabled when it is shown, and the side buttons are set only in
	/// the visible case.
	/// </summary>
	protected void afterMoveSetFooterBtn(bool bScreen,bool bLeftBtn = true,bool bRightBtn = true)
	{
		if (bScreen) 
		{
			GC_GameManager.C_FooterBtn.goParrent.GetComponent<UIWidget> ().alpha = 1.0f;
			GC_GameManager.C_FooterBtn.goLeft.SetActive (bLeftBtn);
			GC_GameManager.C_FooterBtn.goRight.SetActive (bRightBtn);
		}else
		{
			GC_GameManager.C_FooterBtn.goParrent.GetComponent<UIWidget> ().alpha = 0.0f;
		}
		GC_GameManager.C_FooterBtn.goParrent.GetComponent<BoxCollider> ().enabled = !bScreen;
	}
	protected void changeStageTitle(string sStageTitle,bool bScreen = true)
	{
		GC_GameManager.goBgTitle.SetActive (bScreen);
		GC_GameManager.goBgTitle.GetComponent<UISprite> ().spriteName = sStageTitle;
	}
	// objBase
	protected void setBottomObj(string strPrefabPath)
	{
		// The new object is only reachable through its parent, because tmpNull clears goTmp right
		// after.
		goTmp = MyMethod.setInstantiate(strPrefabPath);
		MyMethod.setParrent (ref goTmp, ref GC_GameManager.goBottomObj);
		tmpNull ();
	}
	/// <summary>
	/// These ref overloads store the new instance in the caller's field, and some return it, so the
	/// caller can destroy it later. They do not call tmpNull, except setTopObj.
	/// </summary>
	protected GameObject setBottomObj(string strPrefabPath, ref GameObject goObj)
	{
		goObj = MyMethod.setInstantiate(strPrefabPath);
		MyMethod.setParrent (ref goObj, ref GC_GameManager.goBottomObj);
        return goObj;
	}
	protected void setTopObj(string strPrefabPath, ref GameObject goObj)
	{
		goObj = MyMethod.setInstantiate(strPrefabPath);
		MyMethod.setParrent (ref goObj, ref GC_GameManager.goTopObj);
		tmpNull ();
	}
	protected void setMiddleObj(string strPrefabPath)
	{
		goTmp = MyMethod.setInstantiate(strPrefabPath);
		MyMethod.setParrent (ref goTmp, ref GC_GameManager.goMiddleObj);
		tmpNull ();
	}
	protected GameObject setMiddleObj(string strPrefabPath, ref GameObject goObj)
	{
		goObj = MyMethod.setInstantiate(strPrefabPath);
		MyMethod.setParrent (ref goObj, ref GC_GameManager.goMiddleObj);
        return goObj;
	}
	// Function
	protected void setObjBg()
	{
		Destroy (goBg);
		goBg = null;
		switch (iNowBg) 
		{
		case 1:
			setObjBaseBg1 ();
			setObjOpteBg1 ();
			bFirstShowPlaceBg01 = true;
			break;
		case 2:
			setObjBaseBg2 ();
			setObjOpteBg2 ();
			bFirstShowPlaceBg02 = true;
			break;
		case 3:
			setObjBaseBg3 ();
			setObjOpteBg3 ();
			bFirstShowPlaceBg03 = true;
			break;
		case 4:
			setObjBaseBg4 ();
			setObjOpteBg4 ();
			bFirstShowPlaceBg04 = true;
			break;
		case 5:
			setObjBaseBg5 ();
			setObjOpteBg5 ();
			bFirstShowPlaceBg05 = true;
			break;
		case 6:
			setObjBaseBg6 ();
			setObjOpteBg6 ();
			bFirstShowPlaceBg06 = true;
			break;
		case 7:
			setObjBaseBg7 ();
			setObjOpteBg7 ();
			bFirstShowPlaceBg07 = true;
			break;
		case 8:
			setObjBaseBg8 ();
			setObjOpteBg8 ();
			bFirstShowPlaceBg08 = true;
			break;
		case 9:
			setObjBaseBg9 ();
			setObjOpteBg9 ();
			bFirstShowPlaceBg09 = true;
			break;
		case 10:
			setObjBaseBg10 ();
			setObjOpteBg10 ();
			bFirstShowPlaceBg10 = true;
			break;
		case 11:
			setObjBaseBg11 ();
			setObjOpteBg11 ();
			bFirstShowPlaceBg11 = true;
			break;
		case 12:
			setObjBaseBg12 ();
			setObjOpteBg12 ();
			bFirstShowPlaceBg12 = true;
			break;
		case 13:
			setObjBaseBg13 ();
			setObjOpteBg13 ();
			bFirstShowPlaceBg13 = true;
			break;
		case 14:
			setObjBaseBg14 ();
			setObjOpteBg14 ();
			bFirstShowPlaceBg14 = true;
			break;
		case 15:
			setObjBaseBg15 ();
			setObjOpteBg15 ();
			bFirstShowPlaceBg15 = true;
			break;
		case 16:
			setObjBaseBg16 ();
			setObjOpteBg16 ();
			bFirstShowPlaceBg16 = true;
			break;

		}
	}
	/// <summary>
	/// Ending or quiz state overrides bShow and keeps the header hidden. setHeaderShowActive below
	/// applies the same rule.
	/// </summary>
	protected void ctrlHeaderBtnShow(bool bShow)
	{
		if (bNowEnding) 
		{
			GC_GameManager.goHeader.SetActive (false);
		} else 
		{
			if (bQuizEvent) 
			{
				GC_GameManager.goHeader.SetActive (false);
			}else
			{
				GC_GameManager.goHeader.SetActive (bShow);
			}
		}
	}
	protected virtual void moveViewEndOption(int iBgNo)
	{
	}

	// setFooterBtnParameters
	protected void setFooterBtnParam(int iNowBgNumber)
    {
        setFooterBtnParamOpt();
    }
	protected virtual void setFooterBtnParamOpt()
	{
	}

	protected void setFooterShowActive(bool bShow)
	{
		GC_GameManager.C_FooterBtn.goParrent.SetActive (bShow);
	}
	// Bg
	protected void setObjBaseBg1()//Bg
	{
		setBottomObj("Bg/1", ref goBg);
	}
	protected virtual void setObjOpteBg1()	
	{
	}
	protected void setObjBaseBg2()//Bg
	{
		setBottomObj("Bg/2", ref goBg);
	}
	protected virtual void setObjOpteBg2()
	{
	}
	protected void setObjBaseBg3()//Bg
	{
		setBottomObj("Bg/3", ref goBg);
	}
	protected virtual void setObjOpteBg3()
	{
	}
	protected void setObjBaseBg4()//Bg
	{
		setBottomObj("Bg/4", ref goBg);
	}
	protected virtual void setObjOpteBg4()
	{
	}
	protected void setObjBaseBg5()//Bg
	{
		setBottomObj("Bg/5", ref goBg);
	}
	protected virtual void setObjOpteBg5()
	{
	}
	protected void setObjBaseBg6()//Bg
	{
		setBottomObj("Bg/6", ref goBg);
	}
	protected virtual void setObjOpteBg6()
	{
	}
	protected void setObjBaseBg7()//Bg
	{
		setBottomObj("Bg/7", ref goBg);
	}
	protected virtual void setObjOpteBg7()
	{
	}
	protected void setObjBaseBg8()//Bg
	{
		setBottomObj("Bg/8", ref goBg);
	}
	protected virtual void setObjOpteBg8()
	{
	}
	protected void setObjBaseBg9()//Bg
	{
		setBottomObj("Bg/9", ref goBg);
	}
	protected virtual void setObjOpteBg9()
	{
	}
	protected void setObjBaseBg10()//Bg
	{
		setBottomObj("Bg/10", ref goBg);
	}
	protected virtual void setObjOpteBg10()
	{
	}
	protected void setObjBaseBg11()//Bg
	{
		setBottomObj("Bg/11", ref goBg);
	}
	protected virtual void setObjOpteBg11()
	{
	}
	protected void setObjBaseBg12()//Bg
	{
		setBottomObj("Bg/12", ref goBg);
	}
	protected virtual void setObjOpteBg12()
	{
	}
	protected void setObjBaseBg13()//Bg
	{
		setBottomObj("Bg/13", ref goBg);
	}
	protected virtual void setObjOpteBg13()
	{
	}
	protected void setObjBaseBg14()//Bg
	{
		setBottomObj("Bg/14", ref goBg);
	}
	protected virtual void setObjOpteBg14()
	{
	}
	protected void setObjBaseBg15()//Bg
	{
		setBottomObj("Bg/15", ref goBg);
	}
	protected virtual void setObjOpteBg15()
	{
	}
	protected void setObjBaseBg16()//Bg
	{
		setBottomObj("Bg/16", ref goBg);
	}
	protected virtual void setObjOpteBg16()
	{
	}
	/// <summary>
	/// Base builders for backgrounds 17–19 and their hooks. setObjBg's switch does not reach them,
	/// so a stage calls them directly.
	/// </summary>
	protected void setObjBaseBg17()//Bg
	{
		setBottomObj("Bg/17", ref goBg);
	}
	protected virtual void setObjOpteBg17()
	{
	}
	protected void setObjBaseBg18()//Bg
	{
		setBottomObj("Bg/18", ref goBg);
	}
	protected virtual void setObjOpteBg18()
	{
	}
	protected void setObjBaseBg19()//Bg
	{
		setBottomObj("Bg/19", ref goBg);
	}
	protected virtual void setObjOpteBg19()
	{
	}
	// ItemManager
	protected void setFirstItemBox()
	{
		for(int i = 0; i<listItem.Count ; i++)
		{
			setItem (listItem [i], i);
		}
	}
	protected void setItem(string iconName, int iconNum)
	{       
		// Slot positions come from ItemManager's static table. iconNum must be within it, so
		// listItem can hold no more entries than there are slots.
		Vector3 spotPos = new Vector3(ItemManager.v3ArrIconPosition[iconNum].x, ItemManager.v3ArrIconPosition[iconNum].y, ItemManager.v3ArrIconPosition[iconNum].z);
		goItem = MyMethod.setInstantiate("Item/" + iconName + "icon");
		MyMethod.setParrent(ref goItem, ref GC_GameManager.goTopObj);
		MyMethod.setLocalPosition(ref goItem, spotPos);
		MyMethod.setLocalScale(ref goItem, Vector3.one);

	}

	// ItemChoice
	public void ctrlItemChoice(string[] strArrItemName)
	{
		if (!GC_GameManager.bItemSelect && GC_ItemManager.strBeforeChoiceItem == null) 
		{
			AudioManager.instance._Play ("itemselect");
			GC_GameManager.bItemSelect = true;
			iTmp = int.Parse (strArrItemName [0]);
			// Slot numbers start at 1, so slot 1 lights goArrItemSelectBg[0].
			GC_GameManager.goArrItemSelectBg [iTmp - 1].SetActive (true);
			GC_ItemManager.setItemChoiceOnOff (new string[]{ strArrItemName [0] },true);
			GC_ItemManager.strBeforeChoiceItem = strArrItemName [0];
		}else if (GC_GameManager.bItemSelect)
		{
			if(GC_ItemManager.strBeforeChoiceItem == strArrItemName [0])
			{
								// こちら拡大中
				AudioManager.instance._Play ("itemselect");
				iTmp = int.Parse (strArrItemName [0]);
				GC_GameManager.goArrItemSelectBg [iTmp - 1].SetActive (false);
				GC_ItemManager.strBeforeChoiceItem = null;
				// The zoom starts only after the selection highlight and the stored choice are
				// cleared. The zoom hook and the talk then run on the zoomed item.
				GC_ItemManager.setZmItem (strArrItemName [1]);
				GC_GameManager.bItemSelect = false;
				// こちら縮小完全
				GC_ItemManager.setItemChoiceOnOff (new string[]{ strArrItemName [0] },false);
				// zmItemOptional
				ctrlItemChoiceZmOpt(strArrItemName[1]);
				// itemIconZmTalk
				GC_ItemManager.bItemIconZmDatailTalk = true;
				setItemTalkCommon (strArrItemName [1]);
				return;
			}else
			{
// 他項目をコントロール
				AudioManager.instance._Play ("itemselect");
				iTmp = int.Parse (strArrItemName [0]);
				GC_ItemManager.setOtherItemChoiceoff (strArrItemName[0]);
				GC_ItemManager.setItemChoiceOnOff (new string[]{ strArrItemName [0] },true);
				MyMethod.setOffTag ("ItemIconBg");
				GC_GameManager.goArrItemSelectBg [iTmp - 1].SetActive (true);
				GC_ItemManager.strBeforeChoiceItem = strArrItemName [0];
				return;
			}
		}else if (GC_GameManager.bZmItem && !GC_GameManager.bItemSelect
		 || (GC_GameManager.bZmItem && GC_GameManager.bItemSelect && strArrItemName [0] != GC_ItemManager.strBeforeChoiceItem))
		{
			AudioManager.instance._Play ("itemselect");
			// 他の項目をコントロールし、項目選択状態にしてピックアップ。
			iTmp = int.Parse (strArrItemName [0]);
			GC_ItemManager.setOtherItemChoiceoff(strArrItemName [0]);
			GC_ItemManager.setItemChoiceOnOff (new string[]{ strArrItemName [0] },true);
			GC_GameManager.goArrItemSelectBg [iTmp - 1].SetActive (true);
			GC_ItemManager.strBeforeChoiceItem = strArrItemName [0];
			GC_GameManager.bItemSelect = true;
			return;

		}else if (GC_GameManager.bZmItem && GC_GameManager.bItemSelect && strArrItemName [0] == GC_ItemManager.strBeforeChoiceItem)
		{
			// 現在ズーム中の項目、かつクリックした項目が現在ズーム中の項目と同じなら
			GC_ItemManager.execZmItemOut();
			// 同じ項目をクリック
			AudioManager.instance._Play ("itemselect");
			iTmp = int.Parse (strArrItemName [0]);
			GC_GameManager.goArrItemSelectBg [iTmp - 1].SetActive (true);
			GC_ItemManager.setItemChoiceOnOff (new string[]{ strArrItemName [0] },true);
			GC_ItemManager.strBeforeChoiceItem = strArrItemName [0];
			// 同じ項目を呼び出し
			GC_ItemManager.setZmItem (strArrItemName [1]);
			GC_GameManager.bItemSelect = true;
			// zmItemOptional
			ctrlItemChoiceZmOpt(strArrItemName[1]);
			// itemIconZmTalk
			GC_ItemManager.bItemIconZmDatailTalk = true;
			setItemTalkCommon (strArrItemName [1]);
			return;

		}

	}
	protected virtual void ctrlItemChoiceZmOpt(string sItemName)
	{
	}
	protected virtual void setItemTalkCommon(string strItemName)
	{
	}
	// 合成
	protected virtual void setItemGousei(string[] strArrArgs)
	{
	}
	// 分離
	protected virtual void setItemBunri(string[] strArrArgs)
	{
	}
	// change
	protected virtual void setItemChange(string[] strArrArgs)
	{
	}
	/// <summary>
	/// Closes the item zoom and talk and clears every item selection flag. On game over it starts
	/// loading the GameOver scene but still finishes the cleanup. The footer stays hidden if a
	/// background zoom is open.
	/// </summary>
	public void destroyZmItem()
	{
		AudioManager.instance._Play ("cancel");
		if (GC_GameManager.bGameOver) 
		{
			AppManager.instance.strLoadScene = "GameOver";
			AppManager.instance.setMoveScene ("Load");
		}
		GC_GameManager.goTalkCommon.SetActive (false);
		if (!bCharaStandBg) 
		{
			GC_GameManager.goTalkCommon.SetActive (false);
		}
		GC_GameManager.goHeaderMask.SetActive (false);
		GC_GameManager.goOverRay.SetActive (false);
		GC_GameManager.goMask.SetActive (false);
		GC_GameManager.goOverRay.GetComponent<UISprite> ().depth = 39;
		GC_ItemManager.setAllItemIconBgChoiceoff ();
		if (GC_GameManager.bZmBgSelect) 
		{
			GC_GameManager.C_FooterBtn.goParrent.SetActive (false);
		}else
		{
			GC_GameManager.C_FooterBtn.goParrent.SetActive (true);
		}
		GC_GameManager.bItemSelect = false;
		GC_GameManager.bZmItem = false;
		GC_ItemManager.strBeforeChoiceItem = null;
		GC_GameManager.goTyperText.SetActive (false);
		ttTypingText = null;
		bTalkingFlg = false;

		destroyZmItemOpt ();
		GC_ItemManager.execZmItemOut ();
	}
	protected virtual void destroyZmItemOpt()
	{
	}
	/// <summary>
	/// Rebuilds all icons from listItem after it changes. Subclasses that add items call this base
	/// after changing the list.
	/// </summary>
	protected virtual void ctrlGetItem(string[] strArrAtgs)
	{
		MyMethod.setDestroyTag ("ItemIcon");
		setFirstItemBox ();
	}
	// ItemIconBg-SelectOffCheck
	protected void chkOffSelectItemHide()
	{
		for(int i = 0; i<listItem.Count ; i++)
		{
			string strtmp = listItem [i].Remove (0, 4);
			if (strtmp != string.Empty) 
			{
				if (GC_GameManager.bItemSelect) 
				{
					GameObject.Find ("select" + strtmp).GetComponent<UISprite> ().enabled = false;
				}
			}
		}
	}
    // power
	protected void setPowerRecovery()
	{
		if (bQuizEvent) 
		{
			return;
		}
		if (GC_GameManager.bGameOver) 
		{
			GC_GameManager.bGameOver = false;
			preGameOverEffect = false;
		}
		AudioManager.instance._Play ("button");
		StartCoroutine ("scPowerRecovery");
	}
	/// <summary>
	/// Refills the gauge in 5 steps of fRecoveryPower/5 (rounded to 2 places), 0.02 s apart, then
	/// rounds the total. From 0.15 with the default 0.2 it reaches 0.35. chkPower then settles the
	/// pinch state, input stays masked for 3.5 s while the effect plays, and an interstitial
	/// follows for players with bkakinNoAd unset.
	/// </summary>
	private IEnumerator scPowerRecovery()
	{
		ctrlAdButtonShow (false);
		setAllNotActive (true, 7000);
		// power
		float fPowerStep = fRecoveryPower / 5.0f;
		float fPowerStepRounded = setValueRounding (fPowerStep);
		// The stepwise refill runs whenever there is something to add. With the default 0.2 the
		// step is 0.04, so five steps of 0.04 add 0.2. A step of 0 skips the refill and only calls
		// chkPower.
		if (fPowerStep != 0f) 
		{
			for (int i = 0; i < 5; i++) 
			{
				yield return new WaitForSeconds(0.02f);
				GC_GameManager.uisHpGauge.fillAmount += fPowerStepRounded;
			}
			GC_GameManager.uisHpGauge.fillAmount = setValueRounding (GC_GameManager.uisHpGauge.fillAmount);
		}
			chkPower (GC_GameManager.uisHpGauge.fillAmount);
		AudioManager.instance._Play ("kaifuku");
		setMiddleObj ("Effect/PowerRecovery", ref goTmp);
		goTmp = null;

		yield return new WaitForSeconds(3.50f);

		setAllNotActive (false, 7000);
		if (!AppManager.instance.bkakinNoAd) 
		{
			AdsManager.instance.ctrlShowInters (true, 9999.0f);
		}
	}
	/// <summary>
	/// Recovery after a reward video. Unlike setPowerRecovery it also runs during a quiz, and it
	/// shows no interstitial afterwards.
	/// </summary>
	protected void setPowerRecoveryAfterMovieAD()
	{
		if (GC_GameManager.bGameOver) 
		{
			GC_GameManager.bGameOver = false;
			preGameOverEffect = false;
		}
		AudioManager.instance._Play ("button");
		StartCoroutine ("scPowerRecoveryAfterMovieAD");
	}
	private IEnumerator scPowerRecoveryAfterMovieAD()
	{
		setAllNotActive (true, 7000);
		// power
		float fPowerStep = fRecoveryPower / 5.0f;
		float fPowerStepRounded = setValueRounding (fPowerStep);
		// This uses the same test as scPowerRecovery.
		if (fPowerStep != 0f) 
		{
			for (int i = 0; i < 5; i++) 
			{
				yield return new WaitForSeconds(0.02f);
				GC_GameManager.uisHpGauge.fillAmount += fPowerStepRounded;
			}
			GC_GameManager.uisHpGauge.fillAmount = setValueRounding (GC_GameManager.uisHpGauge.fillAmount);
		}
		chkPower (GC_GameManager.uisHpGauge.fillAmount);
		AudioManager.instance._Play ("kaifuku");
		setMiddleObj ("Effect/PowerRecovery", ref goTmp);
		goTmp = null;

		yield return new WaitForSeconds(3.50f);

		setAllNotActive (false, 7000);
	}

	//   IncorrectAnswerpowerdown
	//fQuizInCorrectDownPower
	protected void setPowerDownInCorrectAnswer()
	{
		StartCoroutine ("scPowerDown");
	}
	/// <summary>
	/// Quiz penalty. It subtracts fQuizInCorrectDownPower (0.45) at once and rounds to 2 places, so
	/// 0.60 becomes 0.15, and then flashes the gauge for 2 s. A result of exactly 0 makes chkPower
	/// start game over.
	/// </summary>
	private IEnumerator scPowerDown()
	{
		setAllNotActive (true, 7000);
		yield return new WaitForSeconds(0.02f);
		GC_GameManager.uisHpGauge.fillAmount -= fQuizInCorrectDownPower;
		GC_GameManager.uisHpGauge.fillAmount = setValueRounding (GC_GameManager.uisHpGauge.fillAmount);
		GC_GameManager.goHpGaugeTika.SetActive (true);
		chkPower (GC_GameManager.uisHpGauge.fillAmount);
		yield return new WaitForSeconds(2.00f);
		GC_GameManager.goHpGaugeTika.SetActive (false);
	}
	/// <summary>
	/// Rounds to 2 decimals, which strips float drift after the repeated additions above.
	/// System.Math.Round uses banker's rounding on exact midpoints.
	/// </summary>
	private float setValueRounding(float fValue)
	{
		return (float)System.Math.Round (fValue, 2);
	}
	/// <summary>
	/// Normalises the gauge and reacts to its level. If the value's string form is longer than 4
	/// characters, as with 0.1979999, it is rounded to 3 places and written back. At 0.2 or below
	/// the heart sound, fast pulse and pinch frame switch on once. Above 0.2 they switch off once.
	/// Only an exact 0 starts game over, and any other value clears the header mask and checks the
	/// quiz messages.
	/// </summary>
	protected void chkPower(float fPower)
	{
		if (fPower.ToString ().Length > 4) 
		{
			fPower = (float)System.Math.Round(fPower,3);
			GC_GameManager.uisHpGauge.fillAmount = fPower;
		}
		//0.2= fgauge-heart
		if (fPower <= 0.2f && !bPinchFlg)
		{
			AudioManager.instance._Play("heart");
			//expantion/redu, pinch
			twsTmp = GC_GameManager.twsPowerGaugeHart;
			GC_GameManager.goHeader.transform.FindChild ("PowerPinchFrame").gameObject.SetActive (true);
			MyMethod.setTweenTag("ExpTika");
			twsTmp.duration =0.2f;
			bPinchFlg = true;
			bNonPinchFlg = false;
		}else if (fPower >0.2f &&!bNonPinchFlg)
		{
			AudioManager.instance._Stop (new string[]{ "heart" });
			//expantion/redu, pinch
			twsTmp = GC_GameManager.twsPowerGaugeHart;
			twsTmp.duration =0.5f;
			GC_GameManager.goHeader.transform.FindChild ("PowerPinchFrame").gameObject.SetActive (false);
			bPinchFlg = false;
			bNonPinchFlg = true;
		}
		if (fPower == 0) {
			setGameOver ();
		} else {
			setHeaderMaskActive (false);
            screenQuizCompMessage();
		}
		// chkPower borrows twsTmp, so it clears the scratch references when done. Callers must not
		// rely on twsTmp after calling it.
		tmpNull ();
	}
	/// <summary>
	/// Fixed drain of half the gauge, then the usual check, so 0.5 becomes 0 and starts game over.
	/// </summary>
	protected void setDownPower()
	{
		GC_GameManager.uisHpGauge.fillAmount -= 0.50f;
		chkPower (GC_GameManager.uisHpGauge.fillAmount);
	}



	/// <summary>
	/// Marks game over and hides the footer, then shows the fallen stand effect for 1 s before the
	/// common game-over talk (row 13). setEndTalk performs the later steps.
	/// </summary>
	protected void setGameOver()
	{
		setFooterShowActive (false);
		GC_GameManager.bGameOver = true;
		StartCoroutine ("scPreGameOver");
	}
    private IEnumerator scPreGameOver()
	{
		setAllNotActive (true, 7000);
		setFooterShowActive (false);
		setMiddleObj ("Effect/JyoroStand", ref goJyoroStand);
		yield return new WaitForSeconds(1.0f);
		setAllNotActive (false, 7000);
		ctrlTalk(13, true, false,false);
	}
	/// <summary>
	/// Death effect started on the first End tap after the game-over talk. Input stays masked, and
	/// the next End tap loads the GameOver scene.
	/// </summary>
	private IEnumerator scGameOver()
	{
		setAllNotActive (true, 7000);
		setMiddleObj ("Effect/KilledBySpider", ref goKilledBySpiderCommon);
		yield return new WaitForSeconds(3.50f);
	}
	public void goToGameOver()
	{
		AppManager.instance.strLoadScene = "GameOver";
		AppManager.instance.setMoveScene ("Load");
	}
    //titleend
	protected void setGoTitle()
	{
		AudioManager.instance._Play("button");
		StartCoroutine ("scGoToTitle");
	}
	/// <summary>
	/// Masks input, waits 0.5 s, shows the fade for 2 s and loads Title through the "Load" scene.
	/// Scene changes here always set strLoadScene first and then call setMoveScene("Load").
	/// </summary>
	protected IEnumerator scGoToTitle()
	{
		GC_GameManager.goMask.SetActive (true);
		yield return new WaitForSeconds(0.5f);
		GC_GameManager.goFade.SetActive (true);
		yield return new WaitForSeconds(2.0f);
		AppManager.instance.strLoadScene = "Title";
		AppManager.instance.setMoveScene ("Load");
	}

	/// <summary>
	/// Reward-video callback. It removes any game-over effect objects before refilling, so the
	/// player returns to a clean view.
	/// </summary>
	public void viewMovieAd()
	{
		if (goJyoroStand) 
		{
			destroyObj (goJyoroStand);
		}
		if (goKilledBySpiderCommon) 
		{
			destroyObj (goKilledBySpiderCommon);
		}
		setPowerRecoveryAfterMovieAD ();
	}

	/// <summary>
	/// On the Title scene it only shows the recovery prefab, because there is no gauge there.
	/// Elsewhere it refills as viewMovieAd does.
	/// </summary>
	public void viewMovieAdDone()
	{
		if (Application.loadedLevelName == "Title") 
		{
			setMiddleObj ("PowerRecovery");
		} else 
		{
			setPowerRecoveryAfterMovieAD ();
		}
	}

	/// <summary>
	/// Only the button that matches bkakinNoAd is switched, so the other one keeps its current
	/// state.
	/// </summary>
	protected void ctrlAdButtonShow(bool bShow)
	{
		if (bShow) 
		{
			if (!AppManager.instance.bkakinNoAd) 
			{
				GC_GameManager.goAdButton.SetActive (true);
			} else if(AppManager.instance.bkakinNoAd)
			{
				GC_GameManager.goAdButton2.SetActive (true);
			}
		}else
		{
			if (!AppManager.instance.bkakinNoAd) 
			{
				GC_GameManager.goAdButton.SetActive (false);
			} else if(AppManager.instance.bkakinNoAd)
			{
				GC_GameManager.goAdButton2.SetActive (false);
			}
		}
	}
	/// <summary>
	/// Shows or hides the full-screen input mask at a given depth. Hiding with a non-default depth
	/// puts the depth back to 7000, so the next caller starts from the default.
	/// </summary>
	protected void setAllNotActive(bool bShow, int iDepth = 7000)
	{
		GC_GameManager.uisMask.depth = iDepth;
		GC_GameManager.goMask.SetActive (bShow);

		if (!bShow && iDepth !=7000) 
		{
			GC_GameManager.uisMask.depth = 7000;
		}
	}
	protected void setBtnBlock(bool bAct = false)
	{
		GC_GameManager.goBtnBlock.SetActive (bAct);
	}
	protected virtual void setBgCollider(string[] strArrAgs)
	{
	}
	//popu
    	public void closePopUp(string[] strArrAgs)
    {
        Destroy(GameObject.Find(strArrAgs[0]).transform.parent.gameObject);
		ttTypingText.textshow();
    }
	protected virtual void closePopUpOpt()
	{	
	}
	//sethelppopu
    public void openHelpPopUpSetting()
	{
		setBottomObj ("Game/helpSetting");
	}
	/// <summary>
	/// The help popup is found by its instance name "helpSetting(Clone)", which is the name given
	/// to the object that openHelpPopUpSetting creates.
	/// </summary>
	public void closeHelpPopUpSetting()
	{
		AudioManager.instance._Play("cancel");
		GameObject goHelpPopUp = GameObject.Find ("helpSetting(Clone)");
		Destroy(goHelpPopUp);
		goHelpPopUp = null;
	}
	/// <summary>
	/// Waits fTime, removes the mask, then runs the subclass hook.
	/// </summary>
	protected virtual IEnumerator scCloseHelpPopUp(float fTime)
	{
		yield return new WaitForSeconds (fTime);
		setAllNotActive (false,7000);
		closePopUpOpt ();
	}


	public void setMenuPopUp()
	{
		AudioManager.instance._Play ("button");
		setMiddleObj ("Common/menuPopUp",ref goMenuPopUp);
		GC_GameManager.goOverRay.SetActive (true);
	}
	public void closeMenuPopUp()
	{
		AudioManager.instance._Play("cancel");
		GC_GameManager.goOverRay.SetActive (false);
		Destroy (goMenuPopUp);
		goMenuPopUp = null;
	}
	private void showHelp()
	{
		AudioManager.instance._Play ("button");
		setBottomObj ("Common/Help", ref goHelp);
	}
	private void closeHelp()
	{
		AudioManager.instance._Play ("cancel");
		Destroy (goHelp);
		goHelp = null;
	}
//Csv
	protected void setCsvData()
	{
		taStgCsvFile = Resources.Load ("CSV/Stg" + AppManager.instance.iChallengeStgNum) as TextAsset;
		taCommonCsvFile = Resources.Load ("CSV/common") as TextAsset;
		taQuizCsvFile = Resources.Load ("CSV/question") as TextAsset;
		taGalleryCsvFile = Resources.Load ("CSV/Gallery") as TextAsset;
		strStgTmpLoadText = MyCSV.CSVLoad (ref taStgCsvFile);
		strCommonTmpLoadText = MyCSV.CSVLoad (ref taCommonCsvFile);
		strQuizTmpLoadText = MyCSV.CSVLoad (ref taQuizCsvFile);
		strGalleryTmpLoadText = MyCSV.CSVLoad (ref taGalleryCsvFile);
	}
// Talk Serif はせり
	protected void ctrlTalk(int iTalkNo, bool bTypeWriterOn = true, bool bNowStageCSVFlg = true,bool bQuizCSVFlg = false)
	{
		GC_GameManager.uisTap.spriteName = "tap";
		// Item zoom text appears all at once, without the typewriter.
		if (GC_ItemManager.goZmItem) {
			bTypeWriterOn = false;
		}
		if (strStgLoadText != null) {
			strStgLoadText = null;
		}
		bTalkingFlg = true;

		if (bNowStageCSVFlg) {
			strStgLoadText = strStgTmpLoadText;
		} else if (!bNowStageCSVFlg && bQuizCSVFlg) 
		{
			strStgLoadText = strQuizTmpLoadText;
		} else
		{
			strStgLoadText = strCommonTmpLoadText;
		}
		if (bQuizEvent) {
			strStgLoadText = strQuizTmpLoadText;
		}
		if (GC_GameManager.bNowButterfly) {
			strStgLoadText = strGalleryTmpLoadText;
		}
		setFooterShowActive (false);
		// Masks the rest of the screen at depth 100 only if no mask is up yet, so a mask that is
		// already raised keeps its depth.
		if (!GC_GameManager.goMask.activeSelf) 
		{
			GC_GameManager.uisMask.depth = 100;
			GC_GameManager.goMask.SetActive (true);
		}
		if (!GC_GameManager.goHeaderMask.activeSelf && !GC_GameManager.bItemSelect) 
		{
			setHeaderMaskActive (true);
		}
		if (GC_GameManager.bZmItem) 
		{
			setHeaderMaskActive (false);
		}
		ctrlTextBox (true, true);
// ------------------------------------Standカテゴリー
		// 4列目 1:フルボディ 2:アイコン　1:キャラの種類(Number), 2:キャラの表情, 3:キャラの腕
		if (strStgLoadText [iTalkNo, 4] == "1") 
		{
			setCharaFullBody (strStgLoadText [iTalkNo, 1],strStgLoadText [iTalkNo, 2],strStgLoadText [iTalkNo, 3]);
		}
		else if (strStgLoadText [iTalkNo, 4] == "2") 
		{
			setCharaIcon (strStgLoadText [iTalkNo, 1],strStgLoadText [iTalkNo, 2]);
		} else
		{
			// No
			GC_GameManager.C_TalkObj.goFaceIconBase.SetActive (false);
			GC_GameManager.C_TalkObj.goFullBodyBase.SetActive (false);
		}
// ------------------------------------ Textカテゴリー
		setTextColor (strStgLoadText [iTalkNo, 11]);	
// ------------------------------------ SECカテゴリー
		//0:再生中の効果音を止める、それ以外:効果音再生
		if (strStgLoadText [iTalkNo, 8] != string.Empty && strStgLoadText [iTalkNo, 8] != "0") {
			AudioManager.instance._Stop (enumSoundType.SE, false);
			AudioManager.instance._SetData (strStgLoadText [iTalkNo, 8].ToString (), enumSoundType.SE, false, 1.00f,false);
			AudioManager.instance._Play (strStgLoadText [iTalkNo, 8].ToString ());
		} else if (strStgLoadText [iTalkNo, 8] == "0") {
			AudioManager.instance._Stop (enumSoundType.SE, false);
		}
		if (bTypeWriterOn) {
			if (ttTypingText == null) {
				GC_GameManager.goTyperText.SetActive (true);
				ttTypingText = GameObject.Find ("TyperManager").GetComponent<TypingText> ();
			}
			// スピードアップ中かどうか
			if (!ttTypingText.bAnimeStatus) {
				GC_GameManager.C_TalkObj.uilFullLabel.text = string.Empty;
				ttTypingText.strMessageText = strStgLoadText [iTalkNo, 0].ToString ();
			} else {
				ttTypingText.fIntervalQ = ttTypingText.fFastSpeedText;
				return;
			}


		} else {
			//TypeWriterOff
			if (ttTypingText == null) {
				GC_GameManager.goTyperText.SetActive (true);
				ttTypingText = GameObject.Find ("TyperManager").GetComponent<TypingText> ();
			}
			// Without the typewriter the text is shown whole, with '@' marking line breaks.
			GC_GameManager.C_TalkObj.uilFullLabel.text = strStgLoadText [iTalkNo, 0].ToString ().Replace ('@', '\n');
		}
		// ---- Next/Endカテゴリー
		if (strStgLoadText [iTalkNo, 5] == "Next" && !ttTypingText.bAnimeStatus) {
			// 指定の数値と背景指定のある数値が異なったら、背景を設定する。
			if (iNowBg.ToString () != strStgLoadText [iTalkNo, 6] && strStgLoadText [iTalkNo, 6] != string.Empty) {
				setBg (strStgLoadText [iTalkNo, 6]);
			}
			setStill (strStgLoadText [iTalkNo, 7]);
			// 色々なボタンの表示・非表示やスキップコマンド
			if (!GC_GameManager.bZmItem && AppManager.instance.bkakinSkipBtn) {
				if (strStgLoadText [iTalkNo, 12] == "None" || strStgLoadText [iTalkNo, 12] == null || strStgLoadText [iTalkNo, 12] == string.Empty) {
					GC_GameManager.goSkip.SetActive (false);
				} else {
					strSkipTalkArg = strStgLoadText [iTalkNo, 12];
					GC_GameManager.goSkip.SetActive (true);
				}
			}
			MyMethod.setBm(ref GC_GameManager.goTap, "setNextTalk", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[]{ (iTalkNo + 1).ToString ()} );

			// ---- オート表示
			if (strStgLoadText [iTalkNo, 9] == "1") {
				GC_GameManager.goTyperText.SetActive (false);
				GC_GameManager.goTap.SetActive (false);
				StartCoroutine (scNextTalk (float.Parse (strStgLoadText [iTalkNo, 10]) + 1.00f, iTalkNo));
				return;

			} else {
				ttTypingText.fIntervalQ = ttTypingText.fNormalSpeedText;
			}
		} else if (strStgLoadText [iTalkNo, 5] == "End" && !ttTypingText.bAnimeStatus) {
			// 色々なボタンの表示・非表示やスキップコマンド
			GC_GameManager.goSkip.SetActive (false);
			if (GC_GameManager.bZmItem) {
				GC_GameManager.uisTap.spriteName = "play_zoomback";
			}
			// The End tap passes this row number, which subclasses receive in setEndTalkOption.
			MyMethod.setBm(ref GC_GameManager.goTap, "setEndTalk", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[]{ iTalkNo.ToString () });
			ttTypingText.fIntervalQ = ttTypingText.fNormalSpeedText;
		}
		ttTypingText.textshow ();
		if (GC_ItemManager.goZmItem && strStgLoadText [iTalkNo, 5] == "Next") {
			GC_GameManager.goTap.SetActive (true);
		}
	}
	/// <summary>
	/// Tap handler bound by ctrlTalk. A tap while typing only speeds up the text. Otherwise it
	/// plays the next row. During game over that row comes from the common table, because the
	/// game-over talk lives there, and quiz and butterfly talks skip the subclass hook.
	/// </summary>
	protected void setNextTalk(string[] strArrArg)
	{
		if (ttTypingText.bAnimeStatus) {
			ttTypingText.fIntervalQ = ttTypingText.fFastSpeedText;
		} else {
			if (!ttTypingText.bAnimeStatus) {
				AudioManager.instance._Play ("cancel");
			}
			int iNumTmp = int.Parse (strArrArg[0]);
			if (!bQuizEvent && !GC_GameManager.bNowButterfly) 
			{
				setNextTalkOpt (strArrArg);
				if (GC_GameManager.bGameOver) {
					ctrlTalk (iNumTmp, true, false,false);
				} else {
					ctrlTalk (iNumTmp, true);
				}
			} else 
			{
				ctrlTalk (iNumTmp, true);
			}
		}
	}
	/// <summary>
	/// Runs an automatic line. It plays the "TalkSet" tween and keeps the typewriter waiting for
	/// fInterbal seconds, reverses the tween, waits 0.5 s more, and then brings the text, tap and
	/// character tweens back.
	/// </summary>
	private IEnumerator scNextTalk(float fInterbal, int iTalkNo)
	{
		if (!bScNextTalk) {
			MyMethod.setTweenTag ("TalkSet");
			bScNextTalk = true;
		} else if (bScNextTalk) {
			MyMethod.setPlayForwardTweenTag ("TalkSet");
		}
		ttTypingText.bWaitTalk = true;
		yield return new WaitForSeconds (fInterbal);
		// wait
		MyMethod.resetReverseTweenTag ("TalkSet");
		yield return new WaitForSeconds (0.5f);
		ttTypingText.bWaitTalk = false;
		// talksend
		MyMethod.setTweenTag ("CharaSet");
		MyMethod.setTweenTag ("CharaIconSet");
		GC_GameManager.goTyperText.SetActive (true);
		GC_GameManager.goTap.SetActive (true);
		GC_GameManager.goTalkCommon.SetActive (true);
		ttTypingText.fIntervalQ = ttTypingText.fNormalSpeedText;
		ttTypingText.textshow ();
		bKankakuFaceIcon = false;
		bKankakuFullBody = false;

	}
	// endtalk
	protected void setEndTalk(string[] strArrArg)
	{
		if (ttTypingText.bAnimeStatus) {
			ttTypingText.fIntervalQ = ttTypingText.fFastSpeedText;
			ttTypingText.bHighSpeed = true;
		} else 
		{
			resetAllTalk ();
			if (goStill != null) {
				resetStill ();
			}
			AudioManager.instance._Play ("cancel");
			// Game over runs in two steps: the first End after the game-over talk plays the death
			// effect, and the next End loads the GameOver scene.
			if (GC_GameManager.bGameOver) {
				if (!preGameOverEffect) {
					preGameOverEffect = true;
					StartCoroutine ("scGameOver");

				} else {
					AppManager.instance.strLoadScene = "GameOver";
					AppManager.instance.setMoveScene ("Load");

				}
			}
			if (GC_GameManager.goMask.activeSelf) {
				GC_GameManager.goMask.SetActive (false);
			}
			if (!bQuizEvent) {
				setHeaderMaskActive (false);
			}
			setInitTalk ();
			GC_GameManager.goTyperText.SetActive (false);
			ttTypingText = null;
			// footerbtn
			if (!GC_GameManager.bZmBgSelect &&(!bOpFlg && !bQuizEvent)) {
				if (preGameOverEffect) {
					setFooterShowActive (false);
				} else {
					setFooterShowActive (true);
				}
				//itemzmout-al
				if (GC_GameManager.bZmItem || GC_GameManager.bItemSelect) {
					destroyZmItem ();
				}
			}
			bItemViewTalk = false;
			showStandChara ();

			InitFirstSeconFlg ();

			bTalkingFlg = false;
			Resources.UnloadUnusedAssets ();
			// With || this is true unless both bNowEnding and bQuizEvent are set, so the header is
			// shown in all other cases.
			if (!bNowEnding ||!bQuizEvent) {
				GC_GameManager.goHeader.SetActive (true);
			} else {
				GC_GameManager.goHeader.SetActive (false);
			}
			GC_GameManager.uisTap.depth = 102;
			//channelzmItemOut
			if (GC_GameManager.bItemSelect) {
				GC_ItemManager.setAllItemIconBgChoiceoff ();
			}

			if (!bQuizEvent && !GC_GameManager.bNowButterfly)
			{
				setEndTalkOption (strArrArg);
			}
			// Quiz steps. The intro talk ends without labels, so the question is set up. The
			// question talk ends with labels set, so the answer buttons are shown. Once the answer
			// reply ends, iQuizSelectAnswer decides the outcome and the quiz state is cleared.
			if (bQuizEvent) {
				if (!bSetQuizBtnLabel) {
					setQuizState ();
				} else {
					// By the time a reply talk ends, sc_SelectAnswer may already have destroyed
					// the quiz object, hence the check.
					if (goQuizEvent) 
					{
						goQuizEvent.transform.FindChild ("QuizSelectScene").gameObject.SetActive (true);
					}
				}
				// クイズの成否をコントロール
				if (iQuizSelectAnswer != 0) {
					switch (iQuizSelectAnswer) {
					case 1:
						setFooterShowActive (true);
						setHeaderMaskActive (false);
                        AudioManager.instance._Play ("bgm1");
                        screenQuizCompMessage();
						break;
					case 2:
						StartCoroutine ("sc_IncorrectEffect");
						break;
					default:
						break;
					}
					initQuizState ();
					AudioManager.instance._StopEffect ("heart", 1.0f);
					bQuizEvent = false;
				}
			}
			// zmbutterly endmain
			if (GC_GameManager.bNowButterfly) 
			{
				ZmButterflyCancel ();
			}
		}
	}
	/// <summary>
	/// Waits 2.3 s and then shows the all-complete message only if every collection is complete.
	/// </summary>
	private IEnumerator sc_allCompScreen()
	{
		yield return new WaitForSeconds (2.3f);
		if (PPManager.instance.getPPAllCompCheck ()) 
		{
			setMiddleObj ("Common/AllCompleted");
		}
	}

	private void initQuizState()
	{
		iQuizNo = 0;
		iQuizCorrectBtnNo = 0;
		iQuizCorrectNo = 0;
		iQuizInCorrectNo = 0;
		bSetQuizBtnLabel = false;
		iQuizSelectAnswer = 0;
	}
	protected void setInitTalk()
	{
		GC_GameManager.C_TalkObj.goParrent.SetActive (false);
		GC_GameManager.goMask.SetActive(false);
	}
	protected void setHeaderShowActive(bool bShow)
	{
		if (bNowEnding) {
			GC_GameManager.goHeader.SetActive (false);
		} else {
			if (bQuizEvent) {
				GC_GameManager.goHeader.SetActive (false);
			} else {
				GC_GameManager.goHeader.SetActive (bShow);
			}
		}
	}
	protected void setHeaderMaskActive(bool bShow)
	{
		GC_GameManager.goHeaderMask.SetActive (bShow);
	}
	protected virtual void setEndTalkOption(string[] strArrArg)
	{
	}
	protected virtual void setNextTalkOpt(string[] strArrArgs)
	{
	}
	/// <summary>
	/// Resets the typewriter's state fields so the next talk starts from an empty, idle state.
	/// ttTypingText must be set when this is called.
	/// </summary>
	protected virtual void resetAllTalk()
	{
		bTalkingFlg = false;
		ttTypingText.strMessageText = string.Empty;
		ttTypingText.strViewText = string.Empty;
		ttTypingText.iTextQLen = 0;
		ttTypingText.bAnimeStatus = false;
		ttTypingText.bAnimeStatusFirstLoad = false;
		ttTypingText.bHighSpeed = false;
		ttTypingText.bNormalSpeed = false;
		ttTypingText.bAnimeStart = false;
	}
	//dotSkip
	protected void ctrlSkip()
	{
		AudioManager.instance._Play("cancel");
		resetAllTalk ();
		GC_GameManager.goTyperText.SetActive (false);
		GC_GameManager.goTalkCommon.SetActive (false);
		setFooterBtnParamOpt ();
		GC_GameManager.C_FooterBtn.goParrent.SetActive (true);
		//mask
		GC_GameManager.goHeaderMask.SetActive (false);
		setAllNotActive (false, 7000);
		Resources.UnloadUnusedAssets();
		setEndTalkOption(new string[]{ strSkipTalkArg });
		strSkipTalkArg = string.Empty;
	}
	//gStill
	protected virtual void setStill(string strStillName)
	{
		if (strStillName == null || strStillName == string.Empty) {
			resetStill ();
			return;
		}
		if (strStillName != strStillNameTmp) {
			resetStill ();
		} else if (strStillNameTmp == strStillName) {
			return;
		}
		if (!goStill) {
			setMiddleObj ("Still/" + strStillName, ref goStill);
			if (GC_GameManager.goFogs.activeSelf) {
				GC_GameManager.goFogs.SetActive (false);
			}
		}
		strStillNameTmp = strStillName;
	}
	/// <summary>
	/// Removing the still brings the fogs back, undoing what setStill did.
	/// </summary>
	protected void resetStill()
	{
		Destroy (goStill);
		goStill = null;
		strStillNameTmp = string.Empty;

		if (!GC_GameManager.goFogs.activeSelf) {
			GC_GameManager.goFogs.SetActive (true);
		}
	}
	/// <summary>
	/// Script-driven background change. An empty name removes the background, a different name
	/// replaces it, and the same name keeps the instance as long as goBg still exists.
	/// </summary>
	protected virtual void setBg(string strBgName)
	{
		// 指示がなかったら下記を通過して終了
		if (strBgName == null || strBgName == string.Empty) {
			resetBg ();
			return;
		}
		//処理をしている背景が指定される背景と違ったら処理を捨てる
		if (strBgName != strBgNameTmp) {
			resetBg ();
		}
		if (goBg == null) {
			setBottomObj ("Bg/" + strBgName, ref goBg);
		}
		// 背景更新
		strBgNameTmp = strBgName;
	}
	protected void resetBg()
	{
		Destroy (goBg);
		goBg = null;
	}
//TextColor
	protected void setTextColor(string sColorNo = "0")
	{
		switch (sColorNo)
		{
		case "1":
			// setBlue
			GC_GameManager.C_TalkObj.uilFullLabel.color = new Color32 (193, 218, 255, 255);
			break;
		case "2":
			GC_GameManager.C_TalkObj.uilFullLabel.color = new Color32 (252, 192, 226, 255);
			break;
		default:
			// setWhite
			GC_GameManager.C_TalkObj.uilFullLabel.color = new Color32 (255, 255, 255, 255);
			break;
		}
	}
//StandStand
	protected void setCharaFullBody(string sCharaNum,string sCharaFace,string sCharaArm)
	{
		GC_GameManager.C_TalkObj.goFaceIconBase.SetActive (false);
		if (sCharaNum == "1" ) 
		{
			GC_GameManager.C_TalkObj.uisFullBodyBase.atlas = GC_GameManager.uiaFullBodyBase01;
			GC_GameManager.C_TalkObj.uisFullBodyBase.spriteName = "chara01";
		} else if (sCharaNum == "2") 
		{
			GC_GameManager.C_TalkObj.uisFullBodyBase.atlas = GC_GameManager.uiaFullBodyBase02;
			GC_GameManager.C_TalkObj.uisFullBodyBase.spriteName = "chara02";
		} 
		iTmp = int.Parse (sCharaFace);
		sTmp = iTmp.ToString("00");
		GC_GameManager.C_TalkObj.uisFullBodyFace.spriteName = "chara_face" + sTmp;
		iTmp = int.Parse (sCharaArm);
		sTmp = iTmp.ToString("00");
		GC_GameManager.C_TalkObj.uisFullBodyArm.spriteName = "chara_hand" + sTmp;

		GC_GameManager.C_TalkObj.goFullBodyBase.SetActive(true);
		if (strBeforeCharaNum != sCharaNum) 
		{
			strBeforeCharaNum = sCharaNum;
			MyMethod.setTweenTag ("CharaSet");
		}
	}
	/// <summary>
	/// Face-icon version of the stand. It follows the same rules, uses "charawindow_faceNN" sprites
	/// and its own entry tween.
	/// </summary>
	protected void setCharaIcon(string sCharaNum,string sCharaFace)
	{
		GC_GameManager.C_TalkObj.goFullBodyBase.SetActive(false);
		if (sCharaNum == "1" ) 
		{
			GC_GameManager.C_TalkObj.uisFaceIconBase.spriteName ="charawindow01";
		} else if (sCharaNum == "2") 
		{
			GC_GameManager.C_TalkObj.uisFaceIconBase.spriteName = "charawindow02";
		}
		iTmp = int.Parse (sCharaFace);
		sTmp = iTmp.ToString("00");
		GC_GameManager.C_TalkObj.uisFaceIconFace.spriteName ="charawindow_face" + sTmp;

		GC_GameManager.C_TalkObj.goFaceIconBase.SetActive(true);
		if (strBeforeCharaNum != sCharaNum) 
		{
			strBeforeCharaNum = sCharaNum;
			MyMethod.setTweenTag ("CharaIconSet");
		}
	}
	// stand
	protected virtual void showStandChara()
	{
	}
	/// <summary>
	/// Hides the talk area and switches its window, tap and label children back on, so the next
	/// talk opens with all of them visible.
	/// </summary>
	protected virtual void resetStandChara()
	{
		GC_GameManager.goTalkCommon.SetActive (false);
		GC_GameManager.goTalkCommon.transform.FindChild ("WindowBack").gameObject.SetActive (true);
		GC_GameManager.goTalkCommon.transform.FindChild ("Tap").gameObject.SetActive (true);
		GC_GameManager.goTalkCommon.transform.FindChild ("FullLabel").gameObject.SetActive (true);
	}
	//----▼▼▼　任意機能を呼ぶ

	// textboxControl利用後は、必ず戻してください。
	protected void ctrlTextBox(bool bTexBoxBg = true, bool bTapBtn = true)
	{
		if (bTexBoxBg || bTapBtn) 
		{
			GC_GameManager.C_TalkObj.goParrent.SetActive (true);
		}
		if (bTexBoxBg) 
		{
			GC_GameManager.C_TalkObj.goTextBoxBg.SetActive (true);
		} else 
		{
			GC_GameManager.C_TalkObj.goTextBoxBg.SetActive (false);
		}
		if (bTapBtn) 
		{
			GC_GameManager.goTap.SetActive (true);
		} else 
		{
			GC_GameManager.goTap.SetActive (false);
		}
	}

	// 機能を呼ぶ
//震わせ
	protected void startVibe(float fYure, float fTime)
	{
		GameObject obj = GameObject.Find ("Camera");
		iTween.ShakePosition (obj, iTween.Hash ("x", fYure, "time", fTime));
	}
	protected void startVibeloop(float fYure)
	{
		GameObject obj = GameObject.Find ("Camera");
		iTween.ShakePosition (obj, iTween.Hash ("x", fYure,"looptype",iTween.LoopType.loop));
	}

	//Scence
	public void nextScene(string[] strArry){
		StartCoroutine ("scFadeIn",strArry [0]);
	}
	private IEnumerator scFadeIn(string nextSceneName)
	{
		GC_GameManager.goFade.SetActive(true);
		yield return new WaitForSeconds(2.0f);
        AppManager.instance.strLoadScene = nextSceneName;
        AppManager.instance.setMoveScene("Load");
	}
	//stringshare
	public void upDateStringPrefs(string sKeyName, int iCharaNo, int iStrNo)
	{
		if (PlayerPrefs.HasKey (sKeyName)) {
			char[] cArrPrefValue = new char[iStrNo];
			// 保存済みの文字列を取得
			cArrPrefValue = PlayerPrefs.GetString (sKeyName).ToCharArray ();
			// 出力したいキャラクター番直し
			cArrPrefValue.SetValue ('1', iCharaNo);
			// 配列から文字列を作る
			string strPrefValue = new string (cArrPrefValue);
			// 保存
			PlayerPrefs.SetString (sKeyName, strPrefValue);
			PlayerPrefs.Save ();
			strPrefValue = null;
		} else {
			return;

		}

	}
	// true:フェードイン  false:フェードアウト
	protected void fadeInOut(bool bFadeIn, float fDuration = 2.0f, float fStartDelay = 0.0f, int idepth = 5000, string sColor = "Black")
	{
		if (bFadeIn) 
		{
			if (sColor == "White") 
			{
				GC_GameManager.goFadeIn.GetComponent<UISprite> ().color = new Color32 (255, 255, 255, 255);
			}else 
			{
				GC_GameManager.goFadeIn.GetComponent<UISprite> ().color = new Color32 (0, 0, 0, 255);
			}
			GC_GameManager.twaFadeIn.ResetToBeginning ();
			GC_GameManager.twaFadeIn.duration = fDuration;
			GC_GameManager.twaFadeIn.delay = fStartDelay;
			GC_GameManager.goFadeIn.GetComponent<UISprite> ().depth = idepth;
			GC_GameManager.goFadeIn.SetActive (true);
			GC_GameManager.twaFadeIn.PlayForward ();
		}else
		{
			if (sColor == "White") 
			{
				GC_GameManager.goFade.GetComponent<UISprite> ().color = new Color32 (255, 255, 255, 255);
			}else 
			{
				GC_GameManager.goFade.GetComponent<UISprite> ().color = new Color32 (0, 0, 0, 255);
			}
			GC_GameManager.twaFade.ResetToBeginning ();
			GC_GameManager.twaFade.duration = fDuration;
			GC_GameManager.twaFade.delay = fStartDelay;
			GC_GameManager.goFade.GetComponent<UISprite> ().depth = idepth;
			GC_GameManager.goFade.SetActive (true);
			GC_GameManager.twaFade.PlayForward ();

		}
	}

	//          第二階段任意機能
	protected virtual IEnumerator scShowTitle(float fInterval, string strStgTitleNum)
	{
		yield return new WaitForSeconds (fInterval);
	}
	/// <summary>
	/// Shows the stage title sprite "stagetitle" + number and plays its fade tween.
	/// </summary>
	protected void screenStageTitle(string sStageNo)
	{
		AudioManager.instance._Play ("subtitle");
		GC_GameManager.uisStgTitle.spriteName = "stagetitle" + sStageNo;
		GC_GameManager.goStgTitle.SetActive (true);
		GC_GameManager.twaStgTitle.PlayForward ();
	}
	/// <summary>
	/// Ad video button. It is ignored while text is typing, and only players with bkakinNoAd unset
	/// get the reward video. Its completion comes back through viewMovieAd or viewMovieAdDone.
	/// </summary>
	public void callUnityAdVideo()
	{
		bUnityVideo = false;
		if (ttTypingText != null) 
		{
			if(ttTypingText.bAnimeStatus)
			{
				return;
			}
		}
		AudioManager.instance._Play ("button");
		if (!AppManager.instance.bkakinNoAd) 
		{
			GameObject.Find ("AdfurikunMovieRewardUtility").GetComponent<AdfurikunMovieRewardUtility>().playMovieReward ();
		} else 
		{
			return;
		}
	}
    /// <summary>
    /// Shows the ad reward panel for 3.4 s and then an interstitial for players with bkakinNoAd
    /// unset. It brings the footer back only if no background zoom or talk started meanwhile.
    /// </summary>
    protected IEnumerator scAdViewPanel()
    {
        // こちらfootbtn
        GC_GameManager.C_FooterBtn.goParrent.SetActive(false);
        AudioManager.instance._Play("kaifuku");
        setMiddleObj("Common/adViewset", ref goAdViewPanel);
        yield return new WaitForSeconds(3.40f);
        Destroy(goAdViewPanel);
        goAdViewPanel = null;
        if (!AppManager.instance.bkakinNoAd) {
            AdsManager.instance.ctrlShowInters(true, 9999.0f);
        }
        if (!GC_GameManager.bZmBgSelect && !bTalkingFlg) {
            GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        }
        setAllNotActive(false, 7000);
    }
	// lottey
	protected bool setLotteryGimmik(float fLotteryNum)
	{
		if (UnityEngine.Random.value <= fLotteryNum)
		{
			return true;	
		}
		return false;
	}
	/// <summary>
	/// Opens a background zoom. bZmBgSelect stays set until closeBgZoom, and destroyZmItem,
	/// setEndTalk and scAdViewPanel check it so they do not bring the footer back over the zoom.
	/// </summary>
	protected void setBgZm(string strZoomName)
	{
		setFooterShowActive (false);
		setBottomObj ("BgZm/" + strZoomName,ref goZmBg);
		GC_GameManager.C_FooterBtn.goParrent.SetActive(false);
		GC_GameManager.goOverRay.SetActive (true);
		setHeaderMaskActive (true);
		GC_GameManager.bZmBgSelect = true;
		setBgZmOpt (strZoomName);
	}
	protected virtual void setBgZmOpt(string strZoomName = null)
	{
	}
	protected virtual void closeBgZoom()
	{
		AudioManager.instance._Play("cancel");
		setFooterShowActive (true);
		destroyObj(goZmBg);
		GC_GameManager.goOverRay.SetActive (false);
		GC_GameManager.bZmBgSelect = false;
		setHeaderMaskActive (false);
		closeBgZoomOpt ();
	}
	protected virtual void closeBgZoomOpt()
	{
	}
	protected virtual void startYoyaku(string[] strArrArg)
	{
	}

	//strBeforeCharaNum
	protected void InitFirstSeconFlg()
	{
		strBeforeCharaNum = null;
	}
	//dayarucounter
	protected void InitDaiyaruCounter()
	{
		iDaiyaruCounterOne = 0;
		iDaiyaruCounterTwo = 0;
		iDaiyaruCounterThree = 0;
	}
	// destroy
	protected void destroyObj(GameObject Obj, bool bNull=true)
	{
		Destroy (Obj);
		if (bNull) {
			Obj = null;
		}
		Resources.UnloadUnusedAssets ();
	}
	private void goToTitleFromMenu()
	{
		StartCoroutine ("sc_GoToTitleFromMenu");
	}
	/// <summary>
	/// Menu route back to the title. It hides the footer, masks input and fades out over 2.1 s, but
	/// loads Title after 2 s, so the change starts just before the fade ends.
	/// </summary>
	private IEnumerator sc_GoToTitleFromMenu()
	{
		setFooterShowActive (false);
		setAllNotActive (true, 7000);
		fadeInOut (false, 2.10f, 0.00f, 5000);
		yield return new WaitForSeconds(2.00f);
		AppManager.instance.strLoadScene = "Title";
		AppManager.instance.setMoveScene ("Load");
	}
}
