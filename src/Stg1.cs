/*
 * Runs the opening stage, which ends in a game over. StartStg registers and plays the opening
 * music and rain, loads the dialogue data, fades in from black with header and footer hidden, sets
 * up ads, and starts scFirstTalk. scFirstTalk builds the background layers, shows the stage title
 * and opens talk 1. After that, StgBase calls the overrides as dialogue advances: code 26 removes
 * rain and thunder, code 44 destroys the cat and adds focus lines, and when code 44 ends the stage
 * vibrates, fades out and moves to the Result scene.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ステージ1、最初ゲームオーバー
/// </summary>
public class Stg1 : StgBase
{

	#region instance

    /// <summary>
    /// These are filled through the ref calls in scFirstTalk and removed in setNextTalkOpt;
    /// goIntensiveLine is only filled at talk code 44.
    /// </summary>
    private GameObject goEventBuck;                                                     //猫
    private GameObject goRain;                                                          //雨
    private GameObject goThunder;                                                       //雷
    private GameObject goIntensiveLine;                                                 //集中線
    private string strSkipNum;

    #endregion


	#region unity core method

	protected override void AwakeStg()
	{
	}

	protected override void StartStg()
	{
        #region サウンド登録

        // Background 17 matches the setBg call in scFirstTalk; bOpFlg is StgBase state marking
        // this first display.
        iNowBg = 17;
        //初回表示場所
        bOpFlg = true;
        // bgm2 is registered but not started here; the rain plays alongside the opening music
        // until code 26 turns it down.
        AudioManager.instance._SetData("bgm_op", enumSoundType.BGM, false, 1f, true);
        AudioManager.instance._SetData("bgm2", enumSoundType.BGM, false, 1f, true);
        AudioManager.instance._SetData("rain", enumSoundType.BGM, false, 0.7f,true);
        AudioManager.instance._SetData("subtitle", enumSoundType.SE, false, 0.7f, false);

        AudioManager.instance._Play("bgm_op");
        AudioManager.instance._Play("rain");
        #endregion

        #region セリフ(共通セット)

        setCsvData();
        #endregion

        #region ステージ遷移　フェードイン　FooterBtnを消す

        // An 8-second fade-in from black at depth 5000, running while scFirstTalk's 1.5-second and
        // 5-second waits pass.
        fadeInOut(true, 8f, 0f, 5000, "Black");
        GC_GameManager.goHeader.SetActive(false);
        GC_GameManager.C_FooterBtn.goParrent.SetActive(false);
        #endregion

        //広告を表示する
        if (!AppManager.instance.bkakinNoAd)
        {
            // When bkakinNoAd is false, banner 1 is shown, banner 2 is hidden and the native ad
            // view is shown; otherwise only the native view is hidden.
            AdsManager.instance.ctrlShowBanner(1, true);
            AdsManager.instance.ctrlShowBanner(2, false);
            AdsManager.instance.NendAdNative_View(true);
        }
        else
        {
            AdsManager.instance.NendAdNative_View(false);
        }

        StartCoroutine("scFirstTalk");
	}

    /// <summary>
    /// １、背景＋キャラ表示
    /// ３．タイトル表示
    /// ６．セリフスキップ
    /// </summary>
    /// <returns></returns>
    private IEnumerator scFirstTalk()
    {
        #region background Call
        // The bottom layer holds the cat and the middle layers hold rain and thunder. Each created
        // object is kept through ref so talk codes can remove it later.
        setBg("17");
        setBottomObj("Bg/event_buck", ref goEventBuck);
        setMiddleObj("Bg/Rain", ref goRain);
        setMiddleObj("Bg/Thunder", ref goThunder);
        yield return new WaitForSeconds(1.5f);
        #endregion

        #region Stage Title
        // With the earlier 1.5-second wait, the first talk opens 6.5 seconds after this coroutine
        // starts.
        screenStageTitle("00");     
        yield return new WaitForSeconds(5f);
        #endregion

        #region Talk Data Set
        // Closing a popup reopens this same talk through closePopUpOpt.
        ctrlTalk(1,true,true,false);
        strSkipNum = "1";       
        #endregion

    }

    /// <summary>
    /// 次のセリフへ行く
    /// </summary>
    protected override void closePopUpOpt()
    {
        ctrlTalk(1, true, true, false);
    }

    /// <summary>
    /// Each Setting Call Action
    /// strArrArgsには、次のセリフのコードと変数値が入る
    /// 例）『22,50』
    /// </summary>
    /// <param name="strArrArgs"></param>
    protected override void setNextTalkOpt(string[] strArrArgs)
    {
        // Once game over is flagged, talk events no longer change the scene.
        if ( GC_GameManager.bGameOver ) return;

        switch (strArrArgs[0])
        {
            case "26":
                //背景削除
                Destroy(goThunder);
                Destroy(goRain);
                // The objects are destroyed and their fields nulled, and the rain sound's volume
                // is reduced through PlaySoundVolumeReduce instead of being stopped outright.
                AudioManager.instance.PlaySoundVolumeReduce("rain",0.1f, 0.7f, 3f,false);
                goThunder = null;
                goRain = null;
                break;
            case "44":
                //猫破壊後集中線
                Destroy(goEventBuck);
                GC_GameManager.goFogs.SetActive(false);
                // The focus lines are created on the middle layer after the cat is destroyed and
                // the fog hidden.
                setMiddleObj("Effect/IntensiveLine", ref goIntensiveLine);
                break;
        }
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
            case "44":
                //ゲームオーバー（次ステージ不可）
                startVibe(0.01f,2f);
                StartCoroutine("scGoToResult");
                break;
        }
    }

    /// <summary>
    /// 次の画面(例：結果画面）に遷移する
    /// </summary>
    /// <returns></returns>
    private IEnumerator scGoToResult()
    {
        // The footer is hidden and a 5-second fade to black begins with the mask raised; the scene
        // change comes after 3.5 seconds, before the fade completes.
        setFooterShowActive(false);

        fadeInOut(false, 5f, 0f, 5000, "Black");
        GC_GameManager.goMask.SetActive(true);
        yield return new WaitForSeconds(3.5f);

        //最終クリアステージ数
        if (PPManager.instance.iClearStgNum < AppManager.instance.iChallengeStgNum)
        {
            PPManager.instance.setPP("ClearStgNum", AppManager.instance.iChallengeStgNum);
        }
        //クリアシーン番号
        upDateStringPrefs("StageCreared", 0, 7);
        //リザルト画面へ遷移
        AppManager.instance.strLoadScene = "Result";
        // Result is stored as the target before the Load scene is opened.
        AppManager.instance.setMoveScene("Load");
    }

	#endregion
}
