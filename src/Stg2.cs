/*
 * Runs stage 2, an exploration stage over six connected backgrounds. StartStg registers sounds,
 * loads dialogue, sets up background 1 with its footer links, hides header and footer, and starts
 * an intro. The intro shows a blinking cat, then the stage title, then talk 1. Taps on background
 * objects go through setBgCollider, which picks talk numbers and records which spots were
 * examined; once all six checks are set, tapping the statue plays the break sequence. StgBase
 * calls the setObjOpteBgN overrides when a background is shown, and setEndTalkOption reacts to
 * talk codes, with code 111 leading to the Result scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// ステージ2
/// 初背景はbg_01
/// メニュー画面、燈籠画面移動出来る
/// アイテム『和歌人のお札』
/// </summary>
public class Stg2 : StgBase
{
	#region instance

    /// <summary>
    /// Examination flags set by setBgCollider; all six must be true before a tap on the statue
    /// breaks it.
    /// </summary>
    private bool bCheckedPoint_Bg01;                            //仏像見分
    private bool bCheckedPoint_Bg03;                            //池見分
    private bool bCheckedPoint_Bg04;                            //ドア見分
    private bool bCheckedPoint_Bg051;                           //keiknn 見分①
    private bool bCheckedPoint_Bg052;                           //keiknn 見分②
    private bool bCheckedPoint_Bg06;                            //クモの巣見分
    /// <summary>
    /// Persists across background changes; setObjOpteBg5 uses it to show either the whole or the
    /// broken statue.
    /// </summary>
    private bool bBreakBuddha;                                  //仏像割った
    /// <summary>
    /// Set together with bBreakBuddha in scBreakBuddha, so after the break the cage gives talk 89.
    /// </summary>
    private bool bFirstTalkJyrou;                               //keikann 重い最初
    /// <summary>
    /// Exists only during the intro; it is destroyed once the stage title appears.
    /// </summary>
    private GameObject goEyeBlink;                              //猫まばたく表示
    //タップ同化
    private TweenScale twsSpidersWeb;

    /// <summary>
    /// Found under goBg the first time background 5 is set up; the null check skips the lookups
    /// afterwards.
    /// </summary>
    private GameObject goBuddha;                                //仏像
    private GameObject goBuddhaBreak;                           //割れた仏像
    /// <summary>
    /// Looked up again on every background 5 setup, unlike the statue objects.
    /// </summary>
    private GameObject goCage;                                  //keikann
    //蝶
    private GameObject goButterfly_1;
    private GameObject goButterfly_2;
    string strSkipNum;
    #endregion

    #region unity core method

    protected override void AwakeStg()
    {
		
    }

    protected override void StartStg()
    {
        #region サウンド登録

        // The stage starts on background 1; bFirstShowPlaceBg01 is StgBase state for the first
        // showing of that background.
        iNowBg = 1;
        bFirstShowPlaceBg01 = true;

        // Only bgm1 starts here; the sound effects are played by the tap handlers and the break
        // sequence.
        AudioManager.instance._SetData("bgm1",enumSoundType.BGM, false, 0.5f, true);
        AudioManager.instance._SetData("ita",enumSoundType.SE,false, 0.5f, false);
        AudioManager.instance._SetData("akanai",enumSoundType.SE,false, 0.5f,false);
        AudioManager.instance._SetData("boyoyon",enumSoundType.SE,false, 0.5f,false);

        AudioManager.instance._Play("bgm1");
        #endregion

        #region セリフ(共通セット)

        setCsvData();
        #endregion

        #region 初回表示背景設定

        // Base setup runs first, then this class's background 1 options, the title, and the footer
        // links for iNowBg 1.
        setObjBaseBg1();
        setObjOpteBg1();
        changeStageTitle("spot01", true);
        setFooterBtnParamOpt();
        #endregion

        #region 一時封鎖オプション

        // Header and footer stay hidden through the intro; setEndTalkOption shows the header again
        // through ctrlHeaderBtnShow after each talk.
        GC_GameManager.goHeader.SetActive(false);
        GC_GameManager.C_FooterBtn.goParrent.SetActive(false);
        #endregion

        StartCoroutine("scfirstScene");

        //広告を表示する
        if (!AppManager.instance.bkakinNoAd)
        {
            AdsManager.instance.ctrlShowBanner(1, true);
            AdsManager.instance.ctrlShowBanner(2, false);
            AdsManager.instance.NendAdNative_View(true);
        }
        else
        {
            AdsManager.instance.NendAdNative_View(false);
        }
    }



    /// <summary>
    /// bg、left、rightキャラ表示
    /// 背景タイトル、サウンド再生
    /// </summary>
    /// <returns></returns>
    private IEnumerator scfirstScene()
    {
        #region Fade In Out

        // The mask stays up through the 8-second cat wait and the 5-second title wait, and is
        // lowered before the first talk.
        setAllNotActive(true, 7000);
        #endregion

        #region 猫まばたき表示

        setBottomObj("Effect/EyeBlink", ref goEyeBlink);
        yield return new WaitForSeconds(8f);
        #endregion

        #region ステージ背景表示

        screenStageTitle("01");
        //猫まぶた削除
        if (goEyeBlink)
        {
            Destroy(goEyeBlink);
            goEyeBlink = null;
        }

        yield return new WaitForSeconds(5f);
        #endregion

        #region フェードイン

        setAllNotActive(false, 7000);
        #endregion

        #region 最初のセリフ

        // Talk 1 opens 13 seconds after the intro starts.
        ctrlTalk(1, true, true, false);
        strSkipNum = "1";
        #endregion

    }
    #region 各ステージオプション

    /// <summary>
    /// ステージ1背景オプション
    /// </summary>
    protected override void setObjOpteBg1()
    {
        // Cached child lookup under the current background.
        if (!goButterfly_1)
        {
            goButterfly_1 = goBg.transform.FindChild("Butterfly_1").gameObject;
        }
        // The butterfly shows only when iClearNormalEndFlg is 1 and character 0 of cGetButterfry
        // is not '1'. For example, "01" shows this butterfly and hides the second one.
        if (PPManager.instance.iClearNormalEndFlg ==1 && PPManager.instance.cGetButterfry[0] != '1')
        {
            goButterfly_1.SetActive(true);
        }
        else
        {
            goButterfly_1.SetActive(false);
        }
        tmpNull();
    }

    /// <summary>
    /// ステージ2背景オプション
    /// </summary>
    protected override void setObjOpteBg2()
    {
        tmpNull();
    }

    /// <summary>
    /// ステージ3背景オプション
    /// </summary>
    protected override void setObjOpteBg3()
    {
        tmpNull();
    }

    /// <summary>
    /// ステージ4背景オプション
    /// </summary>
    protected override void setObjOpteBg4()
    {
        tmpNull();
    }

    /// <summary>
    /// ステージ5背景オプション
    /// </summary>
    protected override void setObjOpteBg5()
    {
        // The three children are looked up together, so a cached goBuddha means the other two are
        // cached as well.
        if (!goBuddha)
        {
            goBuddha = goBg.transform.FindChild("Buddha").gameObject;
            goBuddhaBreak = goBg.transform.FindChild("BuddhaBreak").gameObject;
            //蝶②
            goButterfly_2 = goBg.transform.FindChild("Butterfly_2").gameObject;
        }

        // Once the statue is broken, the fragments are forced fully opaque and their fade tween
        // disabled, so returning to this background shows them at once without replaying the fade.
        if (bBreakBuddha)
        {
            goBuddhaBreak.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
            goBuddhaBreak.GetComponent<TweenAlpha>().enabled =false;
        }
        // Exactly one of the whole and broken statues is active at a time.
        goBuddha.SetActive(!bBreakBuddha);
        goBuddhaBreak.SetActive(bBreakBuddha);
        // Same rule as background 1, using character 1 of cGetButterfry.
        if (PPManager.instance.iClearNormalEndFlg ==1 && PPManager.instance.cGetButterfry[1] != '1')
        {
            goButterfly_2.SetActive(true);
        }else{
            goButterfly_2.SetActive(false);
        }

        //オブジェ
        goCage = goBg.transform.FindChild("Cage").gameObject;
        tmpNull();
    }

    /// <summary>
    /// ステージ6背景オプション
    /// </summary>
    protected override void setObjOpteBg6()
    {
        // Fetched on each background 6 setup. setBgCollider's spider-web case relies on this
        // having run first.
        twsSpidersWeb = goBg.transform.FindChild("SpidersWeb").gameObject.GetComponent<TweenScale>();
        tmpNull();
    }


    /// <summary>
    /// フッターリンクバーオプション
    /// </summary>
    protected override void setFooterBtnParamOpt()
    {
        // The footer buttons link the backgrounds in a ring 1-2-3-4-5-6-1; for example, on
        // background 1 left goes to 6 and right goes to 2. Any other iNowBg leaves the buttons
        // unchanged.
        switch (iNowBg)
        {
            case 1:
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "6" }, false);
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "2" }, false);
                break;
            case 2:
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "1" }, false);
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "3" }, false);
                break;
            case 3:
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "2" }, false);
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "4" }, false);
                break;
            case 4:
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "3" }, false);
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "5" }, false);
                break;
            case 5:
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "4" }, false);
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "6" }, false);
                break;
            case 6:
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "5" }, false);
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "1" }, false);
                break;
        }
    }
    #endregion

    /// <summary>
    /// 仏像壊す
    /// </summary>
    private IEnumerator scBreakBuddha()
    {
        // Set at once, so setObjOpteBg5 shows the broken statue from now on.
        bBreakBuddha = true;
        setAllNotActive(true, 7000);
        AudioManager.instance._Play("ita");
        goBuddha.GetComponent<TweenAlpha>().enabled = true;
        goBuddha.GetComponent<TweenPosition>().enabled = true;
        // Timeline: the break tweens run from 0 seconds, the fragments appear at 1.5 seconds, and
        // the whole statue is hidden at 3 seconds. Then the mask is lowered, the device vibrates
        // and talk 35 opens.
        yield return new WaitForSeconds(1.5f);
        goBuddhaBreak.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        goBuddha.SetActive(false);
        setAllNotActive(false, 7000);
        bFirstTalkJyrou = true;
        startVibe(0.01f,0.5f);
        ctrlTalk(35 ,true, true, false);
    }

    protected override void setBgCollider(string[] strArrArg)
    {
        // A full-body character image left over from a talk is hidden before any tap reaction.
        if (GC_GameManager.C_TalkObj.goFullBodyBase.activeSelf)
        {
            GC_GameManager.C_TalkObj.goFullBodyBase.SetActive(false);
        }

        // Keyed by the tapped collider's tag; unknown tags do nothing beyond hiding that image.
        switch (strArrArg[0])
        {
            // UpCol counts as the background 1 check and gives talk 8 on every tap.
            case "UpCol":
                //キーワード調査
                ctrlTalk(8 ,true, false, false);
                bCheckedPoint_Bg01 = true;
                break;
            //仏像
            case "Buddha":
                // The checks come first. When not all are set, the first statue tap gives talk 25
                // and sets check 051; later taps give talk 1. So after the other five checks are
                // done, the break needs one more statue tap if 051 was already set, and two if it
                // was not.
                if (bCheckedPoint_Bg01 && bCheckedPoint_Bg03
                    && bCheckedPoint_Bg04 && bCheckedPoint_Bg051
                    && bCheckedPoint_Bg052 && bCheckedPoint_Bg06)
                {
                    //ゲームオーバー前演出
                    StartCoroutine("scBreakBuddha");
                }
                else if (!bCheckedPoint_Bg051)
                {
                    ctrlTalk(25 ,true, true, false);
                    bCheckedPoint_Bg051 = true;
                }
                else
                {
                    ctrlTalk(1 ,true, false, false);
                }
                break;

            //割れた仏像
            case "BuddhaBreak":
                // The broken statue only ever gives talk 2.
                ctrlTalk(2 ,true, false, false);
                break;

            //池
            case "Water":
                // The pond sets its check on every tap and gives talk 7.
                ctrlTalk(7 ,true, false, false);
                bCheckedPoint_Bg03 = true;
                break;

            //ドア
            case "Door":
                // The first door tap gives talk 13 and sets the check; later taps give talk 5.
                if (!bCheckedPoint_Bg04)
                {
                    ctrlTalk(13 ,true, true, false);
                    bCheckedPoint_Bg04 = true;
                }
                else
                {
                    ctrlTalk(5 ,true, false, false);
                }
                break;

            //蜘蛛の巣
            case "SpidersWeb":
                // The bounce plays on every tap and is reset first, so it restarts even mid-play.
                AudioManager.instance._Play("boyoyon");
                twsSpidersWeb.ResetToBeginning();
                twsSpidersWeb.PlayForward();

                // The first web tap gives talk 17 and sets the check; later taps give talk 6.
                if (!bCheckedPoint_Bg06)
                {
                    ctrlTalk(17 ,true, true, false);
                    bCheckedPoint_Bg06 = true;
                }
                else
                {
                    ctrlTalk(6 ,true, false, false);
                }
                break;

            //重い(けいかん)
            case "Cage":
                // The cage shakes and its sound plays on every tap, whatever talk follows.
                iTween.ShakePosition(goCage, iTween.Hash("x", 0.01f));
                AudioManager.instance._Play("akanai");

                // Before the break, the first tap sets check 052 and every tap gives talk 30;
                // after the break the result is talk 89.
                if (bBreakBuddha)
                {
                    if (!bFirstTalkJyrou)
                    {
                        ctrlTalk(30 ,true, true, false);
                    }
                    else
                    {
                        ctrlTalk(89,true, true, false);
                    }
                }
                else
                {
                    if (!bCheckedPoint_Bg052)
                    {
                        bCheckedPoint_Bg052 = true;
                    }
                    ctrlTalk(30,true, true, false);
                }
                break;
        }
    }

    private IEnumerator scOfudaGet()
    {
        // The mask is raised and the footer hidden at the start, and both are restored at the end.
        GC_GameManager.goMask.SetActive(true);
        GC_GameManager.C_FooterBtn.goParrent.SetActive(false);
        // The talisman slides for 3 seconds, then fades for 1 second; it is then hidden, the "ita"
        // child is hidden and "kagami" is shown.
        goBg.transform.FindChild("ofuda").gameObject.GetComponent<TweenPosition>().enabled = true;

        AudioManager.instance._Play("kotodama");

        yield return new WaitForSeconds(3f);

        goBg.transform.FindChild("ofuda").gameObject.GetComponent<TweenAlpha>().enabled =true;

        yield return new WaitForSeconds(1f);
        goBg.transform.FindChild("ofuda").gameObject.GetComponent<TweenPosition>().enabled =false;
        goBg.transform.FindChild("ofuda").gameObject.SetActive(false);

        goBg.transform.FindChild("ita").gameObject.SetActive(false);
        goBg.transform.FindChild("kagami").gameObject.SetActive(true);

        GC_GameManager.goMask.SetActive(false);
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
    }
    /// <summary>
    /// No popup follow-up in this stage.
    /// </summary>
    protected override void closePopUpOpt()
    {
    }

    protected override void setItemTalkCommon(string strItemName)
    {

    }

    protected override void setItemGousei(string[] strArrArgs)
    {

    }

    /// <summary>
    /// Each Setting Call Action
    /// strArrArgsには、次のセリフのコードと変数値が入る
    /// 例）『22,50』
    /// </summary>
    /// <param name="strArrArgs"></param>
    protected override void setNextTalkOpt(string[] strArrArgs)
    {
        // Talk codes cause no scene change here beyond the game-over guard.
        if (GC_GameManager.bGameOver) return;
    }

    /// <summary>
    /// セリフが終わった時のオプション
    /// </summary>
    /// <param name="strArrArg"></param>
    protected override void setEndTalkOption(string[] strArrArg)
    {
        if (GC_GameManager.bGameOver) return;

        switch (strArrArg[0])
        {
            // Code 88 stops bgm2 over 1.5 seconds and plays bgm1.
            case "88" :
                //お札クリア

                AudioManager.instance._StopEffect("bgm2", 1.5f);
                AudioManager.instance._Play("bgm1"); 
                break;

            // Code 111 hides the footer and starts the result transition, which hides the footer
            // again itself.
            case "111":
                setFooterShowActive(false);
                StartCoroutine("scGoToResult");
                break;
        }

        // Runs after every ended talk that passes the game-over guard, including code 111.
        ctrlHeaderBtnShow(true);
    }

    private IEnumerator scGoToResult()
    {
        setFooterShowActive(false);
        // A 4-second fade with a 3.5-second wait, so the scene change is requested before the fade
        // completes.
        fadeInOut(false, 4f, 0f, 5000, "Black");
        GC_GameManager.goMask.SetActive(true);
        yield return new WaitForSeconds(3.5f);

        //最終クリアステージ数
        if (PPManager.instance.iClearStgNum < AppManager.instance.iChallengeStgNum)
        {
            // The stored clear count only rises, the same rule as in Stg1.
            PPManager.instance.setPP("ClearStgNum", AppManager.instance.iChallengeStgNum);
        }
        //クリアシーン番号

        upDateStringPrefs("StageCreared", 1, 7);
        //リザルト画面へ遷移
        AppManager.instance.strLoadScene = "Result";
        // Result becomes the target before Load opens; the StageCreared update above passes 1
        // where Stg1 passes 0.
        AppManager.instance.setMoveScene("Load");
    }

	#endregion

}
