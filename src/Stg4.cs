/*
 * Runs one stage of a background-by-background adventure built on StgBase. It starts in background
 * 5, registers audio, shows the intro, and then answers collider taps, item pickups, item zooms
 * and talk callbacks by toggling scene objects, starting talks with ctrlTalk and running timed
 * coroutines. Progress lives in boolean flags. Each setObjOpteBgN method reads those flags
 * whenever its background is set up, so returning to a background rebuilds its state from them.
 * Talk numbers link the steps: setNextTalkOpt and setEndTalkOption react to specific IDs by
 * starting animations or granting items. The stage ends when talk 242 finishes, which saves clear
 * progress and loads the Result scene through Load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Stg4 : StgBase
{
    /// <summary>
    /// Current face of each of the six stone buttons in the SandBox zoom, 0 or 1. changeStoneBtn
    /// flips an entry on each press, and it is reset to all zeros whenever the puzzle zoom opens.
    /// </summary>
    private int[] iStoneBtnAry = new int[6];
    /// <summary>
    /// Target pattern for the stone puzzle. It is solved when every entry of iStoneBtnAry equals
    /// the entry at the same index, e.g. pressing buttons 1, 2, 4 and 6 once each from all zeros.
    /// </summary>
    private int[] iCorrectNoAry = { 1, 1, 0, 1, 0, 1 };
    /// <summary>
    /// Set on a later web tap while item5 is chosen. From then on the footer sends background 1
    /// left to 8 and background 6 right to 7.
    /// </summary>
    private bool bSpiderWebDestroy;       //背景6のクモの巣、背景8の遷移ブロックフラグ
    /// <summary>
    /// Set by the first web tap. It opens the item5 path on the web, and it makes BuddhaBreak start
    /// talk 243 (which grants item5) while item5 is not yet held.
    /// </summary>
    private bool bSpiderWebFirstTouch;
    /// <summary>
    /// Set when talk 102 ends. While it is false, tapping UndergroundLake starts talk 58.
    /// </summary>
    private bool bBusEvent;              //背景7、8遷移ブロックフラグ
    /// <summary>
    /// Set when item7 is used on SandBank. It hides background 7's TouchCol and lets later SandBank
    /// taps open the stone puzzle.
    /// </summary>
    private bool bBridge;               //背景7、8橋フラグ
    /// <summary>
    /// Set by changeStoneBtn once the pattern matches; it is never cleared in this class. It is
    /// needed, together with bBridge and !bItem8Get, for the gold bar to show.
    /// </summary>
    private bool bStonePuzzle;          //背景7、8パズルフラグ
    /// <summary>
    /// Set the first time a zoomed item closes in background 7 after item8 is held.
    /// item8DetailEvent requires it.
    /// </summary>
    private bool bItem8Event;
    /// <summary>
    /// Once set, background 8 shows SpiderLegs and MagicSquare and plays asi1, item8 talks switch
    /// to 203, the item's Effect child shows, and DarkShadow taps take effect.
    /// </summary>
    private bool bItem8Light;
    /// <summary>
    /// Set by the first DarkShadow tap after the light. It hides DarkShadow on later setups and is
    /// required before MagicSquare reacts to item8.
    /// </summary>
    private bool bDarkShadowClear;
    /// <summary>
    /// Makes talk 204 play only once after item8 lights up.
    /// </summary>
    private bool bItem8LightAfterTalk;
    private int iSpiderWebTouchNo;      //クモの巣クリック回数

    /// <summary>
    /// Scene object references, looked up with FindChild the first time their background is set up
    /// and reused afterwards. Some overlays are instead created through setBottomObj.
    /// </summary>
    private GameObject goBuddha;
    private GameObject goBuddhaBreak;
    private GameObject goSpidersWeb;
    private GameObject goSpidersWebFire;
    private GameObject goStone;
    private GameObject goEyeBlink;
    /// <summary>
    /// Created when talk 86 ends and destroyed by whichever Story1 or Story2 choice is tapped.
    /// </summary>
    private GameObject goStorySelect;
    private GameObject goKilledBySpiderStg3;
    private GameObject goJyoroAfterBus;
    private GameObject goPlate;
    private GameObject goSandBank;
    private GameObject goBridge;
    /// <summary>
    /// Rebuilt each time the puzzle zoom opens. Index i holds zoom child "Btns/(i+1)", so button
    /// number n is at index n-1.
    /// </summary>
    private GameObject[] goStoneBtns;
    private GameObject goGoldBar;
    private GameObject goDarkShadow;
    private GameObject goSpiderLegs;
    private GameObject goGoldBarInBg8;
    private GameObject goRock;
    private GameObject goMagicSquare;
    private GameObject goButterfly_5;
    private GameObject goButterfly_6;

    /// <summary>
    /// Cached web tweens. The scale tween gives the wobble on every tap and during burning; the
    /// alpha tween fades the web out after burning.
    /// </summary>
    private TweenScale twsSpidersWeb;
    private TweenAlpha twaSpidersWeb;

    protected override void AwakeStg()
    {
    }
    // Use this for initialization
    protected override void StartStg()
    {
        //BGMの設定        
        AudioManager.instance._SetData("bgm1", enumSoundType.BGM, false, 0.5f, true);
        AudioManager.instance._SetData("bgm2", enumSoundType.BGM, false, 0.5f, true);
        AudioManager.instance._SetData("bgm3", enumSoundType.BGM, false, 0.5f, true);
        // Only bgm1 is started in this class; bgm3 and bgm2 are only stopped here, at the ends of
        // talks 86 and 202.
        AudioManager.instance._SetData("match1", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("match2", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("gasa2", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("Fire", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("kachi", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("kaijyo", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("jinari", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("dokkosyo1", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("dokkosyo2", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("asi1", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("asi2", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("boyoyon", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._Play("bgm1");

        setCsvData();

        //背景5からの開始なのでスタート時は背景5のセットアップ
        iNowBg = 5;
        // iNowBg must be set before the setup calls, because setFooterBtnParamOpt switches on it.
        // With 5, the footer leads left to 4 and right to 6.
        bFirstShowPlaceBg05 = true;
        setObjBaseBg5();
        setObjOpteBg5();
        changeStageTitle("spot03", true);
        setFooterBtnParamOpt();

        //初期状態はヘッダー、フッターは非表示にしておく
        setHeaderShowActive(false);
        // Header and footer stay hidden until scfirstScene shows them after the stage title.
        setFooterShowActive(false);

        // Intro sequence: about 6.5 s of title display, then talk 1.
        StartCoroutine("scfirstScene");

        // バナー広告を表示
        if (!AppManager.instance.bkakinNoAd) {
            AdsManager.instance.ctrlShowBanner(1,true);
            AdsManager.instance.ctrlShowBanner(2,false);
            AdsManager.instance.NendAdNative_View(true);
        } else {
            AdsManager.instance.NendAdNative_View(false);
        }
    }

    /// <summary>
    /// 背景1のオプション系のオブジェクトの状態変化
    /// </summary>
    protected override void setObjOpteBg1()
    {
        // asi1 is started in background 8 and stopped on entering backgrounds 1 and 7, which are
        // background 8's footer neighbours.
        AudioManager.instance._Stop( new string[]{"asi1"} );
        // Unlike the other references, the plate is looked up again on every setup. The item7 case
        // of ctrlGetItem hides it through this field.
        goPlate = goBg.transform.FindChild("plate").gameObject;
        // Plate and UpCol are mutually exclusive: the plate shows until item7 is taken, and UpCol
        // after.
        goPlate.SetActive(!bItem7Get);
        goBg.transform.FindChild("UpCol").gameObject.SetActive(bItem7Get);

        tmpNull();         
    }

    /// <summary>
    /// 背景2のオプション系のオブジェクトの状態変化
    /// </summary>
    protected override void setObjOpteBg2()
    {
        tmpNull(); 
    }

    /// <summary>
    /// 背景3のオプション系のオブジェクトの状態変化
    /// </summary>
    protected override void setObjOpteBg3()
    {
        tmpNull(); 
    }

    /// <summary>
    /// 背景4のオプション系のオブジェクトの状態変化
    /// </summary>
    protected override void setObjOpteBg4()
    {
        if (goButterfly_6 == null) {
            goButterfly_6 = goBg.transform.FindChild("Butterfly_6").gameObject;
        }
        // Butterfly_6 shows only after a normal-end clear (flag 1) while character 5 of
        // cGetButterfry is not '1'. Background 7 uses index 4 for Butterfly_5 in the same way.
        if (PPManager.instance.iClearNormalEndFlg == 1 && PPManager.instance.cGetButterfry[5] != '1') {
            goButterfly_6.SetActive(true);
        } else {
            goButterfly_6.SetActive(false);
        }

        tmpNull();
    }

    /// <summary>
    /// 背景5のオプション系のオブジェクトの状態変化
    /// </summary>
    protected override void setObjOpteBg5()
    {
        if (goBuddha == null)
        {
            goBuddha = goBg.transform.FindChild("Buddha").gameObject;
            goBuddhaBreak = goBg.transform.FindChild("BuddhaBreak").gameObject;
        }
        // The broken statue is reset to opaque white with its alpha tween disabled, so any fade
        // left from earlier does not carry over when the background is rebuilt.
        goBuddhaBreak.GetComponent<UISprite>().color = new Color32(255,255,255,255);
        goBuddhaBreak.GetComponent<TweenAlpha>().enabled = false;
        goBuddha.SetActive(false);
        goBuddhaBreak.SetActive(true);
        // Cage and Rope are hidden on every setup of this background.
        goBg.transform.FindChild("Cage").gameObject.SetActive(false);
        goBg.transform.FindChild("Rope").gameObject.SetActive(false);

        tmpNull(); 
    }

    /// <summary>
    /// 背景6のオプション系のオブジェクトの状態変化
    /// </summary>
    protected override void setObjOpteBg6()
    {
        if (goSpidersWeb == null)
        {
            goSpidersWeb = goBg.transform.FindChild("SpidersWeb").gameObject;
            goSpidersWebFire = goSpidersWeb.transform.FindChild("Fire").gameObject;
            twsSpidersWeb = goSpidersWeb.GetComponent<TweenScale>();
            twaSpidersWeb = goSpidersWeb.GetComponent<TweenAlpha>();
        }
        // The web is only ever hidden here, after bSpiderWebDestroy. Before that it is left as the
        // scene has it.
        if (bSpiderWebDestroy)
        {
            goSpidersWeb.SetActive(false);
        }

        if (goStone == null)
        {
            goStone = goBg.transform.FindChild("Stone").gameObject;
        }
        // The stone stays visible until item6 is taken.
        goStone.SetActive(!bItem6Get);

        tmpNull(); 
    }

    /// <summary>
    /// 背景7のオプション系のオブジェクトの状態変化
    /// </summary>
    protected override void setObjOpteBg7()
    {
        AudioManager.instance._Stop( new string[]{"asi1"} );

        if (goSandBank == null)
        {
            // SandBank is activated only at its first lookup.
            goSandBank = goBg.transform.FindChild("SandBank").gameObject;
            goSandBank.SetActive(true);
        }
        if (goBridge == null)
        {
            goBridge = goBg.transform.FindChild("Bridge").gameObject;
        }
        if (bBridge)
        {
            // On return after the bridge is built, the alpha tween is disabled so the bridge shows
            // at once instead of fading in. While bBridge is false the bridge object is left
            // untouched.
            goBridge.GetComponent<TweenAlpha>().enabled = false;
            goBridge.SetActive(bBridge);
        }
        if (goGoldBar == null)
        {
            goGoldBar = goBg.transform.FindChild("GoldBar").gameObject;
        }
        if (goButterfly_5 == null) {
            goButterfly_5 = goBg.transform.FindChild("Butterfly_5").gameObject;
        }
        if (PPManager.instance.iClearNormalEndFlg == 1 && PPManager.instance.cGetButterfry[4] != '1') {
            goButterfly_5.SetActive(true);
        } else {
            goButterfly_5.SetActive(false);
        }

        // TouchCol is active only until the bridge exists; sc_KilledSpider also turns it off.
        goBg.transform.FindChild("TouchCol").gameObject.SetActive(!bBridge);
        // The gold bar needs all three conditions: bridge built, puzzle solved, item8 not yet
        // taken. closeBgZoomOpt applies the same check when a zoom closes here.
        if (bBridge && !bItem8Get && bStonePuzzle)
        {
            goGoldBar.SetActive(true);
        }
        else
        {
            goGoldBar.SetActive(false);
        }
        
        tmpNull(); 
    }

    /// <summary>
    /// 背景8のオプション系のオブジェクトの状態変化
    /// </summary>
    protected override void setObjOpteBg8()
    {
        if (bItem8Light) {
            AudioManager.instance._Play("asi1");
        }
        // goRock stands in as the marker that all five background 8 references have been cached
        // together.
        if (goRock == null)
        {
            goDarkShadow = goBg.transform.FindChild("DarkShadow").gameObject;
            goSpiderLegs = goBg.transform.FindChild("SpiderLegs").gameObject;
            goRock = goBg.transform.FindChild("Rock").gameObject;
            goGoldBarInBg8 = goBg.transform.FindChild("GoldBar").gameObject;
            goMagicSquare = goBg.transform.FindChild("MagicSquare").gameObject;
        }
        goDarkShadow.SetActive(!bDarkShadowClear);
        goSpiderLegs.SetActive(bItem8Light);
        goMagicSquare.SetActive(bItem8Light);

        // Rock is shown on every setup. This background's gold bar stays hidden until
        // sc_ClearMandara shows it.
        goRock.SetActive(true);
        goGoldBarInBg8.SetActive(false);

        tmpNull(); 
    }

    /// <summary>
    /// フッターボタンの設定
    /// </summary>
    protected override void setFooterBtnParamOpt()
    {
        // Before the web is destroyed, backgrounds 1 to 6 form a ring: 6 right leads to 1 and 1
        // left leads to 6. After it, 7 and 8 join, giving the ring 6 to 7 to 8 to 1. For example,
        // in background 6 the right button goes to 1 before the web burns and to 7 after.
        switch (iNowBg)
        {
            case 1:
                if (bSpiderWebDestroy)
                {
                    MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "8" });
                }
                else
                {
                    MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "6" });
                }
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "2" });
                break;
            case 2:
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "1" });
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "3" });
                break;
            case 3:
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "2" });
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "4" });
                break;
            case 4:
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "3" });
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "5" });
                break;
            case 5:
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "4" });
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "6" });
                break;
            case 6:
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "5" });
                if (bSpiderWebDestroy)
                {
                    MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "7" });
                }
                else
                {
                    MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "1" });
                }
                break;
            case 7:
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "6" });
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "8" });
                break;
            case 8:
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "7" });
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "1" });
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 各背景毎のコライダー系のイベント
    /// </summary>
    protected override void setBgCollider(string[] strArrArg)
    {
        // Any tap first hides the full-body talk image.
        if (GC_GameManager.C_TalkObj.goFullBodyBase.activeSelf)
        {
            GC_GameManager.C_TalkObj.goFullBodyBase.SetActive(false);
        }
        // strArrArg[0] is the name of the tapped collider.
        switch (strArrArg[0])
        {
            case "UpCol":
                ctrlTalk(8, true, false, false);
                break;
            case "CageUnder":
                setBgZm("ZmOri");
                break;
            case "BuddhaBreak":
                // Once the web has been touched and item5 is not held, talk 243 runs, and its end
                // grants item5. So item5 can only be obtained after the first web tap; otherwise
                // talk 2 plays.
                if (!bItem5Get && bSpiderWebFirstTouch)
                {
                    ctrlTalk(243, false, true, false);
                }
                else
                {
                    ctrlTalk(2, true, false, false);
                }
                break;
            case "Water":
                ctrlTalk(7, true, false, false);
                break;
            case "Door":
                ctrlTalk(5, true, false, false);
                break;
            case "SpidersWeb":
                // Every tap wobbles the web by replaying the scale tween from its start.
                AudioManager.instance._Play("boyoyon");
                twsSpidersWeb.ResetToBeginning();
                twsSpidersWeb.PlayForward();
                // The first tap always gives talk 14, even with item5 chosen. From the second tap
                // on, item5 chosen gives talk 37; without it, talk 6.
                if (!bSpiderWebFirstTouch)
                {
                    ctrlTalk(14, true, true, false);
                    bSpiderWebFirstTouch = true;
                }
                else if (GC_ItemManager.chkTargetItemChoice("item5") && bSpiderWebFirstTouch)
                {
                    ctrlTalk(37, true, true, false);
                    // The flag is set at tap time, so footer routing changes on the next footer
                    // setup even before the burn coroutines from talks 45 and 46 have run.
                    bSpiderWebDestroy = true;
                }
                else
                {
                    ctrlTalk(6, true, false, false);
                }
                break;
            case "UndergroundLake":
                if (!bBusEvent)
                {
                    ctrlTalk(58, true, true, false);
                }
                break;
            case "Story1":
                AudioManager.instance._Play("button");
                // Both story choices remove the selector and then branch to talk 89 or talk 103.
                DestroyObject(goStorySelect);
                ctrlTalk(89, true, true, false);
                break;
            case "Story2":
                AudioManager.instance._Play("button");
                DestroyObject(goStorySelect);
                ctrlTalk(103, true, true, false);
                break;
            case "Plate":
                // With item6 chosen, talk 120 starts with the header masked. The end of talk 122
                // then grants item7.
                if (GC_ItemManager.chkTargetItemChoice("item6"))
                {
                    ctrlTalk(120, true, true, false);
                    setHeaderMaskActive(true);
                }
                else
                {
                    ctrlTalk(118, true, true, false);
                }
                break;
            case "SandBank":
                // Three cases: item7 chosen builds the bridge; bridge built but puzzle unsolved
                // opens the SandBox zoom; no bridge and puzzle unsolved gives talk 110. Once the
                // puzzle is solved, a tap without item7 does nothing.
                if (GC_ItemManager.chkTargetItemChoice("item7"))
                {
                    bBridge = true;
                    StartCoroutine("sc_makeBridge");
                }
                else if (bBridge && !bStonePuzzle)
                {
                    setBgZm("SandBox");
                    // Puzzle progress restarts from all zeros each time the zoom opens.
                    for (int i = 0; i < iStoneBtnAry.Length;i++ )
                    {
                        iStoneBtnAry[i] = 0;
                    }
                    goStoneBtns = new GameObject[6];
                    for (int i = 0; i < 6; i++)
                    {
                        goStoneBtns[i] = goZmBg.transform.FindChild("Btns/"+(i+1).ToString()).gameObject;
                    }
                }
                else if (!bStonePuzzle)
                {
                    ctrlTalk(110, true, true, false);
                }
                break;
            case "GoldBar":
                // The end of talk 127 grants item8 if it is not already held.
                ctrlTalk(127, true, true, false);
                break;
            case "DarkShadow":
                // Reacts only after item8 has lit and only once, because bDarkShadowClear is set
                // right away.
                if (!bDarkShadowClear && bItem8Light)
                {
                    bDarkShadowClear = true;
                    setHeaderMaskActive(true);
                    ctrlTalk(206, true, true, false);
                    StartCoroutine("sc_ClearDarkShadow");
                }
                break;
            case "MagicSquare":
                // Needs item8 chosen and the shadow already cleared; sc_ClearMandara then consumes
                // item8.
                if (GC_ItemManager.chkTargetItemChoice("item8") && bDarkShadowClear)
                {
                    ctrlTalk(213, true, true, false);
                    StartCoroutine("sc_ClearMandara");
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// アイテム入手時のイベント
    /// </summary>
    protected override void ctrlGetItem(string[] strArrAtgs)
    {
        AudioManager.instance._Play("item");
        // Every pickup first plays the item sound and destroys objects tagged ItemIcon.
        MyLib.MyMethod.setDestroyTag("ItemIcon");
        // Each case shows the item zoomed, registers it, hides its scene object where it has one,
        // starts the item's talk and sets its flag.
        switch (strArrAtgs[0])
        {
            case "item5":
                //アイテムマネージャーから各種設定を呼ぶ
                GC_ItemManager.setZmItem("item5");
                GC_ItemManager.getItemCommon("item5", true);
                ctrlTalk(36, false, true, false);
                bItem5Get = true;
                break;
            case "item6":
                //アイテムマネージャーから各種設定を呼ぶ
                GC_ItemManager.setZmItem("item6");
                GC_ItemManager.getItemCommon("item6", true);
                goStone.SetActive(false);
                ctrlTalk(119, false, true, false);
                bItem6Get = true;
                break;
            case "item7":
                // item7 replaces item6, so item6 is consumed before item7 is added.
                GC_ItemManager.costItemCommon("item6");
                GC_ItemManager.setZmItem("item7");
                GC_ItemManager.getItemCommon("item7", true);
                goPlate.SetActive(false);
                ctrlTalk(123, false, true, false);
                bItem7Get = true;
                setHeaderMaskActive(false);
                break;
            case "item8":
                GC_ItemManager.setZmItem("item8");
                GC_ItemManager.getItemCommon("item8", true);
                goGoldBar.SetActive(false);
                ctrlTalk(128, false, true, false);
                bItem8Get = true;
                break;
        }
        // Runs after every call, including unmatched names, so the header is always masked when
        // this returns.
        setHeaderMaskActive(true);
    }

    /// <summary>
    /// アイテムボタン押下時に呼び出されるメソッドのタグ・ジャンプ先を設定する
    /// 共通部分
    /// </summary>
    protected override void setItemTalkCommon(string strItemName)
    {
        // Replays the same talks as the pickups. item8 switches to talk 203 once it has lit.
        switch (strItemName)
        {
            case "item5":
                ctrlTalk(36, false, true, false);
                break;
            case "item6":
                ctrlTalk(119, false, true, false);
                break;
            case "item7":
                ctrlTalk(123, false, true, false);
                break;
            case "item8":
                if (bItem8Light)
                {
                    ctrlTalk(203, false, true, false);
                }
                else
                {
                    ctrlTalk(128, false, true, false);
                }
                break;
            default:

                break;
        }
        // These run for every item name, including unmatched ones.
        GC_GameManager.goTap.SetActive(false);
        GC_GameManager.goZmItemCancelBtn.SetActive(true);
    }

    /// <summary>
    /// アイテムボタン押下時に呼び出されるメソッドのタグ・ジャンプ先を設定する
    /// 個別部分
    /// </summary>
    protected override void setItemGousei(string[] strArrArgs)
    {
    }

    /// <summary>
    /// 拡大した時のアイテム個別のイベント
    /// </summary>
    protected override void ctrlItemChoiceZmOpt(string sItemName)
    {
        switch (sItemName)
        {
            case "item8":
                // The Effect child on the zoomed item8 mirrors bItem8Light.
                if (bItem8Light)
                {
                    GC_ItemManager.goZmItem.transform.FindChild("Effect").gameObject.SetActive(true);
                }
                else
                {
                    GC_ItemManager.goZmItem.transform.FindChild("Effect").gameObject.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// 会話ウィンドウをタップで閉じたときの個別処理
    /// </summary>
    protected override void closePopUpOpt()
    {
    }

    /// <summary>
    /// アイテム消失イベント
    /// </summary>
    protected override void destroyZmItemOpt()
    {
        // Closing a zoomed item in background 7 after item8 is held hides the gold bar. The first
        // such close also plays talk 129 and sets bItem8Event.
        if (iNowBg == 7 && bItem8Get)
        {
            goGoldBar.SetActive(false);
            if (!bItem8Event)
            {
                bItem8Event = true;
                ctrlTalk(129, true, true, false);
            }
        }
        // After item8 lights, the next zoom close plays talk 204 once.
        if (bItem8Light && !bItem8LightAfterTalk)
        {
            bItem8LightAfterTalk = true;
            ctrlTalk(204, true, true, false);
        }
    }

    /// <summary>
    /// 拡大イベント
    /// </summary>
    protected override void closeBgZoomOpt()
    {
        // Re-shows the gold bar when a zoom closes in background 7, e.g. right after the puzzle is
        // solved inside the SandBox zoom, without the background being set up again.
        if (iNowBg == 7 && !bItem8Get && bStonePuzzle)
        {
            goGoldBar.SetActive(true);
        }
    }

    /// <summary>
    /// 次の文へ進むときのイベント
    /// </summary>
    protected override void setNextTalkOpt(string[] strArrArgs)
    {
        //ゲームオーバーレベルまで死亡率が達していたらこれ以上の処理が進まないようにしておく（年齢到達ではストーリーが止まらない）
        if (GC_GameManager.bGameOver)
        {
            return;
        }
        // strArrArgs[0] is the talk number as a string; these cases react when the talk advances
        // to that line.
        switch (strArrArgs[0])
        {
            case "45":
                // Talk 45 starts the burning and talk 46 fades the burnt web out.
                StartCoroutine("sc_SpidersWebFire");
                break;
            case "46":
                StartCoroutine("sc_SpidersWebFireEnd");
                break;
            case "73":
                StartCoroutine("sc_EyeClose");
                break;
            case "93":
                StartCoroutine("sc_OpenEyes");
                break;
            case "95":
                startVibe(0.02f,0.5f);
                break;
            case "154":
                startVibe(0.02f,0.5f);
                break;
            case "101":
                // Unity's null check on the object. The overlay is destroyed at talk 101 or at the
                // end of talk 102, whichever finds it first.
                if (goJyoroAfterBus)
                {
                    destroyObj(goJyoroAfterBus, true);
                }
                break;
            case "153":
                // Swaps the face sprite on the current still image.
                goStill.transform.FindChild("Img/Face").gameObject.GetComponent<UISprite>().spriteName = "kyuuketu_face2";
                break;
        }
    }

    /// <summary>
    /// 各文の終了イベント
    /// </summary>
    protected override void setEndTalkOption(string[] strArrArg)
    {
        //ゲームオーバーレベルまで死亡率が達していたらこれ以上の処理が進まないようにしておく（年齢到達ではストーリーが止まらない）
        if (GC_GameManager.bGameOver)
        {
            return;
        }
        switch (strArrArg[0])
        {
            case "56":
                // item5 is consumed only if still held, then the view moves to background 7
                // automatically.
                if (GC_ItemManager.chkTargetItemHave("item5"))
                {
                    GC_ItemManager.costItemCommon("item5");
                }
                StartCoroutine("sc_AutoMoveBg7");
                break;
            case "86":
                AudioManager.instance._Stop( new string[]{"bgm3"});
                // The eye overlay is created here only if talk 73's sc_EyeClose has not already
                // created it.
                if (goEyeBlink == null)
                {
                    setBottomObj("Effect/EyeBlinkReverse", ref goEyeBlink);
                }
                setBottomObj("Story/Stg4_StorySelect", ref goStorySelect);
                setFooterShowActive(false);
                break;
            case "102":
                // Ends the bus event, so later UndergroundLake taps do nothing.
                bBusEvent = true;
                if (goJyoroAfterBus)
                {
                    destroyObj(goJyoroAfterBus,true);
                }
                afterMoveSetFooterBtn(true,true,true);
                break;
            case "109":
                setFooterShowActive(false);
                StartCoroutine("sc_KilledSpider");
                break;
            case "122":
                ctrlGetItem(new string[] { "item7" });
                break;
            case "127":
                // The guard keeps a repeat of talk 127 from granting item8 twice.
                if (!bItem8Get)
                {
                    ctrlGetItem(new string[] { "item8" });
                }
                break;
            case "202":
                AudioManager.instance._StopEffect("bgm2", 1.5f);
                //立ち絵の削除
                if (goStill != null)
                {
                    destroyObj(goStill, true);
                }
                break;
            case "243":
                ctrlGetItem(new string[] { "item5" });
                break;
            case "242":
                StartCoroutine("scGoToResult");
                break;
            default:
                break;
        }
        // Runs after every talk end that is not game over, including unmatched IDs.
        ctrlHeaderBtnShow(true);
    }

    /// <summary>
    /// 拡大背景でのボタンを切り替え、またパズルをチェックする
    /// </summary>
    private void changeStoneBtn(string[] sAry)
    {
        AudioManager.instance._Play("kachi");
        // sAry[0] is the pressed button number, 1 to 6, as a string; int.Parse throws if it is not
        // a number. Button n is stored at index n-1.
        int iBtnNo = int.Parse(sAry[0]);
        bool bCorrect = true;
        // A 180-degree turn about the x axis shows the flipped face.
        goStoneBtns[iBtnNo - 1].transform.Rotate(new Vector3(180, 0, 0));
        if (iStoneBtnAry[iBtnNo - 1] == 0) 
        {
            iStoneBtnAry[iBtnNo - 1] = 1;
        }
        else
        {
            iStoneBtnAry[iBtnNo - 1] = 0;
        }
        // All six entries are checked on every press. From all zeros, pressing 1, 2, 4 and 6 gives
        // {1,1,0,1,0,1}, which matches the target.
        for (int i = 0; i < iStoneBtnAry.Length; i++)
        {
            if (!iStoneBtnAry[i].Equals(iCorrectNoAry[i]))
            {
                bCorrect = false;
            }
        }
        // Once matched, bStonePuzzle stays true even if more presses break the pattern.
        if (bCorrect)
        {
            AudioManager.instance._Play("kaijyo");
            startVibe(0.02f,0.5f);
            bStonePuzzle = true;
        }
    }

    private void item8DetailEvent()
    {
        // Runs once: it needs bItem8Event and an unlit item8. The light flag is set before the
        // coroutine starts, so a repeat call during the animation does not start it again.
        if (bItem8Event && !bItem8Light)
        {
            bItem8Light = true;
            StartCoroutine("sc_Item8Change");
        }
    }

    private IEnumerator scfirstScene()
    {
        // The 1.5 s wait comes before the stage title, and the 5 s wait keeps the title up before
        // the header and footer return.
        setAllNotActive(true, 7000);
        yield return new WaitForSeconds(1.5f);
        screenStageTitle("03");
        yield return new WaitForSeconds(5f);
        setHeaderShowActive(true);
        setFooterShowActive(true);
        setAllNotActive(false, 7000);

        ctrlTalk(1, true, true, false);
    }

    /// <summary>
    /// 曼荼羅消去
    /// </summary>
    private IEnumerator sc_ClearMandara()
    {
        // About 12 s sequence: show the gold bar, then ripple and fade the magic square, reverse
        // the bar's alpha, consume item8, switch asi1 to asi2, move the legs while vibrating, then
        // hide them and start talk 214.
        setAllNotActive(true, 7000);
        setBtnBlock(true);
        goGoldBarInBg8.SetActive(true);
        yield return new WaitForSeconds(1f);
        AudioManager.instance._Play("dokkosyo2");
        goMagicSquare.transform.FindChild("Hamon").gameObject.SetActive(true);
        goMagicSquare.transform.FindChild("MagicSquareParrent").gameObject.GetComponent<TweenAlpha>().enabled = true;
        goMagicSquare.transform.FindChild("MagicSquareParrent").gameObject.GetComponent<TweenScale>().enabled = true;
        yield return new WaitForSeconds(5f);
        goGoldBarInBg8.GetComponent<TweenAlpha>().PlayReverse();
        yield return new WaitForSeconds(1f);
        goMagicSquare.SetActive(false);
        goGoldBarInBg8.SetActive(false);
        // item8 is consumed only after the bar has faded and the square has been hidden.
        GC_ItemManager.costItemCommon("item8");
        AudioManager.instance._Stop( new string[]{"asi1"} );
        AudioManager.instance._Play("asi2");
        AudioManager.instance._Play("jinari");
        goSpiderLegs.GetComponent<TweenPosition>().enabled = true;
        startVibe(0.01f, 4f);
        yield return new WaitForSeconds(5f);
        AudioManager.instance._StopEffect("jinari", 2);
        goSpiderLegs.SetActive(false);
        setAllNotActive(false, 7000);
        setBtnBlock(false);
        ctrlTalk(214, true, true, false);
    }
    
    /// <summary>
    /// 闇の影を消去
    /// </summary>
    private IEnumerator sc_ClearDarkShadow()
    {
        setAllNotActive(true, 7000);
        setFooterShowActive(false);
        // The shadow fades while input is held for 2 s. It is deactivated 3 s after input returns.
        goDarkShadow.GetComponent<TweenAlpha>().enabled = true;
        yield return new WaitForSeconds(2f);
        setHeaderMaskActive(true);
        setAllNotActive(false, 7000);
        yield return new WaitForSeconds(3f);
        goDarkShadow.SetActive(false);
    }

    private IEnumerator sc_makeBridge()
    {
        setAllNotActive(true, 7000);
        GC_GameManager.goTalkCommon.SetActive(false);
        // item7 is consumed here; bBridge was already set by the SandBank tap.
        GC_ItemManager.costItemCommon("item7");
        AudioManager.instance._Play("gasa2");
        goBridge.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        GC_GameManager.goTalkCommon.SetActive(true);
        setAllNotActive(false, 7000);
        ctrlTalk(124, true, true, false);
    }

    private IEnumerator sc_SpidersWebFire()
    {
        // item5 is consumed and the web's collider disabled, so the burning web can no longer be
        // tapped.
        GC_ItemManager.costItemCommon("item5");
        goSpidersWeb.GetComponent<BoxCollider>().enabled = false;
        AudioManager.instance._Play("match2");
        setAllNotActive(true, 7000);
        AudioManager.instance._Play("Fire");
        goSpidersWebFire.SetActive(true);
        twsSpidersWeb.ResetToBeginning();
        twsSpidersWeb.PlayForward();
        yield return new WaitForSeconds(1f);
        setAllNotActive(false, 7000);
    }

    private IEnumerator sc_SpidersWebFireEnd()
    {
        setAllNotActive(true, 7000);
        twaSpidersWeb.enabled = true;
        yield return new WaitForSeconds(3f);
        goSpidersWeb.SetActive(false);
        setAllNotActive(false, 7000);
    }

    /// <summary>
    /// 自動的に背景7に移動させるためのメソッド
    /// 停留所を出るときのアイテムに関する獲得イベントをごまかすのが目的
    /// </summary>
    private IEnumerator sc_AutoMoveBg7()
    {
        setAllNotActive(true, 7000);
        // The footer is set as if from background 6 before the move. The fade-out lasts 2 s, and
        // the move happens at 1.8 s while the screen is dark, then it fades back in.
        setFooterBtnParam(6);
        fadeInOut(false, 2f, 0f, 5000, "Black");
        yield return new WaitForSeconds(1.8f);
        moveView(new string[] { "7" });
        afterMoveSetFooterBtn(false,true,true);
        fadeInOut(true, 2f, 0f, 5000, "Black");
        setAllNotActive(false, 7000);
    }

    private IEnumerator sc_EyeClose()
    {
        setAllNotActive(true, 7000);
        // Creates the eye overlay that talk 86, sc_OpenEyes and sc_KilledSpider later use.
        setBottomObj("Effect/EyeBlinkReverse", ref goEyeBlink);
        yield return new WaitForSeconds(2f);
        setAllNotActive(false, 7000);
    }

    private IEnumerator sc_KilledSpider()
    {
        setAllNotActive(true, 7000);
        fadeInOut(false, 2f, 0f, 5000, "Black");
        yield return new WaitForSeconds(1.8f);
        // The switch happens while the screen is black: TouchCol is turned off, the spider overlay
        // added and the eye overlay destroyed.
        goBg.transform.FindChild("TouchCol").gameObject.SetActive(false);
        setBottomObj("Effect/KilledBySpiderStg3", ref goKilledBySpiderStg3);
        destroyObj(goEyeBlink, true);
        fadeInOut(true, 2f, 0f, 5000, "Black");
        setAllNotActive(false, 7000);
    }

    /// <summary>
    /// 背景7のイベント用のアイテムゲット後の目を見開くシーン
    /// </summary>
    private IEnumerator sc_OpenEyes()
    {
        setAllNotActive(true, 7000);
        setBtnBlock(true);
        yield return new WaitForSeconds(1f);
        // Both eyelids open over 5 s by reversing their position tweens. Their alpha fades start
        // at 4.5 s, and the overlay is destroyed 4 s after input returns.
        goEyeBlink.transform.FindChild("Up").gameObject.GetComponent<TweenPosition>().duration = 5f;
        goEyeBlink.transform.FindChild("Down").gameObject.GetComponent<TweenPosition>().duration = 5f;
        goEyeBlink.transform.FindChild("Up").gameObject.GetComponent<TweenPosition>().PlayReverse();
        goEyeBlink.transform.FindChild("Down").gameObject.GetComponent<TweenPosition>().PlayReverse();
        setBottomObj("Effect/JyoroAfterBus", ref goJyoroAfterBus);
        yield return new WaitForSeconds(4.5f);
        goEyeBlink.transform.FindChild("Up").gameObject.GetComponent<TweenAlpha>().enabled = true;
        goEyeBlink.transform.FindChild("Down").gameObject.GetComponent<TweenAlpha>().enabled = true;
        setAllNotActive(false, 7000);
        setBtnBlock(false);
        yield return new WaitForSeconds(4f);
        destroyObj(goEyeBlink, true);
    }

    private IEnumerator sc_Item8Change()
    {
        setAllNotActive(true, 7000);
        AudioManager.instance._Play("dokkosyo1");
        // Lights the zoomed item's Effect, then talk 203 follows 2 s later.
        GC_ItemManager.goZmItem.transform.FindChild("Effect").gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        setAllNotActive(false, 7000);
        ctrlTalk(203,false,true,false);
    }

    private IEnumerator scGoToResult()
    {
        setFooterShowActive(false);
        fadeInOut(false, 5f, 0f, 5000, "Black");
        GC_GameManager.goMask.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        //出口までちゃんと到達していないとクリア済みにならないように
        if (PPManager.instance.iClearStgNum < AppManager.instance.iChallengeStgNum)
        {
            PPManager.instance.setPP("ClearStgNum", AppManager.instance.iChallengeStgNum);
        }
        upDateStringPrefs("StageCreared", 3, 7);
        // The target scene is stored before the move to Load.
        AppManager.instance.strLoadScene = "Result";
        AppManager.instance.setMoveScene("Load");
    }
}
