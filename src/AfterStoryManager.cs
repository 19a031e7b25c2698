/*
 * Runs a scripted after-story conversation from a CSV table. Start registers audio clips, loads
 * the table picked by AppManager.instance.iAfterStory, turns on the input blocker and, after two
 * seconds, shows row 1 through ctrlTalk. Each ctrlTalk call reads one row: it places the still
 * image, draws up to two characters as a full-body sprite or a window icon, starts the typewriter
 * text and passes goTap, through setBm, a handler name and the row to go to next. setNextTalk and
 * setEndTalk are those handlers, so they and ctrlTalk step through the table row by row. Rows
 * flagged in column 12 pause in the scNextTalk coroutine first. setEndTalk tears the talk UI down
 * and fades out toward the Gallery scene.
 */
using UnityEngine;
using System.Collections;

public class AfterStoryManager : MonoBehaviour {

    //====================================================================================
    //　public変数
    //------------------------------------------------------------------------------------
    private float fBtnWait = 0.21f;                 //タイトルに戻るのラグ入れ。強制的なボタン2重うち防止

    //大元のオブジェクト
    public GameObject goTopObj;                     //親オブジェクト１（このオブジェクトの上に親が２回設置される）
    /// <summary>
    /// Parent for setBottomObj; setStill instantiates the still prefab under it.
    /// </summary>
    public GameObject goBottomObj;					//親オブジェクト２（背景や背景のスチル画像）
    /// <summary>
    /// Parent for setMiddleObj; setEndTalk places the "still/event_gojitu" prefab here when
    /// iAfterStory is 4.
    /// </summary>
    public GameObject goMiddleObj;					//親オブジェクト３（部屋でひたすらコツコツ等の素材）
    /// <summary>
    /// ctrlTalk switches this off at the start of every row if it is active.
    /// </summary>
    public GameObject goAllNotActive;               //全て遮断フラグ
    /// <summary>
    /// Switched on by ctrlTalk and off again by setInitTalk when the conversation ends.
    /// </summary>
    public GameObject goMask;                       //画面を覆うマスク
    /// <summary>
    /// Root of the talk window. The first ctrlTalk call that finds it inactive also runs
    /// setStandChara() to switch its named children on.
    /// </summary>
    public GameObject goTalkCommon;					//ユニークの立ち絵（バストアップ）
    /// <summary>
    /// Single full-body sprite. Its UISprite atlas is set in setFullBody and its spriteName in
    /// setBody. When both characters use stand mode, the second character's calls run last and
    /// overwrite it.
    /// </summary>
    public GameObject goFullBody;					//フルボディー（全身）
    /// <summary>
    /// Full-body face sprite, named "chara0" + character + "_face" + two-digit face by setFace.
    /// </summary>
    public GameObject goFace;                       //フルボディー顔
    /// <summary>
    /// Window face sprite. setFace writes it for any mode other than "1".
    /// </summary>
    public GameObject goFaceIcon;                   //アイコン顔
    /// <summary>
    /// Window icon base, named "charawindow0" + character by setFace. Shown or hidden by
    /// setStandCharaOrFaceIcon.
    /// </summary>
    public GameObject goFaceFullIcon;               //ウインドウアイコン
    /// <summary>
    /// Blink sprite for the full body. setFullBody sets its first frame and the UISpriteAnimation
    /// prefix.
    /// </summary>
    public GameObject goEye;						//フルボディー用瞬き
    /// <summary>
    /// Blink sprite for the window icon, set by setIcon in the same way.
    /// </summary>
    public GameObject goEyeIcon;					//ウインドウアイコン用瞬き
    /// <summary>
    /// Hand sprite, named by setHand.
    /// </summary>
    public GameObject goHand;						//手
    public GameObject goGrayScreen;                 //グレースクリーン
    public GameObject goOverray;

    //大元のオブジェクト
    private GameObject goTmp;                       //ObjGeneratorとかで使う一時変数

    //データテーブル
    private TextAsset taStgCsvFile;                 //データーテーブルのCSVファイル読み込み用

    //テキスト
    public string[,] strSLoadText;                  //選択画面のテキストファイル用ロード用
    /// <summary>
    /// Dialogue table indexed [row, column], filled by setCsvData. ctrlTalk reads these columns: 0
    /// text, 1 first character, 2 face, 3 hand, 4 stand ("1") or icon ("2"), 5 "Next"/"End", 6 jump
    /// row, 7 still, 9–11 second character, face and hand, 12 pause flag, 13 pause seconds.
    /// </summary>
    public string[,] strStgLoadText;                //各ステージのテキストファイル用ロード用
    public string[,] strStgTmpLoadText;
    public string[,] strCommonLoadText;             //共通ファイルロード用
    public string[,] strCommonTmpLoadText;

    //タイピングテキスト要素
    public TypingTextAfter ttTypingText;             //タイピング用クラス変数

    //スタンド立ち絵用アトラス
    public UIAtlas uiaFullBodyChara1;               //スタンド立ち絵用アトラス1
    /// <summary>
    /// Together with uiaFullBodyChara1, these six atlases are picked in setFullBody by the
    /// character number "1" to "6".
    /// </summary>
    public UIAtlas uiaFullBodyChara2;               //スタンド立ち絵用アトラス2
    public UIAtlas uiaFullBodyChara3;               //スタンド立ち絵用アトラス3
    public UIAtlas uiaFullBodyChara4;               //スタンド立ち絵用アトラス4
    public UIAtlas uiaFullBodyChara5;               //スタンド立ち絵用アトラス5
    public UIAtlas uiaFullBodyChara6;               //スタンド立ち絵用アトラス6

    /// <summary>
    /// The window-icon atlases, picked in setIcon by the character number "1" to "6".
    /// </summary>
    public UIAtlas uiaWindowChara1;                 //ウインドウ立ち絵用アトラス1
    public UIAtlas uiaWindowChara2;                 //ウインドウ立ち絵用アトラス2
    public UIAtlas uiaWindowChara3;                 //ウインドウ立ち絵用アトラス3
    public UIAtlas uiaWindowChara4;                 //ウインドウ立ち絵用アトラス4
    public UIAtlas uiaWindowChara5;                 //ウインドウ立ち絵用アトラス5
    public UIAtlas uiaWindowChara6;                 //ウインドウ立ち絵用アトラス6

    //タイピングテキストの文章(ドラッグ＆ドロップ) メッセージウィンドウを使ってるときはいらない
    public GameObject goTyperText;                  //タイピングのテキスト(ドラッグ＆ドロップ)

    //TalkSetTween用の値
    public string strBeforeCharaNum;
    /// <summary>
    /// Second character of the previous row. setChara skips the CharaSet tween for a first
    /// character who was already shown here.
    /// </summary>
    public string strBeforeCharaNumSecond;
    /// <summary>
    /// Mode of the previous first character. If the same character changes from icon "2" to stand
    /// "1", setChara still replays the tween.
    /// </summary>
    public string strBeforeStandOrIconNum;
    /// <summary>
    /// Recomputed for each typed row from whether column 1 is non-empty. The non-typewriter path
    /// keeps the previous row's value.
    /// </summary>
    private bool bFirstCharaActive;                  //１人目のキャラがPrefabにattachしてあればtrue
    /// <summary>
    /// Same as the first-character flag, but taken from column 9.
    /// </summary>
    private bool bSecondCharaActive;                 //２人目のキャラがPrefabにattachしてあればtrue
    /// <summary>
    /// The first pause plays the "TalkSet" tweens with setTweenTag. Every later pause uses
    /// setPlayForwardTweenTag instead.
    /// </summary>
    public bool bScNextTalk;                        //scNextTalkを複数回、呼び出さないようにする用

    /// <summary>
    /// ctrlTalk resets it to 0 after each row's character setup. setFullBody and setIcon may then
    /// raise it to 1.
    /// </summary>
    private int iNameControlFlg;                     //設定した名前と実際の立ち絵名が紛らわしいとき用

    /// <summary>
    /// Name of the still now instantiated. setStill keeps the object when the next row names the
    /// same still, which avoids destroying and reloading it.
    /// </summary>
    private string strStillNameTmp;                  //スチル画像を読み込む度に削除していたら重いので捨て値で保持する用
    /// <summary>
    /// Same caching as the still name, used by setBg.
    /// </summary>
    private string strBgNameTmp;                     //背景画像を読み込む度に削除していたら重いので捨て値で保持する用

    /// <summary>
    /// setFullBody and setIcon store a character's display name here when the row's column 12 is
    /// "1".
    /// </summary>
    private string strTmpKankakuName;                //感嘆符用の名前を一時的にいれとくところ
    /// <summary>
    /// Set when a pause row hides a full-body character. After the wait, scNextTalk shows
    /// goFullBody again and clears the flag.
    /// </summary>
    private bool bKankakuFullBody;                   //感嘆符を直前の代入で行っているかどうか
    /// <summary>
    /// Icon counterpart of the full-body pause flag. scNextTalk re-shows goFaceFullIcon and clears
    /// it.
    /// </summary>
    private bool bKankakuFaceIcon;                   //感嘆符を直前の代入で行っているかどうか

    private string strCharaNumTmp;

    //[EditorSet] タッチイベント
    public GameObject goTap;                        //会話を進めるタッチイベント
    //名前と本文
    public UILabel UilNameRabel;                   //UITEXT

    //背景
    private GameObject goStill;                     //スチル表示
    /// <summary>
    /// Created by setBg under goBottomObj and destroyed by resetBg. goStill works the same way for
    /// stills.
    /// </summary>
    private GameObject goBg;                        //背景

    //スキップ用オブジェクト
    public GameObject goSkip;                       //スキップボタンのあるオブジェクト

    //スチル用LABEL
    public UILabel uilFullLabel;
    
    //演出用オブジェクト
    [SerializeField]
    private GameObject goAllNonActive;
    /// <summary>
    /// goWhiteFadeInOut carries the TweenAlpha that whiteFadeInOut restarts.
    /// </summary>
    [SerializeField]
    private GameObject goWhiteFadeInOut;
    /// <summary>
    /// goFadeIn is the overlay that scFadeIn and scFadeInSpecial switch on before the scene change.
    /// </summary>
    [SerializeField]
    private GameObject goFadeIn;

    //ボタン押した後はもう押せないようにする
    public BtnMng bNextBtnBtm;
    /// <summary>
    /// Latch for setNextScene. Only the first call starts the fade and increments iChallengeStgNum.
    /// </summary>
    public bool bNextBtnUsed;

    //次の話ボタンの有効化
    [SerializeField]
    private GameObject goTitleLogo;
    
    /// <summary>
    /// Hidden by closePopUp.
    /// </summary>
    [SerializeField]
    private GameObject goMenuPopUp;
    
    [SerializeField]
    private GameObject goStgSelectPopUp;
    
    /// <summary>
    /// finishAllEffect shows goBtn together with goTitleLogo.
    /// </summary>
    [SerializeField]
    private GameObject goBtn;
    
    public GameObject goProfile;
    
    public GameObject goGojitudan;

    /// <summary>
    /// Cleared by setEndTalk when the conversation finishes.
    /// </summary>
    public bool bTalkingFlg;                    //アフターストーリー会話中フラグ

    //====================================================================================
    //　private関数
    //------------------------------------------------------------------------------------
    #region 初期化設定
    // Use this for initialization
    void Awake()
    {
        
    }

    /// <summary>
    /// The order matters. Clips must be registered before anything calls _Play by name. The CSV
    /// must be loaded before scFirstTalk reaches ctrlTalk, and goAllNonActive is switched on so
    /// taps are blocked during the lead-in.
    /// </summary>
    void Start ()
    {
        AudioManager.instance._Destroy(enumSoundType.SE, true); 
        // Registers the clips that later code plays by name, such as "button", "cancel" and
        // "start".
        AudioManager.instance._SetData("gallery", enumSoundType.BGM, false, 0.7f, true);
        AudioManager.instance._SetData("clear", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("button", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("stagebgm", enumSoundType.BGM, false, 0.5f, true);
        AudioManager.instance._SetData("start", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("cancel", enumSoundType.SE, false, 0.5f, false);

        // Fills strStgLoadText, which every ctrlTalk call indexes.
        setCsvData();
        // goAllNonActive is the input blocker. touchAvailable, setNextScene and scWhiteFadeInOut
        // switch it off again.
        goAllNonActive.SetActive(true);
        // The coroutine is started by its method name as a string, so renaming scFirstTalk
        // requires changing this string too.
        StartCoroutine("scFirstTalk");
    }

    /// <summary>
    /// Waits two seconds, then shows row 1 with the typewriter on. The conversation always starts
    /// at row 1 and never at row 0.
    /// </summary>
    IEnumerator scFirstTalk()
    {
        yield return new WaitForSeconds(2.0f);
        ctrlTalk(1, true, true);
    }
    #endregion
    #region アフタースト－リー関係メソッド

    /// <summary>
    /// Removes the input blocker that Start switched on.
    /// </summary>
    public void touchAvailable()
    {
        goAllNonActive.SetActive(false);
    }

    /// <summary>
    /// Plays the button sound before the latch check, so repeated taps still make a sound. Only the
    /// first call increments iChallengeStgNum and fades out to the scene named in strArry[0];
    /// setEndTalk passes {"Gallery"}.
    /// </summary>
    public void setNextScene(string[] strArry)
    {
        AudioManager.instance._Play("button");
        if (bNextBtnUsed)
        {
            return;
        }

        goAllNonActive.SetActive(false);
        AppManager.instance.iChallengeStgNum++;
        

        //１枚絵表示
        StartCoroutine("scFadeIn",strArry[0]);
        bNextBtnUsed = true;
    }
           
    /// <summary>
    /// Blocks input, rewinds the TweenAlpha so it replays from its start, and lets scWhiteFadeInOut
    /// lift the block 1.5 seconds later.
    /// </summary>
    void whiteFadeInOut()   
    {
        goAllNonActive.SetActive(true);
        goWhiteFadeInOut.GetComponent<TweenAlpha>().ResetToBeginning();
        goWhiteFadeInOut.GetComponent<TweenAlpha>().enabled = true;
        StartCoroutine("scWhiteFadeInOut");
    }

    IEnumerator scWhiteFadeInOut()
    {
        goWhiteFadeInOut.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        goAllNonActive.SetActive(false);
    }


    /// <summary>
    /// Shows the fade overlay and waits two seconds. It then stores the target name in
    /// AppManager.instance.strLoadScene and switches to the scene named "Load".
    /// </summary>
    IEnumerator scFadeIn(string nextSceneName)
    {
        goFadeIn.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        AppManager.instance.strLoadScene = nextSceneName;
        AppManager.instance.setMoveScene("Load");
    }

    /// <summary>
    /// Like scFadeIn, but waits an extra five seconds first, so the switch happens seven seconds
    /// after the call.
    /// </summary>
    IEnumerator scFadeInSpecial(string nextSceneName)
    {
        yield return new WaitForSeconds(5.0f);
        goFadeIn.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        AppManager.instance.strLoadScene = nextSceneName;
        AppManager.instance.setMoveScene("Load");
    }
    
    /// <summary>
    /// Shows the title logo and the button object.
    /// </summary>
    public void finishAllEffect()
    {
        goTitleLogo.SetActive(true);
        goBtn.SetActive(true);
    }
    #endregion


    #region ポップアップ関係
    /// <summary>
    /// Plays the cancel sound and hides the menu pop-up.
    /// </summary>
    public void closePopUp()
    {
        AudioManager.instance._Play("cancel");
        goMenuPopUp.SetActive(false);
    }
    #endregion

    #region ボタン制御系 ステージ選択画面など タイトルの時もここ
    /// <summary>
    /// Only waits fBtnWait, 0.21 seconds, and does nothing after it.
    /// </summary>
    IEnumerator btnActOn()
    {
        yield return new WaitForSeconds(fBtnWait);
    }

    /// <summary>
    /// int.Parse throws on non-numeric text in strArry[0]. With "3", iChallengeStgNum becomes 3 and
    /// the fade leads to "Game".
    /// </summary>
    public void startStg(string[] strArry)
    {
        AudioManager.instance._Play("start");
        AppManager.instance.iChallengeStgNum = int.Parse(strArry[0]);
        StartCoroutine("scFadeIn", "Game");
    }
    #endregion

    #region GameObject作成 back middle front
    /// <summary>
    /// Instantiates the prefab and parents it under goBottomObj, then drops the reference through
    /// goTmp, so the caller cannot reach the object afterwards.
    /// </summary>
    private void setBottomObj(string strPrefabPath)
    {
        goTmp = MyLib.MyMethod.setInstantiate(strPrefabPath);
        MyLib.MyMethod.setParrent(ref goTmp, ref goBottomObj);
        tmpNull();
    }

    /// <summary>
    /// This overload stores the instance in the caller's field, such as goStill or goBg, so it can
    /// be destroyed later.
    /// </summary>
    private GameObject setBottomObj(string strPrefabPath ,ref GameObject goObj)
    {
        goObj = MyLib.MyMethod.setInstantiate(strPrefabPath);
        MyLib.MyMethod.setParrent(ref goObj, ref goBottomObj);
        return goObj;
    }

    /// <summary>
    /// Same as the one-argument bottom overload, but parents under goMiddleObj.
    /// </summary>
    private void setMiddleObj(string strPrefabPath)
    {
        goTmp = MyLib.MyMethod.setInstantiate(strPrefabPath);
        MyLib.MyMethod.setParrent(ref goTmp, ref goMiddleObj);
        tmpNull();
    }
    /// <summary>
    /// Middle-layer version that keeps the instance in the caller's field.
    /// </summary>
    private GameObject setMiddleObj(string strPrefabPath, ref GameObject goObj)
    {
        goObj = MyLib.MyMethod.setInstantiate(strPrefabPath);
        MyLib.MyMethod.setParrent(ref goObj, ref goMiddleObj);
        return goObj;
    }
    #endregion

    #region 開放処理
    /// <summary>
    /// Clears goTmp after the one-argument setters have parented their object.
    /// </summary>
    private void tmpNull()
    {
        goTmp = null;
    }
    #endregion
    #region CSV関係
    //CSV関係
    #region データテーブルのCSVアクセス
    //データテーブルのCSVデータへのアクセス
    private void setCsvData()
    {
        // Values 1 to 4 pick AfterStory1 to AfterStory4. Any other value, 0 included, falls back
        // to AfterStory1.
        switch (AppManager.instance.iAfterStory)
        {
            case 1:
                taStgCsvFile = Resources.Load("CSV/AfterStory1") as TextAsset;
                break;
            case 2:
                taStgCsvFile = Resources.Load("CSV/AfterStory2") as TextAsset;
                break;
            case 3:
                taStgCsvFile = Resources.Load("CSV/AfterStory3") as TextAsset;
                break;
            case 4:
                taStgCsvFile = Resources.Load("CSV/AfterStory4") as TextAsset;
                break;

            default:
                taStgCsvFile = Resources.Load("CSV/AfterStory1") as TextAsset;
                break;
        }
        // CSVLoad receives the asset by ref. If Resources.Load found nothing, the as cast leaves
        // taStgCsvFile null.
        strStgLoadText = MyLib.MyCSV.CSVLoad(ref taStgCsvFile);
    }
    #endregion

    #region 会話用メソッド
    /// <summary>
    /// Shows row iTalkNo. In typewriter mode, a call made while text is still typing only switches
    /// to fast speed and returns, so a tap first finishes the line and only the next tap advances.
    /// </summary>
    private void ctrlTalk(int iTalkNo, bool bTypeWriterOn, bool bTalkFlg)
    {
        //背景フラグを制御させる
        if (!goMask.activeSelf)
        {
            // The mask is switched on before the row is drawn.
            goMask.SetActive(true);
        }

        if (goAllNotActive.activeSelf)
        {
            goAllNotActive.SetActive(false);
        }

        //会話フラグを制御させる
        if (!goTalkCommon.activeSelf)
        {
            // setStandChara() switches on the window's WindowBack, Tap, FullLabel and NameLabel
            // children and disables the body collider.
            goTalkCommon.SetActive(true);
            setStandChara();
        }
        else if (goTalkCommon.activeSelf)
        {
            // goTap may have been hidden by an earlier pause row, so it is switched back on here.
            goTap.SetActive(true);
        }

        if (bTypeWriterOn)
        {
            // goTyperText is activated before the lookup because GameObject.Find only returns
            // active objects.
            if (ttTypingText == null)
            {
                goTyperText.SetActive(true);
                ttTypingText = GameObject.Find("TyperManager").GetComponent<TypingTextAfter>();
            }

            

            if (!ttTypingText.bAnimeStatus)
            {
                // Clears text left on the full label by a non-typewriter row before new text is
                // typed.
                uilFullLabel.text = string.Empty;
                
                //ここでステートアクセス
                ttTypingText.strMessageText = strStgLoadText[iTalkNo, 0].ToString();

                // An empty column 7 removes any still. A repeated name keeps the current still.
                setStill(strStgLoadText[iTalkNo, 7]);



                //第二身制御
                if (strStgLoadText[iTalkNo, 1] != string.Empty && strStgLoadText[iTalkNo, 1] != null)
                {
                    // A row draws a first character only when column 1 is non-null and non-empty.
                    // Column 9 does the same for the second.
                    bFirstCharaActive = true;
                }
                else
                {
                    bFirstCharaActive = false;
                }

                if (strStgLoadText[iTalkNo, 9] != string.Empty && strStgLoadText[iTalkNo, 9] != null)
                {
                    bSecondCharaActive = true;
                }
                else
                {
                    bSecondCharaActive = false;
                }

                //スタンド or アイコン
                if (bFirstCharaActive)
                {
                    // The first character uses its own mode from column 4. Example: column 1 "2",
                    // column 4 "2" and column 2 "3" give icon mode. setFace then sets
                    // "charawindow02_face03", and setBody and setHand return early.
                    setStandCharaOrFaceIcon(strStgLoadText[iTalkNo, 4], strStgLoadText[iTalkNo, 12]);
                    setChara(strStgLoadText[iTalkNo, 1], strStgLoadText[iTalkNo, 12], strStgLoadText[iTalkNo, 4]);
                    setBody(strStgLoadText[iTalkNo, 1], strStgLoadText[iTalkNo, 4]);
                    setHand(strStgLoadText[iTalkNo, 1], strStgLoadText[iTalkNo, 3], strStgLoadText[iTalkNo, 4]);
                    setFace(strStgLoadText[iTalkNo, 2], strStgLoadText[iTalkNo, 1], strStgLoadText[iTalkNo, 4]);
                }

                if (bSecondCharaActive)
                {
                    // The second character is always drawn in stand mode "1" from columns 9–11.
                    // These calls run after the first character's, so they overwrite the shared
                    // full-body sprites.
                    setStandCharaOrFaceIcon("1", strStgLoadText[iTalkNo, 12]);
                    setCharaSecond(strStgLoadText[iTalkNo, 9], strStgLoadText[iTalkNo, 12], "1");
                    setBody(strStgLoadText[iTalkNo, 9], "1");
                    setHand(strStgLoadText[iTalkNo, 9], strStgLoadText[iTalkNo, 11], "1");
                    setFace(strStgLoadText[iTalkNo, 10], strStgLoadText[iTalkNo, 9], "1");
                }


                //何も表示しないときはFullBodyオフ
                if (!bFirstCharaActive && bSecondCharaActive)
                {
                    // With only a second character, forgetting the first one makes the next
                    // first-character row replay the CharaSet tween.
                    strBeforeCharaNum = null;
                }

                if (!bFirstCharaActive && !bSecondCharaActive)
                {
                    // With no characters at all, both displays are hidden and both remembered
                    // numbers are cleared.
                    goFullBody.SetActive(false);
                    goFaceFullIcon.SetActive(false);
                    strBeforeCharaNum = null;
                    strBeforeCharaNumSecond = null;
                    
                }
            }
            else
            {
                ttTypingText.fIntervalQ = ttTypingText.fFastSpeedText;
                return;
            }
        }
        else
        {
            // This path shows the whole text at once in uilFullLabel, with '@' turned into a line
            // break; "A@B" shows as two lines.
            if (ttTypingText == null)
            {
                goTyperText.SetActive(true);
                ttTypingText = GameObject.Find("TyperManager").GetComponent<TypingTextAfter>();
            }

            // Only the first character is drawn here. Passing string.Empty as mode makes setHand
            // apply the hand, and makes setFace write the window icon sprites, because setFace
            // treats every mode other than "1" as icon.
            setStandCharaOrFaceIcon(strStgLoadText[iTalkNo, 4], strStgLoadText[iTalkNo, 12]);
            setChara(strStgLoadText[iTalkNo, 1], strStgLoadText[iTalkNo, 12], strStgLoadText[iTalkNo, 4]);
            setBody(strStgLoadText[iTalkNo, 1], strStgLoadText[iTalkNo, 4]);
            setHand(strStgLoadText[iTalkNo, 1], strStgLoadText[iTalkNo, 3], string.Empty);
            setFace(strStgLoadText[iTalkNo, 2], strStgLoadText[iTalkNo, 1], string.Empty);

            //手紙のように改行できるように
            uilFullLabel.text = strStgLoadText[iTalkNo, 0].ToString().Replace('@', '\n');
        }
        
        // Resets the name flag only after setFullBody and setIcon have read it for this row.
        iNameControlFlg = 0;

        // On a "Next" row, goTap gets the handler name setNextTalk and the next row as text, so
        // row 5 passes "6".
        if (strStgLoadText[iTalkNo, 5] == "Next" && !ttTypingText.bAnimeStatus)
        {
            // The skip button appears only when AppManager.instance.bkakinSkipBtn is true.
            if (AppManager.instance.bkakinSkipBtn)
            {
                goSkip.SetActive(true);
            }
            
            MyLib.MyMethod.setBm(ref goTap, "setNextTalk", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { (iTalkNo + 1).ToString() },false);
            // A pause row hides the typer and the tap target. The delay is column 13 plus one
            // second, so "2.5" gives 3.5 seconds; float.Parse throws if column 13 is empty or not
            // a number.
            if (strStgLoadText[iTalkNo, 12] == "1")
            {
                goTyperText.SetActive(false);
                goTap.SetActive(false);
                StartCoroutine(scNextTalk(float.Parse(strStgLoadText[iTalkNo, 13]) + 1.0f,iTalkNo));
                // Returning here skips textshow, because scNextTalk calls it itself after the
                // pause.
                return;
            }
            else
            {
                // Typing speed goes back to normal for the new row.
                ttTypingText.fIntervalQ = ttTypingText.fNormalSpeedText;
            }
        }
        else if (strStgLoadText[iTalkNo, 5] == "End" && !ttTypingText.bAnimeStatus)
        {
            // "End" rows always hide the skip button.
            goSkip.SetActive(false);
            // With an empty column 6 the tap ends the conversation, passing the row number and
            // "0". A value in column 6 instead jumps to that row, which lets the table branch.
            if (strStgLoadText[iTalkNo, 6] == string.Empty || strStgLoadText[iTalkNo, 6] == null)
            {
                MyLib.MyMethod.setBm(ref goTap, "setEndTalk", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { iTalkNo.ToString(), "0" },false);
            }
            else
            {
                MyLib.MyMethod.setBm(ref goTap, "setNextTalk", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { strStgLoadText[iTalkNo, 6].ToString() },false);
            }
            ttTypingText.fIntervalQ = ttTypingText.fNormalSpeedText;
        }
        // Every call that did not return earlier reaches this, the non-typewriter path included.
        ttTypingText.textshow();
    }

    /// <summary>
    /// An empty name only removes the current still. A new name destroys the old one and
    /// instantiates "Bg/" + name. Example: still A and then A again keeps one instance; A and then
    /// B replaces it.
    /// </summary>
    private void setStill(string strStillName)
    {
        if (strStillName == null || strStillName == string.Empty)
        {
            resetStill();
            return;
        }

        if (strStillName != strStillNameTmp)
        {
            resetStill();
        }

        if (goStill == null)
        {
            setBottomObj("Bg/" + strStillName, ref goStill);
        }

        // The name is recorded only after the object exists, so the next row can compare against
        // it.
        strStillNameTmp = strStillName;
    }

    /// <summary>
    /// Same caching as setStill, using goBg and strBgNameTmp.
    /// </summary>
    private void setBg(string strBgName)
    {
        if (strBgName == null || strBgName == string.Empty)
        {
            resetBg();
            return;
        }

        if (strBgName != strBgNameTmp)
        {
            resetBg();
        }

        if (goBg == null)
        {
            setBottomObj("Bg/" + strBgName, ref goBg);
        }

        strBgNameTmp = strBgName;
    }

    /// <summary>
    /// Destroys the still and nulls the field, so the next setStill call makes a new one.
    /// </summary>
    private void resetStill()
    {
        Destroy(goStill);
        goStill = null;
    }

    private void resetBg()
    {
        Destroy(goBg);
        goBg = null;
    }

    /// <summary>
    /// Tap handler for "Next" rows and for jumps from "End" rows. A tap while typing only speeds
    /// the text up. Otherwise it parses the row number and shows that row.
    /// </summary>
    private void setNextTalk(string[] strArrArg)
    {
        if (ttTypingText.bAnimeStatus)
        {
            ttTypingText.fIntervalQ = ttTypingText.fFastSpeedText;
            return;
        }

        if (!ttTypingText.bAnimeStatus)
        {
            AudioManager.instance._Play("cancel");
        }

        // int.Parse throws on a non-numeric row number, such as a bad value in column 6.
        int iTalkNo = int.Parse(strArrArg[0]);
        
        ctrlTalk(iTalkNo, true, true);
    }

    /// <summary>
    /// Runs a pause row. It plays the TalkSet tweens, holds typing during fInterbal, resets them,
    /// waits another 0.5 seconds, then brings the characters and the window back and starts typing.
    /// </summary>
    IEnumerator scNextTalk(float fInterbal, int iTalkNo)
    {
        


        //一番初めの一回は逆再生系をしないその他は逆再生
        if (!bScNextTalk)
        {
            // Marks the first pause so later pauses use the play-forward variant.
            MyLib.MyMethod.setTweenTag("TalkSet");
            bScNextTalk = true;
        }
        else if (bScNextTalk)
        {
            MyLib.MyMethod.setPlayForwardTweenTag("TalkSet");
        }

        //タイピングアニメストップフラグ
        ttTypingText.bWaitTalk = true;

        // bWaitTalk, set just above, keeps the typer from running during this wait.
        yield return new WaitForSeconds(fInterbal);


        // The TalkSet tweens are reset before the extra half-second wait.
        MyLib.MyMethod.resetReverseTweenTag("TalkSet");
        yield return new WaitForSeconds(0.5f);

        
        ttTypingText.bWaitTalk = false;
       
        
        // Re-shows the body that setStandCharaOrFaceIcon hid for this pause row.
        if (bKankakuFullBody)
        {
            goFullBody.SetActive(true);
        }

        if (bKankakuFaceIcon)
        {            
            goFaceFullIcon.SetActive(true);        
        }

        // Plays the character tweens so the characters animate back in.
        MyLib.MyMethod.setTweenTag("CharaSet");
        MyLib.MyMethod.setTweenTag("CharaIconSet");

        //会話制御
        goTyperText.SetActive(true);
        goTap.SetActive(true);
        goTalkCommon.SetActive(true);
        ttTypingText.fIntervalQ = ttTypingText.fNormalSpeedText;

        // Typing starts only now, after the pause. The two flags are cleared afterwards so they do
        // not carry into the next row.
        ttTypingText.textshow();
        bKankakuFaceIcon = false;
        bKankakuFullBody = false;
    }

    /// <summary>
    /// Tap handler for "End" rows. The first tap while typing only speeds up and sets bHighSpeed,
    /// and a later tap ends the conversation. resetAllTalk must run before ttTypingText is set to
    /// null, because it writes through that reference.
    /// </summary>
    private void setEndTalk(string[] strArrArg)
    {
        

        if (ttTypingText.bAnimeStatus)
        {
            ttTypingText.fIntervalQ = ttTypingText.fFastSpeedText;
            ttTypingText.bHighSpeed = true;
            return;

        }

        resetAllTalk();
        AudioManager.instance._Play("cancel");
        setInitTalk();
        goTyperText.SetActive(false);
        // Clearing the reference makes the next ctrlTalk call look up TyperManager again.
        ttTypingText = null;

        //会話終わったフラグ
        InitFirstSeconFlg();
        bTalkingFlg = false;

        // Story 4 shows the event still under goMiddleObj and changes scene seven seconds later
        // through scFadeInSpecial. That path skips setNextScene, so iChallengeStgNum is not
        // incremented.
        if (AppManager.instance.iAfterStory == 4)
        {
            setMiddleObj("still/event_gojitu");
            Resources.UnloadUnusedAssets();
            StartCoroutine("scFadeInSpecial", "Gallery");
        }
        else
        {
            // Every other story fades straight to the gallery, and setNextScene increments
            // iChallengeStgNum.
            setNextScene(new string[] { "Gallery" });
            Resources.UnloadUnusedAssets();
        }
    }
    #endregion

    #region ユニーク演出用メソッド

    #region 画面タッチ時にスタンド表示するためのメソッド
    /// <summary>
    /// Shows one character standing with defaults: hand "1", face "1" and no pause flag. It enables
    /// the body's BoxCollider, gives goFullBody the handler name setCharaTap with the character
    /// number, plays CharaSet and turns the TalkSet tag off.
    /// </summary>
    private void setStandChara(string strCharaNum)
    {
        goFullBody.SetActive(true);
        goFaceFullIcon.SetActive(false);
        setChara(strCharaNum, string.Empty, "1");
        setBody(strCharaNum,"1");
        setHand(strCharaNum,"1","1");
        setFace("1",strCharaNum,"1");

        goFullBody.GetComponent<BoxCollider>().enabled = true;
        MyLib.MyMethod.setBm(ref goFullBody,"setCharaTap", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { strCharaNum },false);
        goTalkCommon.SetActive(true);
        MyLib.MyMethod.setTweenTag("CharaSet");
        MyLib.MyMethod.setOffTag("TalkSet");
    }
    #endregion

    #region キャラクター制御用メソッド
    /// <summary>
    /// Assigns the first character's atlases and may play the CharaSet tween. A stand row with a
    /// new character plays it unless that character was the previous second one. Example: before
    /// "1", second "3", now "2" plays it; now "3" does not.
    /// </summary>
    private void setChara(string strCharaNum, string strKankakuNum, string strStandOrIconNum)
    {
        //◆条件分岐
        if (strCharaNum == string.Empty || strCharaNum == null)
        {
            // An empty character number clears all seven atlases and returns without updating the
            // remembered numbers.
            goFullBody.GetComponent<UISprite>().atlas = null;
            goFace.GetComponent<UISprite>().atlas = null;
            goFaceIcon.GetComponent<UISprite>().atlas = null;
            goFaceFullIcon.GetComponent<UISprite>().atlas = null;
            goEye.GetComponent<UISprite>().atlas = null;
            goEyeIcon.GetComponent<UISprite>().atlas = null;
            goHand.GetComponent<UISprite>().atlas = null;
            return;
        }
        else
        {
            if (strBeforeCharaNum != strCharaNum && strStandOrIconNum == "1")
            {
                if (strCharaNum != strBeforeCharaNumSecond)
                {
                    MyLib.MyMethod.setTweenTag("CharaSet");
                }
            }
            else if (strBeforeCharaNum == strCharaNum && strBeforeStandOrIconNum == "2" && strStandOrIconNum == "1")
            {
                MyLib.MyMethod.setTweenTag("CharaSet");
            }

            if (strStandOrIconNum == "1")
            {
                // Mode "1" fills the full-body atlases and mode "2" the window atlases. Any other
                // mode assigns no atlas.
                setFullBody(strCharaNum, strKankakuNum);
            }
            else if (strStandOrIconNum == "2")
            {                
                setIcon(strCharaNum, strKankakuNum);
            }
            
        }
        
        // Remembered for the next row's tween comparison.
        strBeforeCharaNum = strCharaNum;
        strBeforeStandOrIconNum = strStandOrIconNum;
    }

    /// <summary>
    /// Second-character variant of setChara without the tween logic. It records the number so
    /// setChara can tell the character is already shown.
    /// </summary>
    private void setCharaSecond(string strCharaNum, string strKankakuNum, string strStandOrIconNum)
    {
        //◆条件分岐
        if (strCharaNum == string.Empty || strCharaNum == null)
        {
            goFullBody.GetComponent<UISprite>().atlas = null;
            goFace.GetComponent<UISprite>().atlas = null;
            goFaceIcon.GetComponent<UISprite>().atlas = null;
            goFaceFullIcon.GetComponent<UISprite>().atlas = null;
            goEye.GetComponent<UISprite>().atlas = null;
            goEyeIcon.GetComponent<UISprite>().atlas = null;
            goHand.GetComponent<UISprite>().atlas = null;
            return;
        }
        else
        {
            if (strStandOrIconNum == "1")
            {
                setFullBody(strCharaNum, strKankakuNum);
            }
            else if (strStandOrIconNum == "2")
            {                
                setIcon(strCharaNum, strKankakuNum);
            }            
        }

        strBeforeCharaNumSecond = strCharaNum;
    }
    #endregion

    #region ユニーク演出用制御メソッド

    #region 顔用メソッド 瞬き用
    /// <summary>
    /// Pads one-digit faces with a zero, so face "3" with character "2" in stand mode gives
    /// "chara02_face03". Longer face numbers are used as given. An empty face clears only goFace,
    /// even in icon mode.
    /// </summary>
    private void setFace(string strFaceNum,string strCharaNum,string strStandOrIcon)
    {
        if (strFaceNum == string.Empty || strFaceNum == null)
        {
            goFace.GetComponent<UISprite>().spriteName = string.Empty;
        }
        else
        {
            if (strFaceNum.Length == 1)
            {
                strFaceNum = "0" + strFaceNum;
            }
            
            if (strStandOrIcon == "1")
            {
                goFace.GetComponent<UISprite>().spriteName = "chara0" + strCharaNum + "_face" + strFaceNum;
            }
            else
            {
                goFaceIcon.GetComponent<UISprite>().spriteName = "charawindow0" + strCharaNum + "_face" + strFaceNum; 
                goFaceFullIcon.GetComponent<UISprite>().spriteName = "charawindow0" + strCharaNum;
            }
            
            
        }
    }
    #endregion

    #region アイコンとスタンドの制御 スチル演出との連携も
    /// <summary>
    /// Decides which of the body and the window icon are visible. Pause rows (flag "1") hide both
    /// and set the matching pause flag for scNextTalk. An empty mode hides both, and any value
    /// other than "1" or "2" changes nothing.
    /// </summary>
    private void setStandCharaOrFaceIcon(string strStandOrIcon, string strKankakuFlg)
    {
        if (strStandOrIcon == null || strStandOrIcon == string.Empty)
        {
            goFullBody.SetActive(false);
            goFaceFullIcon.SetActive(false);
        }
        else
        {
            switch (strStandOrIcon)
            {
                case "1":
                    if (strKankakuFlg == "1")
                    {
                        goFullBody.SetActive(false);
                        goFaceFullIcon.SetActive(false);
                        bKankakuFullBody = true;
                    }
                    else
                    {
                        // In stand mode the window icon stays visible only while both characters
                        // are present.
                        if (bFirstCharaActive && bSecondCharaActive)
                        {
                            goFullBody.SetActive(true);
                            goFaceFullIcon.SetActive(true);
                        }
                        else
                        {
                            goFullBody.SetActive(true);
                            goFaceFullIcon.SetActive(false);
                        }
                    }
                    break;

                case "2":
                    if (strKankakuFlg == "1")
                    {
                        goFullBody.SetActive(false);
                        goFaceFullIcon.SetActive(false);
                        bKankakuFaceIcon = true;
                    }
                    else
                    {
                        if (bFirstCharaActive && bSecondCharaActive)
                        {
                            goFullBody.SetActive(true);
                            goFaceFullIcon.SetActive(true);
                            // With two characters in icon mode, both displays stay on and the
                            // atlas clearing below is skipped.
                            return;
                        }
                        else if (bFirstCharaActive && !bSecondCharaActive)
                        {
                            // With only the first character, the full-body atlases are cleared so
                            // sprites left by earlier stand rows cannot show.
                            goFullBody.GetComponent<UISprite>().atlas = null;
                            goFace.GetComponent<UISprite>().atlas = null;
                            goEye.GetComponent<UISprite>().atlas = null;
                            goHand.GetComponent<UISprite>().atlas = null;
                        }
                        goFullBody.SetActive(false);
                        goFaceFullIcon.SetActive(true);

                        
                    }
                    break;

                default:
                    break;
            }
        }
    }
    #endregion

    #region 体用メソッド
    /// <summary>
    /// Mode "2" returns and leaves the previous body sprite in place. An empty mode clears the
    /// body, and mode "1" sets "chara0" + character, such as "chara04". Any other value changes
    /// nothing.
    /// </summary>
    private void setBody(string strCharaNum, string strStandOrIcon)
    {
        if (strStandOrIcon == "2")
        {
            return;
        }
        
        if (strStandOrIcon == string.Empty || strStandOrIcon == null)
        {
            goFullBody.GetComponent<UISprite>().spriteName = string.Empty;
        }
        else
        {
            if (strStandOrIcon == "1")
            {
                goFullBody.GetComponent<UISprite>().spriteName = "chara0" + strCharaNum;
            }
        }
    }
    #endregion

    #region 手用メソッド 6番の時はなしに
    /// <summary>
    /// Mode "2" returns early. An empty hand defaults to "_hand1", and hand "6" shows no hand.
    /// Otherwise character "2" with hand "3" gives "chara02_hand3".
    /// </summary>
    private void setHand(string strCharaNum, string strHandNum,string strStandOrIcon)
    {
        if (strStandOrIcon == "2")
        {
            return;
        }

        if (strHandNum == string.Empty || strHandNum == null)
        {
            goHand.GetComponent<UISprite>().spriteName = "chara0" + strCharaNum + "_hand1";
        }
        else
        {            
            if (strHandNum == "6")
            {
                goHand.GetComponent<UISprite>().spriteName = string.Empty;
            }
            else
            {
                goHand.GetComponent<UISprite>().spriteName = "chara0" + strCharaNum + "_hand" + strHandNum;
            }
        }
    }
    #endregion

    /// <summary>
    /// Clears the typer's text, length and state flags so the next conversation starts fresh.
    /// </summary>
    private void resetAllTalk()
    {
        ttTypingText.strMessageText = string.Empty;
        ttTypingText.strViewText = string.Empty;
        ttTypingText.iTextQLen = 0;
        ttTypingText.bAnimeStatus = false;
        ttTypingText.bAnimeStatusFirstLoad = false;
        ttTypingText.bHighSpeed = false;
        ttTypingText.bNormalSpeed = false;
        ttTypingText.bAnimeStart = false;

    }
    #endregion

    #region キャラ制御系メソッド
    /// <summary>
    /// Points the body, face, eye and hand sprites at the character's atlas and turns the full
    /// label white. Numbers outside "1" to "6" change nothing. On pause rows, characters 1, 2 and 5
    /// store a display name in strTmpKankakuName.
    /// </summary>
    private void setFullBody(string strCharaNum, string strKankakuNum)
    {
        switch (strCharaNum)
        {
            case "1":
                uilFullLabel.color = new Color32(255, 255, 255, 255);
                goFullBody.GetComponent<UISprite>().atlas = uiaFullBodyChara1;
                goFace.GetComponent<UISprite>().atlas = uiaFullBodyChara1;
                goEye.GetComponent<UISprite>().atlas = uiaFullBodyChara1;
                goHand.GetComponent<UISprite>().atlas = uiaFullBodyChara1;

                if (strKankakuNum == "1")
                {
                    strTmpKankakuName = "内海 千夏";
                }
                else
                {
                    // For characters 1 and 2 the flag stays 0 only when both characters are active
                    // and it was already 0; in every other case it becomes 1.
                    if (!(bFirstCharaActive && bSecondCharaActive && iNameControlFlg == 0))
                    {
                        iNameControlFlg = 1;
                    }
                }

                break;
            
            case "2":
                uilFullLabel.color = new Color32(255, 255, 255, 255);
                goFullBody.GetComponent<UISprite>().atlas = uiaFullBodyChara2;
                goFace.GetComponent<UISprite>().atlas = uiaFullBodyChara2;
                goEye.GetComponent<UISprite>().atlas = uiaFullBodyChara2;
                goHand.GetComponent<UISprite>().atlas = uiaFullBodyChara2;
                if (strKankakuNum == "1")
                {
                    strTmpKankakuName = "土御門 麗香";
                }
                else
                {
                    if (!(bFirstCharaActive && bSecondCharaActive && iNameControlFlg == 0))
                    {
                        iNameControlFlg = 1;
                    }
                }
                break;

            case "3":
                uilFullLabel.color = new Color32(255, 255, 255, 255);
                goFullBody.GetComponent<UISprite>().atlas = uiaFullBodyChara3;
                goFace.GetComponent<UISprite>().atlas = uiaFullBodyChara3;
                goEye.GetComponent<UISprite>().atlas = uiaFullBodyChara3;
                goHand.GetComponent<UISprite>().atlas = uiaFullBodyChara3;
                if (strKankakuNum != "1")
                {
                    // For characters 3 to 6 the test compares against 1, so outside pause rows the
                    // flag always ends up 1.
                    if (!(bFirstCharaActive && bSecondCharaActive && iNameControlFlg == 1))
                    {
                        iNameControlFlg = 1;
                    }
                }
                
                break;

            case "4":
                uilFullLabel.color = new Color32(255, 255, 255, 255);
                goFullBody.GetComponent<UISprite>().atlas = uiaFullBodyChara4;
                goFace.GetComponent<UISprite>().atlas = uiaFullBodyChara4;
                goEye.GetComponent<UISprite>().atlas = uiaFullBodyChara4;
                goHand.GetComponent<UISprite>().atlas = uiaFullBodyChara4;
                if (strKankakuNum != "1")
                {
                    if (!(bFirstCharaActive && bSecondCharaActive && iNameControlFlg == 1))
                    {
                        iNameControlFlg = 1;
                    }
                }
                
                break;

            case "5":
                uilFullLabel.color = new Color32(255, 255, 255, 255);
                goFullBody.GetComponent<UISprite>().atlas = uiaFullBodyChara5;
                goFace.GetComponent<UISprite>().atlas = uiaFullBodyChara5;
                goEye.GetComponent<UISprite>().atlas = uiaFullBodyChara5;
                goHand.GetComponent<UISprite>().atlas = uiaFullBodyChara5;                
                if (strKankakuNum == "1")
                {
                    strTmpKankakuName = "穴作";
                }
                else
                {
                    if (!(bFirstCharaActive && bSecondCharaActive && iNameControlFlg == 1))
                    {
                        iNameControlFlg = 1;
                    }
                }                
                break;

            case "6":
                uilFullLabel.color = new Color32(255, 255, 255, 255);
                goFullBody.GetComponent<UISprite>().atlas = uiaFullBodyChara6;
                goFace.GetComponent<UISprite>().atlas = uiaFullBodyChara6;
                goEye.GetComponent<UISprite>().atlas = uiaFullBodyChara6;
                goHand.GetComponent<UISprite>().atlas = uiaFullBodyChara6;
                if (strKankakuNum != "1")
                {
                    if (!(bFirstCharaActive && bSecondCharaActive && iNameControlFlg == 1))
                    {
                        iNameControlFlg = 1;
                    }
                }
                break;

            default:
                break;
        }

        // Blink frames are set only if the body is visible or hidden for a pause. Character "4"
        // gets frame "chara04_eye_1" and the animation prefix "chara04_eye_".
        if (goFullBody.activeSelf || bKankakuFullBody)
        {
            goEye.GetComponent<UISprite>().spriteName = "chara0" + strCharaNum + "_eye_1";
            goEye.GetComponent<UISpriteAnimation>().namePrefix = "chara0" + strCharaNum + "_eye_";
        }
    }

    /// <summary>
    /// Window-icon counterpart of setFullBody, filling the face icon, icon base and icon eye
    /// atlases. On pause rows, characters 1, 2, 4 and 5 store a display name. Characters 3 and 5
    /// never change iNameControlFlg, and the others always leave it at 1 outside pause rows.
    /// </summary>
    private void setIcon(string strCharaNum, string strKankakuNum)
    {
        switch (strCharaNum)
        {
            case "1":
                uilFullLabel.color = new Color32(255, 255, 255, 255);
                goFaceIcon.GetComponent<UISprite>().atlas = uiaWindowChara1;
                goFaceFullIcon.GetComponent<UISprite>().atlas = uiaWindowChara1;
                goEyeIcon.GetComponent<UISprite>().atlas = uiaWindowChara1;
                if (strKankakuNum == "1")
                {
                    strTmpKankakuName = "内海 千夏";
                }
                else
                {
                    if (!(bFirstCharaActive && bSecondCharaActive && iNameControlFlg == 1))
                    {
                        iNameControlFlg = 1;
                    }
                }
                break;

            case "2":
                uilFullLabel.color = new Color32(255, 255, 255, 255);
                goFaceIcon.GetComponent<UISprite>().atlas = uiaWindowChara2;
                goFaceFullIcon.GetComponent<UISprite>().atlas = uiaWindowChara2;
                goEyeIcon.GetComponent<UISprite>().atlas = uiaWindowChara2;
                if (strKankakuNum == "1")
                {
                    strTmpKankakuName = "土御門 麗香";
                }
                else
                {
                    if (!(bFirstCharaActive && bSecondCharaActive && iNameControlFlg == 1))
                    {
                        iNameControlFlg = 1;
                    }
                }

                break;

            case "3":
                uilFullLabel.color = new Color32(255, 255, 255, 255);
                goFaceIcon.GetComponent<UISprite>().atlas = uiaWindowChara3;
                goFaceFullIcon.GetComponent<UISprite>().atlas = uiaWindowChara3;
                goEyeIcon.GetComponent<UISprite>().atlas = uiaWindowChara3;
                break;

            case "4":
                uilFullLabel.color = new Color32(255, 255, 255, 255);
                goFaceIcon.GetComponent<UISprite>().atlas = uiaWindowChara4;
                goFaceFullIcon.GetComponent<UISprite>().atlas = uiaWindowChara4;
                goEyeIcon.GetComponent<UISprite>().atlas = uiaWindowChara4;
                if (strKankakuNum == "1")
                {
                    strTmpKankakuName = "霧島 小枝";
                }
                else
                {
                    if (!(bFirstCharaActive && bSecondCharaActive && iNameControlFlg == 1))
                    {
                        iNameControlFlg = 1;
                    }
                }
                
                break;

            

            case "5":
                uilFullLabel.color = new Color32(255, 255, 255, 255);
                goFaceIcon.GetComponent<UISprite>().atlas = uiaWindowChara5;
                goFaceFullIcon.GetComponent<UISprite>().atlas = uiaWindowChara5;
                goEyeIcon.GetComponent<UISprite>().atlas = uiaWindowChara5;
                if (strKankakuNum == "1")
                {
                    strTmpKankakuName = "穴作";
                }
                break;

            case "6":
                uilFullLabel.color = new Color32(255, 255, 255, 255);
                goFaceIcon.GetComponent<UISprite>().atlas = uiaWindowChara6;
                goFaceFullIcon.GetComponent<UISprite>().atlas = uiaWindowChara6;
                goEyeIcon.GetComponent<UISprite>().atlas = uiaWindowChara6;
                if (strKankakuNum != "1")
                {
                    if (!(bFirstCharaActive && bSecondCharaActive && iNameControlFlg == 1))
                    {
                        iNameControlFlg = 1;
                    }
                }
                break;

            

            default:
                break;
        }

        // Same blink setup as the full body, using the "charawindow0" prefix.
        if (goFaceFullIcon.activeSelf || bKankakuFaceIcon)
        {
            goEyeIcon.GetComponent<UISprite>().spriteName = "charawindow0" + strCharaNum + "_eye_1";
            goEyeIcon.GetComponent<UISpriteAnimation>().namePrefix = "charawindow0" + strCharaNum + "_eye_";
        }
    }
    #endregion

    /// <summary>
    /// Clears the presence flags and remembered numbers, so the next conversation treats every
    /// character as new and replays CharaSet.
    /// </summary>
    private void InitFirstSeconFlg()
    {
        bFirstCharaActive = false;
        bSecondCharaActive = false;
        strBeforeCharaNum = null;
        strBeforeCharaNumSecond = null;
    }
    #endregion

    #region リプレイ関係

    #region 会話会話終了時
    /// <summary>
    /// Hides the talk window and the mask at the end of a conversation.
    /// </summary>
    private void setInitTalk()
    {
        //テキストウィンドウ等のフラグ変更
        goTalkCommon.SetActive(false);
        goMask.SetActive(false);
    }

    /// <summary>
    /// Hides the window but switches its four children back on, so a later activation shows them.
    /// It also disables the body collider that setStandChara(string) enabled. FindChild returns
    /// null for a missing child, which makes the SetActive call throw.
    /// </summary>
    private void resetStandChara()
    {
        //ウインドウ等のフラグ変更
        goTalkCommon.SetActive(false);
        goTalkCommon.transform.FindChild("WindowBack").gameObject.SetActive(true);
        goTalkCommon.transform.FindChild("Tap").gameObject.SetActive(true);
        goTalkCommon.transform.FindChild("FullLabel").gameObject.SetActive(true);
        goTalkCommon.transform.FindChild("NameLabel").gameObject.SetActive(true);

        goFullBody.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Shows the window with its four named children. It disables the body's BoxCollider, undoing
    /// what setStandChara(string) enabled.
    /// </summary>
    private void setStandChara()
    {
        //ウインドウ等のフラグ変更
        goTalkCommon.SetActive(true);
        goTalkCommon.transform.FindChild("WindowBack").gameObject.SetActive(true);
        goTalkCommon.transform.FindChild("Tap").gameObject.SetActive(true);
        goTalkCommon.transform.FindChild("FullLabel").gameObject.SetActive(true);
        goTalkCommon.transform.FindChild("NameLabel").gameObject.SetActive(true);

        goFullBody.GetComponent<BoxCollider>().enabled = false;
    }
    #endregion
    #endregion
    #endregion
}
