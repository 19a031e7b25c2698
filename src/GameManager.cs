/*
 * Gives the Game scene's stage and item scripts one place to reach the scene's UI objects and the
 * shared state flags. Unity fills the public object fields before Awake. Awake then finds fixed
 * child paths under goTalkCommon and goFooterBtn and packs them into a TalkObj and a FooterBtn;
 * these are not serialized, so they exist only once Awake has run. The bool flags are set by other
 * scripts; for example, ItemManager.setZmItem sets bZmItem.
 */
using UnityEngine;

/// <summary>
/// Holds the Game scene's UI objects for the stage scripts. Sits on the object named and tagged
/// "SceneManager", beside ItemManager and the Stg component.
/// </summary>
public class GameManager : MonoBehaviour
{
	// 会話ウィンドウ（goTalkCommonの子から組み立てる）
	[System.NonSerialized]
	public TalkObj C_TalkObj;
	// フッターの左右移動ボタン（goFooterBtnの子から組み立てる）
	[System.NonSerialized]
	public FooterBtn C_FooterBtn;

	// 状態フラグ
	[System.NonSerialized]
	public bool bGameOver;		// ゲームオーバー処理中
	[System.NonSerialized]
	public bool bItemSelect;	// アイテム欄を選択中
	[System.NonSerialized]
	public bool bZmItem;		// アイテム拡大中
	[System.NonSerialized]
	public bool bZmBgSelect;	// 背景拡大中
	[System.NonSerialized]
	public bool bNowButterfly;	// バタフライ会話中

	// 会話
	public GameObject goTalkCommon;		// 会話ウィンドウの親（子：WindowBack, Tap, FullLabel）
	public GameObject goTap;			// 会話送りボタン
	public UISprite uisTap;
	public GameObject goSkip;			// スキップボタン
	public GameObject goTyperText;		// TyperManager
	public UIAtlas uiaFullBodyBase01;	// キャラ1の立ち絵アトラス
	public UIAtlas uiaFullBodyBase02;	// キャラ2の立ち絵アトラス
	// フッター
	public GameObject goFooterBtn;		// フッターの親（子：Left, Right）
	// ヘッダー
	public GameObject goHeader;			// 子：PowerPinchFrame
	public GameObject goHeaderMask;
	public UISprite uisHpGauge;			// パワーゲージ（fillAmount）
	public TweenScale twsPowerGaugeHart;
	public GameObject goHpGaugeTika;
	public GameObject goAdButton;		// 回復ボタン（通常）
	public GameObject goAdButton2;		// 回復ボタン（広告なし購入者）
	// マスク・オーバーレイ
	public GameObject goMask;
	public UISprite uisMask;
	public GameObject goBtnBlock;
	public GameObject goOverRay;
	// アイテム
	public GameObject goZmItemCancelBtn;
	/// <summary>
	/// ItemManager indexes this with the same slot numbers as its icons, so it needs at least as
	/// many entries as ItemManager.goArrItemIcon.
	/// </summary>
	public GameObject[] goArrItemSelectBg;	// アイテム欄の選択表示（スロット番号-1）
	// タイトル
	public GameObject goBgTitle;		// 場所名 spotNN
	public GameObject goStgTitle;		// ステージ名 stagetitleNN
	public UISprite uisStgTitle;
	public TweenAlpha twaStgTitle;
	// フェード
	public GameObject goFade;
	public TweenAlpha twaFade;
	public GameObject goFadeIn;
	public TweenAlpha twaFadeIn;
	public GameObject goFogs;
	// プレファブの親
	public GameObject goBottomObj;
	public GameObject goMiddleObj;
	public GameObject goTopObj;

	/// <summary>
	/// Each FindChild path must exist. A missing child gives null, and the .gameObject after it
	/// throws, which leaves the rest of Awake undone and C_FooterBtn null.
	/// </summary>
	void Awake()
	{
		Transform tTalk = goTalkCommon.transform;
		C_TalkObj = new TalkObj();
		C_TalkObj.goParrent = goTalkCommon;
		C_TalkObj.goTextBoxBg = tTalk.FindChild("WindowBack").gameObject;
		C_TalkObj.goFullLabel = tTalk.FindChild("FullLabel").gameObject;
		// GetComponent gives null instead of throwing when the child has no UILabel, so a missing
		// widget only shows up where the label is used.
		C_TalkObj.uilFullLabel = C_TalkObj.goFullLabel.GetComponent<UILabel>();
		C_TalkObj.goFullBodyBase = tTalk.FindChild("FullBodyBase").gameObject;
		C_TalkObj.uisFullBodyBase = C_TalkObj.goFullBodyBase.GetComponent<UISprite>();
		C_TalkObj.uisFullBodyFace = tTalk.FindChild("FullBodyBase/Face").gameObject.GetComponent<UISprite>();
		C_TalkObj.uisFullBodyArm = tTalk.FindChild("FullBodyBase/Arm").gameObject.GetComponent<UISprite>();
		C_TalkObj.goFaceIconBase = tTalk.FindChild("FaceIconBase").gameObject;
		C_TalkObj.uisFaceIconBase = C_TalkObj.goFaceIconBase.GetComponent<UISprite>();
		C_TalkObj.uisFaceIconFace = tTalk.FindChild("FaceIconBase/Face").gameObject.GetComponent<UISprite>();

		C_FooterBtn = new FooterBtn();
		C_FooterBtn.goParrent = goFooterBtn;
		C_FooterBtn.goLeft = goFooterBtn.transform.FindChild("Left").gameObject;
		C_FooterBtn.goRight = goFooterBtn.transform.FindChild("Right").gameObject;
	}
}
/// <summary>
/// Plain holder for the footer's buttons; its fields stay null until GameManager.Awake fills them.
/// </summary>
public class FooterBtn {
	public GameObject goParrent;
	public GameObject goLeft;
	public GameObject goRight;
	public FooterBtn(){
		this.goParrent = null;
		this.goLeft = null;
		this.goRight = null;
	}
}
