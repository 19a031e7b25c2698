/*
 * Keeps one AppManager alive across scene loads and gives buttons a place to send messages to.
 * Buttons reach its public methods through SendMessage from BtnMng, which finds this object by its
 * "AppManager" tag, so the methods that take string[] line up with a button's argument array.
 * Scene changes go through SceneManager. The quiz test toggle flips bDebugQuizMode and rewrites
 * the pressing button's own argument, so the next click runs the opposite case. finishedMovieAD
 * builds a hint popup, and closePopUpObj is the call that removes it and lets Unity free the
 * assets it used.
 */
using UnityEngine;
using System.Resources;
using System.Collections.Generic;
using MyLib;
using UnityEngine.SceneManagement;

public class AppManager : MonoBehaviour
{
    #region <<< property instanceGet Method >>> ////////////////////////////////////////////////////

    /// <summary>
    /// Filled by the first Awake and never cleared in this class, so it stays null until an
    /// AppManager has woken.
    /// </summary>
    private static AppManager AppManagerInstance = null;

    /// <summary>
    /// Returns null when read before any AppManager has run Awake, for example from another
    /// object's Awake earlier in the same frame.
    /// </summary>
    public static AppManager instance {
        get {
            return AppManagerInstance;
        }
    }

    /// <summary>
    /// Unity3D Awake method call after Constructor at created Object.
    /// </summary>
    protected void Awake() {
        // Already Create instance Object
        if (AppManagerInstance)
        {
            // A later copy, such as one in a scene that loads while the kept manager already
            // exists, removes its whole GameObject. The return keeps it from overwriting the
            // stored instance.
            Destroy(gameObject);
            return;
        }
        // First Create instance Object
        DontDestroyOnLoad(gameObject);
        // Marked DontDestroyOnLoad just before this, so the stored instance outlives every
        // SceneManager.LoadScene call below.
        AppManagerInstance = this;
    }
    #endregion

    public bool bkakinSkipBtn;
    public bool bkakinNoAd;

    int nonConsumableItem1Count;
    int nonConsumableItem2Count;
    int nonConsumableItem3Count;

    public string strItem1Price;
    public string strItem2Price;
    public string strItem3Price;

	/*      << AppManager inspector gameObject >>
	-- AppManagerObject ----「AppManager」
	-- SocialManager -------「mySocialmanager」
	-- BgObject ------------「BGControlle」*/

	//ステージ分けセーブ用      iAfterStory：通常0 3ゲームRPG4

	[System.NonSerialized]
    public int iAfterStory = 4;
    /// <summary>
    /// NonSerialized keeps these fields out of the inspector and scene data, so each starts from
    /// its field initializer when the object is created.
    /// </summary>
    [System.NonSerialized]
    public int iProfileNum = 1;

    //ゲームオーバーどっち？
    [System.NonSerialized]
    public int iGameOverNo;


    //ソフトアップデート関連
	[System.NonSerialized]
	public string strLoadScene;

    //スムーズにシーン遷移用リソース関連
    [System.NonSerialized]
    public int iChallengeStgNum = 0;

    //エンディングどっち
    [System.NonSerialized]
    public int iEndingType;

    /// <summary>
    /// Overwritten with the "BottomObj" object each time finishedMovieAD runs.
    /// </summary>
    [System.NonSerialized]
    public GameObject goSetParrent;    //ギャラリーの背景登録する親指定用
    /// <summary>
    /// Holds only the newest popup, so calling finishedMovieAD twice before closing leaves only the
    /// second one reachable by closePopUpObj.
    /// </summary>
    GameObject goPopUpObj;  //ポップアップオブジェクト
    /// <summary>
    /// Picks the popup's sprite by suffix. For example, 3 gives the sprite name "Garally_CM2_3".
    /// </summary>
    public int iHintItemNo;

    //ヒントをスクロールビューにつめる用のプレファブ
    [SerializeField]
    GameObject[] goHints;

    #region <<< テスト用ボタン実装 >>> //////////////////////////////////////////////////

    //トップ画面のようにクイズ最後までするテスト
    public bool bDebugQuizMode;

    #endregion

	#region <<< メソッド >>> ////////////////////////////////////////////////////////////

	//========================== _Scene関連 ==========================
	public void setMoveScene(string[] strArrArg) {
        // Uses only the first element and ignores the rest, so the button's argument array must
        // hold at least one scene name.
        setMoveScene(strArrArg[0]);
	}
	public void setMoveScene(string strScene) {
        // Replaces the open scenes with the named one. This manager survives because of
        // DontDestroyOnLoad.
        SceneManager.LoadScene(strScene);
	}

	//========================== ADSManager関数 ==========================
	public void callAdWall() {
	}
	//========================== デバック関数 ==========================
	public void ctrlQuizTestMode(string[] sNo) {
		GameObject goQuizTest;
		// Returns the first active object tagged "QuizTest". It must exist, because the log on the
		// next line already reads its name.
		goQuizTest = GameObject.FindWithTag("QuizTest");
		// テスト動作中なら通常モードへ
		Debug.Log("goTmp.name: " + goQuizTest.name);
		// The button's argument holds the current state: "1" means test mode is on and turns it
		// off, "2" turns it on, and any other value changes nothing.
		switch(sNo[0]) {
		// 「ON」から「OFF」へ切り替える時
		case "1":
			// _SetData ignores a name that is already registered, so repeated toggles reuse the
			// first registration's volume of 0.5 and no loop.
			AudioManager.instance._SetData("cancel", enumSoundType.SE, false, 0.5f, false);
			AudioManager.instance._Play("cancel");
			bDebugQuizMode = false;
			// Grey (100,100,100) shows the off state, and white shows on.
			goQuizTest.GetComponent<UISprite>().color = new Color32(100, 100 ,100 ,255);
			// Swaps the argument that BtnMng will send on the next click, which makes the same
			// button alternate between the two cases.
			goQuizTest.GetComponent<BtnMng>().strArrArg = new string[1]{"2"};

			break;
			// 「OFF」から「ON」へ切り替える時
		case "2":
			AudioManager.instance._SetData("unlock", enumSoundType.SE, false, 0.5f, false);
			AudioManager.instance._Play("unlock");
			bDebugQuizMode = true;
			goQuizTest.GetComponent<UISprite>().color = new Color32(255, 255, 255 ,255);
			goQuizTest.GetComponent<BtnMng>().strArrArg = new string[1]{"1"};
			break;
		}
	}

	//========================== 動画広告関数 ==========================
	public void finishedMovieAD(){
		//ポップアップオブジェクトの設置
		goPopUpObj = MyMethod.setInstantiate("Game/Gallery/PopUpCompMovieAD");
		// The popup is parented under whatever object is named "BottomObj" at the moment of the
		// call.
		goSetParrent = GameObject.Find("BottomObj");
		MyMethod.setParrent(ref goPopUpObj, ref goSetParrent);

		//ヒントスプライト登録ゆくよ〜
		goPopUpObj.transform.FindChild("CompImg/HintText").gameObject.GetComponent<UISprite>().spriteName = "Garally_CM2_" + iHintItemNo.ToString();
	}
    //ポップアップウィンドウ系の統括
    //========================== ポップアップ関数 ==========================
    public void closePopUpObj() {
        AudioManager.instance._Play("cancel");
        // Destroy takes effect at the end of the frame. Clearing the field keeps the reference
        // from pointing at a destroyed object in the meantime.
        Destroy(goPopUpObj);
        goPopUpObj = null;

        // Runs asynchronously and frees loaded assets that nothing references anymore, such as
        // those the closed popup used.
        Resources.UnloadUnusedAssets();
    }

	#endregion ///////////////////////////////////////////////////////////////////////////
	#region Androidの戻るボタン処理
	/// <summary>
	/// Unity passes true when the application loses focus or goes to the background, and false when
	/// it returns.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) {
			//Action after releasing focus.
		}
		else {
			//Action when focusing is completed.
		}
	}
	#endregion
}
