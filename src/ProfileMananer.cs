/*
 * Runs one character-profile conversation scene: it loads a talk table from a CSV resource chosen
 * by AppManager.instance.iProfileNum and plays it one row at a time through a typewriter text
 * component. Start registers the sounds and loads the table, then scFirstTalk shows the profile
 * background and opens row 1 through ctrlTalk. Each ctrlTalk call sets the still, the one or two
 * speakers' body or icon sprites, face, hand and name label from the row's columns. It then binds
 * the tap object to setNextTalk or setEndTalk with the next row number, so the conversation moves
 * forward one tap at a time. Rows flagged for a pause are delayed by the scNextTalk coroutine, and
 * setEndTalk clears the talk state and fades to the Gallery scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyLib;

/// <summary>
/// Speaker state is shared across calls: the "before" strings, the two active-speaker flags,
/// iNameControlFlg and the deferred-display flags are written by one row's ctrlTalk and read by the
/// next row or by scNextTalk.
/// </summary>
public class ProfileMananer : MonoBehaviour
{
    // - 対象オブジェクト
    // - 上から
    public GameObject goTopObj;

    // - 下から
    public GameObject goBottomObj;

    // - 中間
    public GameObject goMiddleObj;

    public GameObject goAllNotActive;
    public GameObject goMask;
    public GameObject goTalkCommon;
    public GameObject goFullBody;
    public GameObject goFace;
    public GameObject goFaceIcon;
    public GameObject goFaceFullIcon;
    public GameObject goEye;
    public GameObject goEyeIcon;
    public GameObject goHand;
    public GameObject goGrayScreen;
    public GameObject goOverray;

    // - 一時格納
    private GameObject goTmp;
    /// <summary>
    /// After setCsvData, strStgLoadText holds the parsed table, indexed [row, column]. Per row,
    /// ctrlTalk reads column 0 as the message, 1/2/3 as the first speaker's character, face and
    /// hand, 4 as stand-or-icon, 5 as "Next" or "End", 6 as an end jump row, 7 as the still,
    /// 9/10/11 as the second speaker, 12 as the pause flag and 13 as the pause seconds.
    /// </summary>
    private TextAsset taStgCsvFile; // CSVファイル格納領域
    public string[,] strSLoadText; // CSVファイル名格納領域

    // -
    public string[,] strStgLoadText; //ステージ用ステキストの位置の領域
    public string[,] strStgTmpLoadText;

    public string[,] strCommonLoadText; //共通ステテキストの位置の領域
    public string[,] strCommonTmpLoadText;
    public TypingTextProfile ttTypingText; // タイピング用クラス
    public UIAtlas uiaFullBodyChara1;
    public UIAtlas uiaFullBodyChara2;
    public UIAtlas uiaFullBodyChara3;
    public UIAtlas uiaFullBodyChara4;
    public UIAtlas uiaFullBodyChara5;
    public UIAtlas uiaFullBodyChara6;

    // - 表情
    public UIAtlas uiaWindowChara1;
    public UIAtlas uiaWindowChara2;
    public UIAtlas uiaWindowChara3;
    public UIAtlas uiaWindowChara4;
    public UIAtlas uiaWindowChara5;
    public UIAtlas uiaWindowChara6;
    public GameObject goTyperText;

    // - 比較
    public string strBeforeCharaNum; //全身否か //話すキャラ//表情/何もしない/全身スタンド/アイコン
    /// <summary>
    /// Second speaker's character from the previous row, written by setCharaSecond; setChara skips
    /// the entry tween when the new first speaker was already on screen as the second.
    /// </summary>
    public string strBeforeCharaNumSecond;
    /// <summary>
    /// Previous row's stand-or-icon value; together with an unchanged character, a move from "2" to
    /// "1" still replays the entry tween.
    /// </summary>
    public string strBeforeStandOrIconNum;
    /// <summary>
    /// Both flags are set in ctrlTalk from whether columns 1 and 9 are non-empty, before any sprite
    /// calls, because setStandCharaOrFaceIcon and the name logic read them.
    /// </summary>
    private bool bFirstCharaActive;
    private bool bSecondCharaActive;
    /// <summary>
    /// False until the first paused row runs scNextTalk; from then on the "TalkSet" tween is played
    /// forward instead of being started fresh.
    /// </summary>
    public bool bScNextTalk;
    /// <summary>
    /// Reset to 0 at the end of each ctrlTalk. With two speakers, the first one's setFullBody,
    /// setIcon or setNameLabel writes the name and sets it to 1, so the second speaker leaves the
    /// label alone.
    /// </summary>
    private int iNameControlFlg; //2人いるときの名前非表示処理に使用する、初めて1回目で、2回めはスルー

    /// <summary>
    /// Last still name that was instantiated; setStill compares against it to avoid rebuilding the
    /// same still on every row.
    /// </summary>
    private string strStillNameTmp;
    private string strBgNameTmp;
    /// <summary>
    /// Name saved by setFullBody or setIcon when the row is paused; the label is blank until
    /// scNextTalk writes it.
    /// </summary>
    private string strTmpKankakuName;
    /// <summary>
    /// Set by setStandCharaOrFaceIcon when a paused row hides the body or icon; scNextTalk shows
    /// that object after the pause and clears both flags.
    /// </summary>
    private bool bKankakuFullBody;
    private bool bKankakuFaceIcon;
    public GameObject goTap;

    public UILabel UilNameRabel;

    // - 一時格納
    private GameObject goStill;
    private GameObject goBg;
    public GameObject goSkip;
    public UILabel uilFullLabel;
    /// <summary>
    /// goAllNonActive is a different object from goAllNotActive: Start turns it on, and
    /// touchAvailable or setNextScene turn it off.
    /// </summary>
    [SerializeField]
    private GameObject goAllNonActive;
    [SerializeField]
    private GameObject goWhiteFadeInOut;
    [SerializeField]
    private GameObject goFadeIn;
    /// <summary>
    /// Set once a scene change has started so further calls to setNextScene return early; it is
    /// never reset here, because the scene is left.
    /// </summary>
    public BtnMng bNextBtnBtm;
    public bool bNextBtnUsed;
    [SerializeField]
    private GameObject goTitleLogo;
    [SerializeField]
    private GameObject goMenuPopUp;
    [SerializeField]
    private GameObject goStgSelectPopUp;
    [SerializeField]
    private float fBtnWait = 0.21f;
    [SerializeField]
    private GameObject goBtn;
    public GameObject goProfile;
    public GameObject goGojitudan;
    public bool bTalkingFlg;

    private void Awake()
    {
    }

    // - 最初に読み込む
    private void Start()
    {
        // - BGM,SEを破壊
        AudioManager.instance._Destroy(enumSoundType.SE, true);
        // AudioManager entries are registered by name here, and _Play later refers to them by the
        // same strings ("button", "start", "cancel").
        AudioManager.instance._SetData("gallery", enumSoundType.BGM, false, 0.7f, true);

        // - SEをリストに登録する
        AudioManager.instance._SetData("clear", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("button", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("stagebgm", enumSoundType.BGM, false, 0.5f, true);
        AudioManager.instance._SetData("start", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("cancel", enumSoundType.SE, false, 0.5f, false);

        // - データの読み込み
        setCsvData();
        // The table must be loaded before scFirstTalk reaches ctrlTalk, which indexes
        // strStgLoadText right away.
        goAllNonActive.SetActive(true);
        StartCoroutine("scFirstTalk");
    }

    // - 初回トーク
    private IEnumerator scFirstTalk()
    {
        // The background prefab path uses iProfileNum directly, e.g. 3 gives "Bg/ProfileBg3". It
        // is parented under goBottomObj and kept in goBg.
        setBottomObj("Bg/ProfileBg" + AppManager.instance.iProfileNum, ref goBg);
        yield return new WaitForSeconds(3.0f);
        // After the 3 s wait the "monsyou" child under the background's "read" child is shown; 2 s
        // later the conversation opens at row 1 with the typewriter on.
        goTmp = goBg.transform.FindChild("read").gameObject;
        goTmp.transform.FindChild("monsyou").gameObject.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        ctrlTalk(1, true, true);
    }

    /// <summary>
    /// Turns off the object that Start switched on.
    /// </summary>
    public void touchAvailable()
    {
        goAllNonActive.SetActive(false);
    }

    // - 次のシーンへ
    public void setNextScene(string[] strArry)
    {
        // The button sound plays even when the guard below then returns, so a repeated press still
        // sounds.
        AudioManager.instance._Play("button");
        if (bNextBtnUsed)
        {
            return;
        }
        goAllNonActive.SetActive(false);
        // The challenge stage counter goes up by one on every accepted call, including the end of
        // the conversation through setEndTalk.
        AppManager.instance.iChallengeStgNum++;
        StartCoroutine("scFadeIn", strArry[0]);
        bNextBtnUsed = true;
    }

    private void whiteFadeInOut()
    {
        goAllNonActive.SetActive(true);
        goWhiteFadeInOut.GetComponent<TweenAlpha>().ResetToBeginning();
        goWhiteFadeInOut.GetComponent<TweenAlpha>().enabled = true;
        StartCoroutine("scWhiteFadeInOut");
    }

    private IEnumerator scWhiteFadeInOut()
    {
        goWhiteFadeInOut.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        goAllNonActive.SetActive(false);
    }

    /// <summary>
    /// Shows the fade object, waits 2 s, then stores the wanted scene in AppManager and moves to
    /// the "Load" scene, which reads strLoadScene.
    /// </summary>
    private IEnumerator scFadeIn(string nextSceneName)
    {
        goFadeIn.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        AppManager.instance.strLoadScene = nextSceneName;
        AppManager.instance.setMoveScene("Load");
    }

    private IEnumerator scFadeInSpecial(string nextSceneName)
    {
        yield return new WaitForSeconds(5.0f);
        goFadeIn.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        AppManager.instance.strLoadScene = nextSceneName;
        AppManager.instance.setMoveScene("Load");
    }

    public void finishAllEffect()
    {
        goTitleLogo.SetActive(true);
        goBtn.SetActive(true);
    }

    public void closePopUp()
    {
        AudioManager.instance._Play("cancel");
        goMenuPopUp.SetActive(false);
    }

    private IEnumerator btnActOn()
    {
        yield return new WaitForSeconds(fBtnWait);
    }

    /// <summary>
    /// Sets the stage number parsed from the first argument (e.g. "4" gives 4) and fades to the
    /// "Game" scene; int.Parse throws on a non-numeric string.
    /// </summary>
    public void startStg(string[] strArry)
    {
        AudioManager.instance._Play("start");
        AppManager.instance.iChallengeStgNum = int.Parse(strArry[0]);
        StartCoroutine("scFadeIn", "Game");
    }

    // - Bottomにプレハブを生成
    private void setBottomObj(string strPrefabPath)
    {
        goTmp = MyMethod.setInstantiate(strPrefabPath);
        MyMethod.setParrent(ref goTmp, ref goBottomObj);
        tmpNull();
    }

    /// <summary>
    /// Instantiates the prefab at the path, parents it under goBottomObj, and both stores it in the
    /// ref argument and returns it.
    /// </summary>
    private GameObject setBottomObj(string strPrefabPath, ref GameObject goObj)
    {
        goObj = MyMethod.setInstantiate(strPrefabPath);
        MyMethod.setParrent(ref goObj, ref goBottomObj);
        return goObj;
    }

    // - Middleにプレハブを生成
    private void setMiddleObj(string strPrefabPath)
    {
        goTmp = MyMethod.setInstantiate(strPrefabPath);
        MyMethod.setParrent(ref goTmp, ref goMiddleObj);
        tmpNull();
    }

    private GameObject setMiddleObj(string strPrefabPath, ref GameObject goObj)
    {
        goObj = MyMethod.setInstantiate(strPrefabPath);
        MyMethod.setParrent(ref goObj, ref goMiddleObj);
        return goObj;
    }

    // - tmpを空にする
    private void tmpNull()
    {
        goTmp = null;
    }

    // - CSVデータを読み込んでロードテキストに格納
    private void setCsvData()
    {
        // Profile numbers 1 to 6 pick "CSV/ProfileN".
        switch (AppManager.instance.iProfileNum)
        {
            case 1:
                taStgCsvFile = Resources.Load("CSV/Profile1") as TextAsset;
                break;

            case 2:
                taStgCsvFile = Resources.Load("CSV/Profile2") as TextAsset;
                break;

            case 3:
                taStgCsvFile = Resources.Load("CSV/Profile3") as TextAsset;
                break;

            case 4:
                taStgCsvFile = Resources.Load("CSV/Profile4") as TextAsset;
                break;

            case 5:
                taStgCsvFile = Resources.Load("CSV/Profile5") as TextAsset;
                break;

            case 6:
                taStgCsvFile = Resources.Load("CSV/Profile6") as TextAsset;
                break;

            // Any other value, such as 0 or 7, falls back to Profile1.
            default:
                taStgCsvFile = Resources.Load("CSV/Profile1") as TextAsset;
                break;
        }

        strStgLoadText = MyCSV.CSVLoad(ref taStgCsvFile);
    }

    /// <summary>
    /// Shows one table row. The row index is iTalkNo, and bTypeWriterOn chooses between typing the
    /// text and writing it to uilFullLabel at once. bTalkFlg is not read here. In typing mode, a
    /// call made while text is still animating only speeds the typing up and returns, so the same
    /// tap either finishes the line or advances. The last step binds goTap to the next action and
    /// starts textshow.
    /// </summary>
    private void ctrlTalk(int iTalkNo, bool bTypeWriterOn, bool bTalkFlg)
    {
        // The mask and talk window are switched on before any row content is set, and the object
        // in goAllNotActive is hidden.
        if (!goMask.activeSelf)
        {
            goMask.SetActive(true);
        }
        if (goAllNotActive.activeSelf)
        {
            goAllNotActive.SetActive(false);
        }
        // The first row after the window was hidden runs setStandChara to turn on the window's
        // children. Every later row only shows the tap object again, since a paused row turned it
        // off.
        if (!goTalkCommon.activeSelf)
        {
            goTalkCommon.SetActive(true);
            setStandChara();
        }
        else if (goTalkCommon.activeSelf)
        {
            goTap.SetActive(true);
        }
        // In typing mode the row text goes to ttTypingText and is shown by textshow at the end,
        // not written here.
        if (bTypeWriterOn)
        {
            // The typer object is activated before GameObject.Find, because Find returns only
            // active objects; the reference is cached until setEndTalk clears it.
            if (ttTypingText == null)
            {
                goTyperText.SetActive(true);
                ttTypingText = GameObject.Find("TyperManager").GetComponent<TypingTextProfile>();
            }
            if (ttTypingText.bAnimeStatus == false)
            {
                uilFullLabel.text = string.Empty;
                ttTypingText.strMessageText = strStgLoadText[iTalkNo, 0].ToString();
                setStill(strStgLoadText[iTalkNo, 7]);
                // Both active-speaker flags must be set before the sprite calls below, since
                // setStandCharaOrFaceIcon and the name-label rules read them.
                if ((strStgLoadText[iTalkNo, 1] == string.Empty) || (strStgLoadText[iTalkNo, 1] == null))
                {
                    bFirstCharaActive = false;
                }
                else
                {
                    bFirstCharaActive = true;
                }
                if ((strStgLoadText[iTalkNo, 9] == string.Empty) || (strStgLoadText[iTalkNo, 9] == null))
                {
                    bSecondCharaActive = false;
                }
                else
                {
                    bSecondCharaActive = true;
                }
                // First speaker: column 4 picks full body ("1"), icon ("2") or name only (empty),
                // column 2 the face, column 3 the hand, and column 12 the pause flag.
                if (bFirstCharaActive)
                {
                    UilNameRabel.enabled = true;
                    setStandCharaOrFaceIcon(strStgLoadText[iTalkNo, 4], strStgLoadText[iTalkNo, 12]);
                    setChara(strStgLoadText[iTalkNo, 1], strStgLoadText[iTalkNo, 12], strStgLoadText[iTalkNo, 4]);
                    setBody(strStgLoadText[iTalkNo, 1], strStgLoadText[iTalkNo, 4]);
                    setHand(strStgLoadText[iTalkNo, 1], strStgLoadText[iTalkNo, 3], strStgLoadText[iTalkNo, 4]);
                    setFace(strStgLoadText[iTalkNo, 2], strStgLoadText[iTalkNo, 1], strStgLoadText[iTalkNo, 4]);
                }
                // The second speaker is always set up as a full body ("1"), using columns 9 to 11.
                // It runs after the first speaker, so the body, face and hand sprites end up
                // showing the second character.
                if (bSecondCharaActive)
                {
                    UilNameRabel.enabled = true;
                    setStandCharaOrFaceIcon("1", strStgLoadText[iTalkNo, 12]);
                    setCharaSecond(strStgLoadText[iTalkNo, 9], strStgLoadText[iTalkNo, 12], "1");
                    setBody(strStgLoadText[iTalkNo, 9], "1");
                    setHand(strStgLoadText[iTalkNo, 9], strStgLoadText[iTalkNo, 11], "1");
                    setFace(strStgLoadText[iTalkNo, 10], strStgLoadText[iTalkNo, 9], "1");
                }
                // A row with only a second speaker hides the name and forgets the first speaker,
                // so that speaker tweens in again on a later row.
                if ((!bFirstCharaActive) && (bSecondCharaActive))
                {
                    UilNameRabel.enabled = false;
                    strBeforeCharaNum = null;
                }
                // With no speaker at all, both the body and icon are hidden and both remembered
                // characters are cleared.
                if ((!bFirstCharaActive) && (!bSecondCharaActive))
                {
                    UilNameRabel.enabled = false;
                    goFullBody.SetActive(false);
                    goFaceFullIcon.SetActive(false);
                    strBeforeCharaNum = null;
                    strBeforeCharaNumSecond = null;
                }
            }
            else
            {
                // A tap while text is still typing lands here: the interval switches to the fast
                // speed and nothing else changes.
                ttTypingText.fIntervalQ = ttTypingText.fFastSpeedText;
                return;
            }
        }
        else
        {
            // This branch sets the sprites with an empty stand-or-icon for the hand and face.
            // setHand then still sets the hand sprite, and setFace writes the icon face sprites.
            if (ttTypingText == null)
            {
                goTyperText.SetActive(true);
                ttTypingText = GameObject.Find("TyperManager").GetComponent<TypingTextProfile>();
            }
            setStandCharaOrFaceIcon(strStgLoadText[iTalkNo, 4], strStgLoadText[iTalkNo, 12]);
            setChara(strStgLoadText[iTalkNo, 1], strStgLoadText[iTalkNo, 12], strStgLoadText[iTalkNo, 4]);
            setBody(strStgLoadText[iTalkNo, 1], strStgLoadText[iTalkNo, 4]);
            setHand(strStgLoadText[iTalkNo, 1], strStgLoadText[iTalkNo, 3], string.Empty);
            setFace(strStgLoadText[iTalkNo, 2], strStgLoadText[iTalkNo, 1], string.Empty);
            UilNameRabel.enabled = true;
            // Each '@' in the cell becomes a line break, e.g. "Hi@there" is shown on two lines.
            uilFullLabel.text = strStgLoadText[iTalkNo, 0].ToString().Replace('@', '\n');
        }
        // Cleared after both speakers are set, so the next row again lets its first speaker write
        // the name.
        iNameControlFlg = 0;



        // The "Next" and "End" bindings are made only when typing is not running.
        if (strStgLoadText[iTalkNo, 5] == "Next")
        {
            if (ttTypingText.bAnimeStatus == false)
            {
                // The skip object appears on "Next" rows only when
                // AppManager.instance.bkakinSkipBtn is set; "End" rows hide it.
                if (AppManager.instance.bkakinSkipBtn)
                {
                    goSkip.SetActive(true);
                }
                // setBm makes the next tap call setNextTalk with the following row, e.g. row 5
                // binds "6".
                MyMethod.setBm(ref goTap, "setNextTalk", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] {(iTalkNo + 1).ToString()}, false);
                // For a paused row the text and tap are hidden and scNextTalk waits column 13 plus
                // 1 s, e.g. "2" gives 3.0 s. This path returns before textshow because scNextTalk
                // calls it. float.Parse throws if the cell is empty or not a number.
                if (strStgLoadText[iTalkNo, 12] == "1")
                {
                    goTyperText.SetActive(false);
                    goTap.SetActive(false);
                    StartCoroutine(scNextTalk((float.Parse(strStgLoadText[iTalkNo, 13]) + 1.0f), iTalkNo));
                    return;
                }
                else
                {
                    ttTypingText.fIntervalQ = ttTypingText.fNormalSpeedText;
                }
            }
        }
        else if (strStgLoadText[iTalkNo, 5] == "End")
        {
            // An "End" row's tap either finishes the conversation or, when column 6 holds a row
            // number, jumps there through setNextTalk.
            if (ttTypingText.bAnimeStatus == false)
            {
                goSkip.SetActive(false);
                if ((strStgLoadText[iTalkNo, 6] == string.Empty) || (strStgLoadText[iTalkNo, 6] == null))
                {
                    // setEndTalk gets the current row and "0"; it does not read either value.
                    MyMethod.setBm(ref goTap, "setEndTalk", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] {iTalkNo.ToString(), "0"}, false);
                }
                else
                {
                    MyMethod.setBm(ref goTap, "setNextTalk", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] {strStgLoadText[iTalkNo, 6].ToString()}, false);
                }
                ttTypingText.fIntervalQ = ttTypingText.fNormalSpeedText;
            }
        }
        // Starts or continues the typewriter output of strMessageText at the interval chosen
        // above.
        ttTypingText.textshow();
    }

    //立ち絵変更して大丈夫か判定
    private void setStill(string strStillName)
    {
        // An empty still cell destroys the current still and returns without touching
        // strStillNameTmp. A later row with the old name then rebuilds it, because goStill is
        // null.
        if ((strStillName == null) || (strStillName == string.Empty))
        {
            resetStill();
            return;
        }
        // Example: rows with "A", "A", "B" build A once, keep it, then destroy it and build
        // "Bg/B".
        if (strStillName != strStillNameTmp)
        {
            resetStill();
        }
        if (goStill == null)
        {
            setBottomObj("Bg/" + strStillName, ref goStill);
        }
        strStillNameTmp = strStillName;
    }

    private void setBg(string strBgName)
    {
        if ((strBgName == null) || (strBgName == string.Empty))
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

    private void setNextTalk(string[] strArrArg)
    {
        // A tap during typing only switches to the fast interval; the next tap, after typing ends,
        // moves on.
        if (ttTypingText.bAnimeStatus == true)
        {
            ttTypingText.fIntervalQ = ttTypingText.fFastSpeedText;
            return;
        }
        if (ttTypingText.bAnimeStatus == false)
        {
            AudioManager.instance._Play("cancel");
        }
        // The row number comes from the string setBm bound; int.Parse throws on a non-numeric
        // value.
        int iTalkNo = int.Parse(strArrArg[0]);
        ctrlTalk(iTalkNo, true, true);
    }

    /// <summary>
    /// Runs the pause for a row with column 12 set to "1". The message area tweens out for
    /// fInterbal seconds and the saved name is written. After 0.5 s more, any body or icon that
    /// setStandCharaOrFaceIcon deferred is shown and typing starts at normal speed.
    /// </summary>
    private IEnumerator scNextTalk(float fInterbal, int iTalkNo)
    {
        if (!bScNextTalk)
        {
            MyMethod.setTweenTag("TalkSet");
            bScNextTalk = true;
        }
        else if (bScNextTalk)
        {
            MyMethod.setPlayForwardTweenTag("TalkSet");
        }
        // bWaitTalk stays true for the whole pause, from here to the line after the second wait.
        ttTypingText.bWaitTalk = true;
        yield return new WaitForSeconds(fInterbal);
        // Writes the name saved by setFullBody or setIcon during the pause.
        UilNameRabel.GetComponent<UILabel>().text = strTmpKankakuName;
        // Plays the "TalkSet" tween back, 0.5 s before the character and text reappear.
        MyMethod.resetReverseTweenTag("TalkSet");
        yield return new WaitForSeconds(0.5f);
        ttTypingText.bWaitTalk = false;
        if (bKankakuFullBody)
        {
            goFullBody.SetActive(true);
        }
        if (bKankakuFaceIcon)
        {
            goFaceFullIcon.SetActive(true);
        }
        // Replays the entry tweens for both the full body and the icon after the pause.
        MyMethod.setTweenTag("CharaSet");
        MyMethod.setTweenTag("CharaIconSet");
        goTyperText.SetActive(true);
        goTap.SetActive(true);
        goTalkCommon.SetActive(true);
        ttTypingText.fIntervalQ = ttTypingText.fNormalSpeedText;
        ttTypingText.textshow();
        // Both deferred flags are cleared only after use, so a later row without a pause does not
        // show a hidden object.
        bKankakuFaceIcon = false;
        bKankakuFullBody = false;
    }

    private void setEndTalk(string[] strArrArg)
    {
        // As in setNextTalk, a tap during typing speeds it up; here bHighSpeed is also set.
        if (ttTypingText.bAnimeStatus == true)
        {
            ttTypingText.fIntervalQ = ttTypingText.fFastSpeedText;
            ttTypingText.bHighSpeed = true;
            return;
        }
        // Clears the typer's text and status fields, then hides the window and typer and drops the
        // cached typer, which ctrlTalk would look up again.
        resetAllTalk();
        AudioManager.instance._Play("cancel");
        setInitTalk();
        goTyperText.SetActive(false);
        ttTypingText = null;
        // Forgets both speakers so the entry tweens run again on a later conversation.
        InitFirstSeconFlg();
        bTalkingFlg = false;
        // setNextScene also raises AppManager.instance.iChallengeStgNum and does nothing if a
        // scene change already started.
        setNextScene(new string[] {"Gallery",});
        Resources.UnloadUnusedAssets();
    }

    private void setStandChara(string strCharaNum)
    {
        goFullBody.SetActive(true);
        goFaceFullIcon.SetActive(false);
        setChara(strCharaNum, string.Empty, "1");
        setBody(strCharaNum, "1");
        setHand(strCharaNum, "1", "1");
        setFace("1", strCharaNum, "1");
        goFullBody.GetComponent<BoxCollider>().enabled = true;
        MyMethod.setBm(ref goFullBody, "setCharaTap", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] {strCharaNum}, false);
        goTalkCommon.SetActive(true);
        MyMethod.setTweenTag("CharaSet");
        MyMethod.setOffTag("TalkSet");
    }

    //チャラ設定
    private void setChara(string strCharaNum, string strKankakuNum, string strStandOrIconNum)
    {
        // An empty character clears the atlases of every body, face, eye and hand sprite and hides
        // the name, so no old character stays visible.
        if ((strCharaNum == string.Empty) || (strCharaNum == null))
        {
            UilNameRabel.enabled = false;
            goFullBody.GetComponent<UISprite>().atlas = null;
            goFace.GetComponent<UISprite>().atlas = null;
            goFaceIcon.GetComponent<UISprite>().atlas = null;
            goFaceFullIcon.GetComponent<UISprite>().atlas = null;
            goEye.GetComponent<UISprite>().atlas = null;
            goEyeIcon.GetComponent<UISprite>().atlas = null;
            goHand.GetComponent<UISprite>().atlas = null;
            return;
        }
        // The entry tween replays when a full body appears for a character that was neither the
        // previous first nor the previous second speaker. It does not replay when, say, character
        // "2" was second on the last row and is first now.
        if ((strBeforeCharaNum != strCharaNum) && (strStandOrIconNum == "1"))
        {
            if (strCharaNum != strBeforeCharaNumSecond)
            {
                MyMethod.setTweenTag("CharaSet");
            }
        }
        else if ((strBeforeCharaNum == strCharaNum) && (strBeforeStandOrIconNum == "2") && (strStandOrIconNum == "1"))
        {
            // Same character, but switching from icon ("2") to full body ("1"), also replays the
            // entry tween.
            MyMethod.setTweenTag("CharaSet");
        }
        if (strStandOrIconNum == "1")
        {
            setFullBody(strCharaNum, strKankakuNum);
        }
        else if (strStandOrIconNum == "2")
        {
            setIcon(strCharaNum, strKankakuNum);
        }
        else if (strStandOrIconNum == string.Empty)
        {
            // An empty stand-or-icon sets only the name label; no atlas or eye sprite changes.
            setNameLabel(strCharaNum);
        }
        if ((strCharaNum == string.Empty) || (strCharaNum == null))
        {
            goEye.GetComponent<UISprite>().spriteName = string.Empty;
            return;
        }
        // Only the first speaker's character and mode are remembered here; setCharaSecond keeps
        // its own.
        strBeforeCharaNum = strCharaNum;
        strBeforeStandOrIconNum = strStandOrIconNum;
    }

    private void setCharaSecond(string strCharaNum, string strKankakuNum, string strStandOrIconNum)
    {
        if ((strCharaNum == string.Empty) || (strCharaNum == null))
        {
            UilNameRabel.enabled = false;
            goFullBody.GetComponent<UISprite>().atlas = null;
            goFace.GetComponent<UISprite>().atlas = null;
            goFaceIcon.GetComponent<UISprite>().atlas = null;
            goFaceFullIcon.GetComponent<UISprite>().atlas = null;
            goEye.GetComponent<UISprite>().atlas = null;
            goEyeIcon.GetComponent<UISprite>().atlas = null;
            goHand.GetComponent<UISprite>().atlas = null;
            return;
        }
        if (strStandOrIconNum == "1")
        {
            setFullBody(strCharaNum, strKankakuNum);
        }
        else if (strStandOrIconNum == "2")
        {
            setIcon(strCharaNum, strKankakuNum);
        }
        // Unlike setChara, no tween is started here and no name-only case exists: any value
        // besides "1" or "2" only records the character.
        strBeforeCharaNumSecond = strCharaNum;
    }

    //表情設定
    private void setFace(string strFaceNum, string strCharaNum, string strStandOrIcon)
    {
        // An empty face clears only the full-body face sprite; the icon face sprites keep their
        // last value.
        if ((strFaceNum == string.Empty) || (strFaceNum == null))
        {
            goFace.GetComponent<UISprite>().spriteName = string.Empty;
            return;
        }
        // Single-digit faces are zero-padded: face "3" for character "2" gives "chara02_face03"; a
        // two-digit face such as "12" is used as is.
        if (strFaceNum.Length == 1)
        {
            strFaceNum = "0" + strFaceNum;
        }
        // Any value other than "1", including empty, writes the icon sprites, "charawindow0" plus
        // the character, plus "_face" and the padded face.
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

    //立ち絵・アイコン表示設定
    private void setStandCharaOrFaceIcon(string strStandOrIcon, string strKankakuFlg)
    {
        // Chooses which of goFullBody and goFaceFullIcon is visible for the row. It relies on
        // bFirstCharaActive and bSecondCharaActive already being set for this row.
        if ((strStandOrIcon == null) || (strStandOrIcon == string.Empty))
        {
            goFullBody.SetActive(false);
            goFaceFullIcon.SetActive(false);
            return;
        }
        switch (strStandOrIcon)
        {
            case "1":
                // A paused row hides both objects and records a deferred body, which scNextTalk
                // shows after the wait.
                if (strKankakuFlg == "1")
                {
                    goFullBody.SetActive(false);
                    goFaceFullIcon.SetActive(false);
                    bKankakuFullBody = true;
                    return;
                }
                // With two speakers both the body and the icon object are shown.
                if (bFirstCharaActive && bSecondCharaActive)
                {
                    goFullBody.SetActive(true);
                    goFaceFullIcon.SetActive(true);
                    return;
                }
                // One full-body speaker: body visible, icon hidden.
                goFullBody.SetActive(true);
                goFaceFullIcon.SetActive(false);
                break;
            case "2":
                if (strKankakuFlg == "1")
                {
                    goFullBody.SetActive(false);
                    goFaceFullIcon.SetActive(false);
                    bKankakuFaceIcon = true;
                    return;
                }
                if (bFirstCharaActive && bSecondCharaActive)
                {
                    goFullBody.SetActive(true);
                    goFaceFullIcon.SetActive(true);
                    return;
                }
                // A lone first speaker in icon mode also clears the body, face, eye and hand
                // atlases, so the full-body sprites keep no old character.
                if (bFirstCharaActive && (!bSecondCharaActive))
                {
                    goFullBody.GetComponent<UISprite>().atlas = null;
                    goFace.GetComponent<UISprite>().atlas = null;
                    goEye.GetComponent<UISprite>().atlas = null;
                    goHand.GetComponent<UISprite>().atlas = null;
                }
                goFullBody.SetActive(false);
                goFaceFullIcon.SetActive(true);
                break;
        }
    }

    //体設定
    private void setBody(string strCharaNum, string strStandOrIcon)
    {
        // Icon mode leaves the body sprite unchanged, and an empty mode blanks it.
        if (strStandOrIcon == "2")
        {
            return;
        }
        if ((strStandOrIcon == string.Empty) || (strStandOrIcon == null))
        {
            goFullBody.GetComponent<UISprite>().spriteName = string.Empty;
            return;
        }
        if (strStandOrIcon == "1")
        {
            // For a full body the sprite name is "chara0" plus the character, e.g. "3" gives
            // "chara03".
            goFullBody.GetComponent<UISprite>().spriteName = "chara0" + strCharaNum;
        }
    }

    //手設定
    private void setHand(string strCharaNum, string strHandNum, string strStandOrIcon)
    {
        // Icon mode leaves the hand untouched; any other mode, including empty, sets it.
        if (strStandOrIcon == "2")
        {
            return;
        }
        // An empty hand cell defaults to hand 1, e.g. character "4" gives "chara04_hand1".
        if ((strHandNum == string.Empty) || (strHandNum == null))
        {
            goHand.GetComponent<UISprite>().spriteName = "chara0" + strCharaNum + "_hand1";
            return;
        }
        // Hand "6" blanks the sprite instead of naming a hand.
        if (strHandNum == "6")
        {
            goHand.GetComponent<UISprite>().spriteName = string.Empty;
            return;
        }
        // Any other value is appended directly, e.g. character "2" with hand "3" gives
        // "chara02_hand3".
        goHand.GetComponent<UISprite>().spriteName = "chara0" + strCharaNum + "_hand" + strHandNum;
        return;
    }

    /// <summary>
    /// Clears the typer's text, length and every status flag so a later conversation starts from an
    /// empty line.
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

    //体表示
    private void setFullBody(string strCharaNum, string strKankakuNum)
    {
        // Each character number selects one atlas used for the body, face, eye and hand, and sets
        // the message colour to opaque white. The six cases differ only in atlas and hard-coded
        // display name.
        switch (strCharaNum)
        {
            case "1":
                uilFullLabel.color = new Color32(255, 255, 255, 255);
                goFullBody.GetComponent<UISprite>().atlas = uiaFullBodyChara1;
                goFace.GetComponent<UISprite>().atlas = uiaFullBodyChara1;
                goEye.GetComponent<UISprite>().atlas = uiaFullBodyChara1;
                goHand.GetComponent<UISprite>().atlas = uiaFullBodyChara1;
                // On a paused row the label is blanked and the name kept in strTmpKankakuName for
                // scNextTalk to write after the wait.
                if (strKankakuNum == "1")
                {
                    UilNameRabel.GetComponent<UILabel>().text = string.Empty;
                    strTmpKankakuName = "内海 千夏";
                    break;
                }
                // When two speakers are on the row and the first already wrote the name, the
                // second keeps that name.
                if (bFirstCharaActive && bSecondCharaActive && (iNameControlFlg == 1))
                {
                    break;
                }
                UilNameRabel.GetComponent<UILabel>().text = "内海 千夏";
                iNameControlFlg = 1;
                break;
            case "2":
                uilFullLabel.color = new Color32(255, 255, 255, 255);
                goFullBody.GetComponent<UISprite>().atlas = uiaFullBodyChara2;
                goFace.GetComponent<UISprite>().atlas = uiaFullBodyChara2;
                goEye.GetComponent<UISprite>().atlas = uiaFullBodyChara2;
                goHand.GetComponent<UISprite>().atlas = uiaFullBodyChara2;
                if (strKankakuNum == "1")
                {
                    UilNameRabel.GetComponent<UILabel>().text = string.Empty;
                    strTmpKankakuName = "土御門 麗香";
                    break;
                }
                if (bFirstCharaActive && bSecondCharaActive && (iNameControlFlg == 1))
                {
                    break;
                }
                UilNameRabel.GetComponent<UILabel>().text = "土御門 麗香";
                iNameControlFlg = 1;
                break;
            case "3":
                uilFullLabel.color = new Color32(255, 255, 255, 255);
                goFullBody.GetComponent<UISprite>().atlas = uiaFullBodyChara3;
                goFace.GetComponent<UISprite>().atlas = uiaFullBodyChara3;
                goEye.GetComponent<UISprite>().atlas = uiaFullBodyChara3;
                goHand.GetComponent<UISprite>().atlas = uiaFullBodyChara3;
                if (strKankakuNum == "1")
                {
                    UilNameRabel.GetComponent<UILabel>().text = string.Empty;
                    strTmpKankakuName = "取巻 泰子";
                    break;
                }
                if (bFirstCharaActive && bSecondCharaActive && (iNameControlFlg == 1))
                {
                    break;
                }
                UilNameRabel.GetComponent<UILabel>().text = "取巻 泰子";
                iNameControlFlg = 1;
                break;
            case "4":
                uilFullLabel.color = new Color32(255, 255, 255, 255);
                goFullBody.GetComponent<UISprite>().atlas = uiaFullBodyChara4;
                goFace.GetComponent<UISprite>().atlas = uiaFullBodyChara4;
                goEye.GetComponent<UISprite>().atlas = uiaFullBodyChara4;
                goHand.GetComponent<UISprite>().atlas = uiaFullBodyChara4;
                if (strKankakuNum == "1")
                {
                    UilNameRabel.GetComponent<UILabel>().text = string.Empty;
                    strTmpKankakuName = "霧島 小枝";
                    break;
                }
                if (bFirstCharaActive && bSecondCharaActive && (iNameControlFlg == 1))
                {
                    break;
                }
                UilNameRabel.GetComponent<UILabel>().text = "霧島 小枝";
                iNameControlFlg = 1;
                break;
            case "5":
                uilFullLabel.color = new Color32(255, 255, 255, 255);
                goFullBody.GetComponent<UISprite>().atlas = uiaFullBodyChara5;
                goFace.GetComponent<UISprite>().atlas = uiaFullBodyChara5;
                goEye.GetComponent<UISprite>().atlas = uiaFullBodyChara5;
                goHand.GetComponent<UISprite>().atlas = uiaFullBodyChara5;
                if (strKankakuNum == "1")
                {
                    UilNameRabel.GetComponent<UILabel>().text = string.Empty;
                    strTmpKankakuName = "穴作";
                    break;
                }
                if (bFirstCharaActive && bSecondCharaActive && (iNameControlFlg == 1))
                {
                    break;
                }
                UilNameRabel.GetComponent<UILabel>().text = "穴作";
                iNameControlFlg = 1;
                break;
            case "6":
                uilFullLabel.color = new Color32(255, 255, 255, 255);
                goFullBody.GetComponent<UISprite>().atlas = uiaFullBodyChara6;
                goFace.GetComponent<UISprite>().atlas = uiaFullBodyChara6;
                goEye.GetComponent<UISprite>().atlas = uiaFullBodyChara6;
                goHand.GetComponent<UISprite>().atlas = uiaFullBodyChara6;
                if (strKankakuNum == "1")
                {
                    UilNameRabel.GetComponent<UILabel>().text = string.Empty;
                    strTmpKankakuName = "園原 彩虹";
                    break;
                }
                if (bFirstCharaActive && bSecondCharaActive && (iNameControlFlg == 1))
                {
                    break;
                }
                UilNameRabel.GetComponent<UILabel>().text = "園原 彩虹";
                iNameControlFlg = 1;
                break;

            // An unknown character number blanks and disables the name label and assigns no atlas.
            default:
                UilNameRabel.GetComponent<UILabel>().text = string.Empty;
                UilNameRabel.enabled = false;
                break;
        }
        // The eye sprite and its animation prefix are set only when the body is visible or
        // deferred, e.g. "5" gives "chara05_eye_1" and prefix "chara05_eye_".
        if ((goFullBody.activeSelf == true) || (bKankakuFullBody == true))
        {
            goEye.GetComponent<UISprite>().spriteName = "chara0" + strCharaNum + "_eye_1";
            goEye.GetComponent<UISpriteAnimation>().namePrefix = "chara0" + strCharaNum + "_eye_";
        }
    }

    //アイコン表示
    private void setIcon(string strCharaNum, string strKankakuNum)
    {
        // Same pattern as setFullBody, using the window atlases for the face icon, the full icon
        // and the eye icon.
        switch (strCharaNum)
        {
            case "1":
                uilFullLabel.color = new Color32(255, 255, 255, 255);
                goFaceIcon.GetComponent<UISprite>().atlas = uiaWindowChara1;
                goFaceFullIcon.GetComponent<UISprite>().atlas = uiaWindowChara1;
                goEyeIcon.GetComponent<UISprite>().atlas = uiaWindowChara1;
                // On a paused row the label is blanked and the name saved for scNextTalk.
                if (strKankakuNum == "1")
                {
                    UilNameRabel.GetComponent<UILabel>().text = string.Empty;
                    strTmpKankakuName = "内海 千夏";
                    break;
                }
                if (bFirstCharaActive && bSecondCharaActive && (iNameControlFlg == 1))
                {
                    break;
                }
                UilNameRabel.GetComponent<UILabel>().text = "内海 千夏";
                iNameControlFlg = 1;
                break;
            case "2":
                uilFullLabel.color = new Color32(255, 255, 255, 255);
                goFaceIcon.GetComponent<UISprite>().atlas = uiaWindowChara2;
                goFaceFullIcon.GetComponent<UISprite>().atlas = uiaWindowChara2;
                goEyeIcon.GetComponent<UISprite>().atlas = uiaWindowChara2;
                if (strKankakuNum == "1")
                {
                    UilNameRabel.GetComponent<UILabel>().text = string.Empty;
                    strTmpKankakuName = "土御門 麗香";
                    break;
                }
                if (bFirstCharaActive && bSecondCharaActive && (iNameControlFlg == 1))
                {
                    break;
                }
                UilNameRabel.GetComponent<UILabel>().text = "土御門 麗香";
                iNameControlFlg = 1;
                break;
            case "3":
                uilFullLabel.color = new Color32(255, 255, 255, 255);
                goFaceIcon.GetComponent<UISprite>().atlas = uiaWindowChara3;
                goFaceFullIcon.GetComponent<UISprite>().atlas = uiaWindowChara3;
                goEyeIcon.GetComponent<UISprite>().atlas = uiaWindowChara3;
                if (strKankakuNum == "1")
                {
                    UilNameRabel.GetComponent<UILabel>().text = string.Empty;
                    strTmpKankakuName = "取巻 泰子";
                    break;
                }
                UilNameRabel.GetComponent<UILabel>().text = "取巻 泰子";
                iNameControlFlg = 1;
                break;
            case "4":
                uilFullLabel.color = new Color32(255, 255, 255, 255);
                goFaceIcon.GetComponent<UISprite>().atlas = uiaWindowChara4;
                goFaceFullIcon.GetComponent<UISprite>().atlas = uiaWindowChara4;
                goEyeIcon.GetComponent<UISprite>().atlas = uiaWindowChara4;
                if (strKankakuNum == "1")
                {
                    UilNameRabel.GetComponent<UILabel>().text = string.Empty;
                    strTmpKankakuName = "霧島 小枝";
                    break;
                }
                if (bFirstCharaActive && bSecondCharaActive && (iNameControlFlg == 1))
                {
                    break;
                }
                UilNameRabel.GetComponent<UILabel>().text = "霧島 小枝";
                iNameControlFlg = 1;
                break;
            case "5":
                uilFullLabel.color = new Color32(255, 255, 255, 255);
                goFaceIcon.GetComponent<UISprite>().atlas = uiaWindowChara5;
                goFaceFullIcon.GetComponent<UISprite>().atlas = uiaWindowChara5;
                goEyeIcon.GetComponent<UISprite>().atlas = uiaWindowChara5;
                if (strKankakuNum == "1")
                {
                    UilNameRabel.GetComponent<UILabel>().text = string.Empty;
                    strTmpKankakuName = "穴作";
                    break;
                }
                UilNameRabel.GetComponent<UILabel>().text = "穴作";
                iNameControlFlg = 1;
                break;
            case "6":
                uilFullLabel.color = new Color32(255, 255, 255, 255);
                goFaceIcon.GetComponent<UISprite>().atlas = uiaWindowChara6;
                goFaceFullIcon.GetComponent<UISprite>().atlas = uiaWindowChara6;
                goEyeIcon.GetComponent<UISprite>().atlas = uiaWindowChara6;
                if (strKankakuNum == "1")
                {
                    UilNameRabel.GetComponent<UILabel>().text = string.Empty;
                    strTmpKankakuName = "園原 彩虹";
                    break;
                }
                if (bFirstCharaActive && bSecondCharaActive && (iNameControlFlg == 1))
                {
                    break;
                }
                UilNameRabel.GetComponent<UILabel>().text = "園原 彩虹";
                iNameControlFlg = 1;
                break;

            default:
                UilNameRabel.GetComponent<UILabel>().text = string.Empty;
                UilNameRabel.enabled = false;
                break;
        }
        // Eye frames are set only when the icon is shown or deferred, e.g. "2" gives
        // "charawindow02_eye_1".
        if ((goFaceFullIcon.activeSelf == true) || (bKankakuFaceIcon == true))
        {
            goEyeIcon.GetComponent<UISprite>().spriteName = "charawindow0" + strCharaNum + "_eye_1";
            goEyeIcon.GetComponent<UISpriteAnimation>().namePrefix = "charawindow0" + strCharaNum + "_eye_";
        }
    }

    /// <summary>
    /// Clears both active flags and both remembered characters, so the next conversation's first
    /// speaker always gets the entry tween.
    /// </summary>
    private void InitFirstSeconFlg()
    {
        bFirstCharaActive = false;
        bSecondCharaActive = false;
        strBeforeCharaNum = null;
        strBeforeCharaNumSecond = null;
    }

    /// <summary>
    /// Hides the talk window and mask; the next ctrlTalk turns both back on and, since the window
    /// was hidden, runs setStandChara.
    /// </summary>
    private void setInitTalk()
    {
        goTalkCommon.SetActive(false);
        goMask.SetActive(false);
    }

    private void resetStandChara()
    {
        goTalkCommon.SetActive(false);
        goTalkCommon.transform.FindChild("WindowBack").gameObject.SetActive(true);
        goTalkCommon.transform.FindChild("Tap").gameObject.SetActive(true);
        goTalkCommon.transform.FindChild("FullLabel").gameObject.SetActive(true);
        goTalkCommon.transform.FindChild("NameLabel").gameObject.SetActive(true);
        goFullBody.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Turns on the talk window and its four named children and disables the body's collider.
    /// ctrlTalk calls it only when the window was hidden.
    /// </summary>
    private void setStandChara()
    {
        goTalkCommon.SetActive(true);
        goTalkCommon.transform.FindChild("WindowBack").gameObject.SetActive(true);
        goTalkCommon.transform.FindChild("Tap").gameObject.SetActive(true);
        goTalkCommon.transform.FindChild("FullLabel").gameObject.SetActive(true);
        goTalkCommon.transform.FindChild("NameLabel").gameObject.SetActive(true);
        goFullBody.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Used when a row has a character but an empty stand-or-icon: only the name changes, with the
    /// same two-speaker rule as setFullBody and setIcon.
    /// </summary>
    private void setNameLabel(string strCharaNum)
    {
        // Returns early when the first of two speakers already wrote the name on this row.
        if (bFirstCharaActive && bSecondCharaActive && (iNameControlFlg == 1))
        {
            return;
        }
        switch (strCharaNum)
        {
            case "1":
                UilNameRabel.GetComponent<UILabel>().text = "内海 千夏";
                iNameControlFlg = 1;
                break;
            case "2":
                UilNameRabel.GetComponent<UILabel>().text = "土御門 麗香";
                iNameControlFlg = 1;
                break;
            case "3":
                UilNameRabel.GetComponent<UILabel>().text = "取巻 泰子";
                iNameControlFlg = 1;
                break;
            case "4":
                UilNameRabel.GetComponent<UILabel>().text = "霧島 小枝";
                iNameControlFlg = 1;
                break;
            case "5":
                UilNameRabel.GetComponent<UILabel>().text = "穴作";
                iNameControlFlg = 1;
                break;
            case "6":
                UilNameRabel.GetComponent<UILabel>().text = "園原 彩虹";
                iNameControlFlg = 1;
                break;

            default:
                UilNameRabel.GetComponent<UILabel>().text = string.Empty;
                UilNameRabel.enabled = false;
                break;
        }
    }
}
