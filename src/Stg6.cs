/*
 * Runs one stage of a tap-driven scene: it registers sounds, sets up each numbered background
 * (1–15) as it is shown, and reacts to taps, item pickups and talk events through the StgBase
 * override hooks. Progress lives in private flags and counters such as iBuddhaHead, iFishingRod,
 * bUnagiEvent, bFishingDone and bPresentUnagi, which each hook reads to choose a talk number or
 * what to show. The puzzle chain runs: light item13, place it and then item12 on the headless
 * statue, watch the Unagi in the puddle, build the rod, fish, give item18 away, open the big door,
 * then use the lit item14 on the magic square. setEndTalkOption turns the end of many talks into
 * the next coroutine, and most coroutines finish by opening another talk, so talks and coroutines
 * form one loop. Scene objects are looked up with FindChild and cached in fields, so hooks that
 * use a cache expect the method that fills it to have run first.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using MyLib;

public class Stg6 : StgBase {

    /// <summary>
    /// Set only in item14DetailEvent; it shows MagicSquare and SpiderLegs in Bg14, lights the
    /// Effect child on the zoomed item, and is needed for sc_ClearMandara.
    /// </summary>
    bool bItem14Light = false;
    /// <summary>
    /// Set the first time item14 is shown in detail (setItemTalkCommon); item14DetailEvent will not
    /// light the item until this is true.
    /// </summary>
    bool bItem14GetZmOut = false;
    /// <summary>
    /// Set when item13 is used on "Light"; after that item13 can go onto the headless statue, and
    /// its zoomed sprite becomes item_rou2.
    /// </summary>
    bool bCandleChange = false;
    /// <summary>
    /// Splits the item13 detail talk once it is lit: the first view gives talk 8 and sets this
    /// flag, later views give talk 171.
    /// </summary>
    bool bCandleFireZm = false;
    /// <summary>
    /// Set by end of talk 83 and by end of talk 108 respectively; destroyZmItemOpt consumes each
    /// one once, clearing it as it plays the follow-up talk.
    /// </summary>
    bool bFishingFaled = false;
    bool bFishingFaled2 = false;
    /// <summary>
    /// Set by end of talk 121; it keeps the Unagi hidden in ZmPuddle and lets the SpiderGirl figure
    /// appear on Bg10.
    /// </summary>
    bool bFishingDone = false;
    /// <summary>
    /// Set when item18 is given to SpiderGirl; it hides the figure again and makes BigDoor give
    /// talk 140 until the door opens.
    /// </summary>
    bool bPresentUnagi = false;
    bool bOpenBigDoor = false;
    /// <summary>
    /// bUnagiEvent is set after the first escape in sc_escapeUnagi; bUnagiEventAfterTalk after talk
    /// 29 on closing ZmPuddle. Both are needed before item16 can be picked up.
    /// </summary>
    bool bUnagiEvent = false;
    bool bUnagiEventAfterTalk = false;
    bool bFirstTalkAfterGetItem12 = false;
    bool bFirstTalkAfterGetItem17 = false;
    /// <summary>
    /// Counts taps on the box door since ZmBuddhaBox last opened: 1 and 2 show the next door
    /// sprite; the second tap also disables the door collider.
    /// </summary>
    int iTapBuddhaBoxDoor = 0;
    /// <summary>
    /// Statue head state: 0 empty, 1 after item13 is placed, 2 after item12 is placed. Value 2 lets
    /// the Unagi and the Bg11 gold bar appear.
    /// </summary>
    int iBuddhaHead = 0;
    /// <summary>
    /// Rod stage: 0 unbuilt, 1 after item15, 2 after item17, 3 after the first failed catch (talk
    /// 83), 4 after the second (talk 108).
    /// </summary>
    int iFishingRod = 0;
    /// <summary>
    /// Object caches filled with FindChild on first use; the implicit Unity bool test also fails
    /// for destroyed objects, so a lookup reruns if the cached object was destroyed.
    /// </summary>
    GameObject goBuddha;
    GameObject goBuddhaBreak;
    GameObject goDoor;
    GameObject goDoorRope;
    GameObject goBg9Shadows;
    GameObject goBg9LightEffect;
    GameObject goBg9GuideArrows;
    GameObject goMoveNextBg4;
    GameObject goPanelBg10;
    GameObject goGoldBarInBg11;
    GameObject goRodInBg11;
    GameObject goBuddhaHeadInBg7;
    GameObject goBuddhaHeadInBg11;
    GameObject goCandleInBuddhaBox;
    GameObject goUnagi;
    GameObject goHamon1;
    GameObject goYarnInBg6;
    GameObject goEarthwormInBg3;   
    GameObject goFishingRodInZmPuddle;
    GameObject goFishingRodDefo;
    GameObject goFishingRodAct;
    /// <summary>
    /// These Unagi, ripple and rod references are assigned only in the ZmPuddle branch of
    /// setBgZmOpt, so they stay null until that zoom view has opened once.
    /// </summary>
    UISprite uisUnagi;
    TweenAlpha twaUnagi;
    TweenScale twsUnagi;
    TweenScale twsHamon1;
    TweenAlpha twaHamon1;
    GameObject goZmOutBtnInPuddle;
    GameObject goBigDoorInBg12;
    TweenAlpha twaBigDoorInBg12;
    GameObject goGoldBarInBg14;
    GameObject goMagicSquare;
    GameObject goSpiderLegs;
    GameObject goButterfly_9;
    GameObject goButterfly_10;

    protected override void AwakeStg() {
    }

    // Use this for initialization
    protected override void StartStg() {

        // Set before setFooterBtnParamOpt so the footer buttons point at the neighbours of Bg3,
        // giving left 2 and right 4.
        iNowBg = 3;

        bFirstShowPlaceBg11 = true;

        // BGM
        AudioManager.instance._SetData("bgm1", enumSoundType.BGM, false, 0.5f, true);
        // BGM
        AudioManager.instance._SetData("bgm2", enumSoundType.BGM, false, 0.5f, true);

        // SE
        AudioManager.instance._SetData("akanai", enumSoundType.SE, false, 1.0f, false);
        // SE
        AudioManager.instance._SetData("dokkosyo1", enumSoundType.SE, false, 1.0f, false);
        // SE
        AudioManager.instance._SetData("dokkosyo2", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("butudan", enumSoundType.SE, false, 1.0f, false);
        // SE
        AudioManager.instance._SetData("asi1", enumSoundType.SE, false, 0.5f, true);
        // SE
        AudioManager.instance._SetData("asi2", enumSoundType.SE, false, 0.5f, true);
        // SE
        AudioManager.instance._SetData("item", enumSoundType.SE, false, 0.5f, false);
        // SE
        AudioManager.instance._SetData("jinari", enumSoundType.SE, false, 0.5f, false);

        AudioManager.instance._SetData("gasa1", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("Water3", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("Water4", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("kaijyo", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("turi1", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("turi2", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("mon", enumSoundType.SE, false, 1.0f, false);
        // Every key this class later passes to _Play or _Stop is registered above, so a new sound
        // key needs its own _SetData call first.
        AudioManager.instance._Play("bgm1");

        // CSV data is loaded before the Bg3 object setup and the title that follow.
        setCsvData();

        setObjBaseBg3();

        setObjOpteBg3();

        changeStageTitle("spot05", true);

        setFooterBtnParamOpt();

        // Header and footer stay hidden during the intro; scfirstScene shows them again after its
        // 6.5 seconds of waits.
        setHeaderShowActive(false);
        setFooterShowActive(false);

        StartCoroutine("scfirstScene");

        // If bkakinNoAd is false, banner 1 is shown, banner 2 hidden and the native ad turned on;
        // otherwise only the native ad is turned off.
        if (!AppManager.instance.bkakinNoAd) {
            AdsManager.instance.ctrlShowBanner(1, true);
            AdsManager.instance.ctrlShowBanner(2, false);
            AdsManager.instance.NendAdNative_View(true);
        } else {
            AdsManager.instance.NendAdNative_View(false);
        }
    }


    protected override void setObjOpteBg1() {
        tmpNull();
    }

    protected override void setObjOpteBg2() {
        tmpNull();
    }

    protected override void setObjOpteBg3() {

        // 地虫
        if (!(goEarthwormInBg3)) goEarthwormInBg3 = goBg.transform.FindChild("Earthworm").gameObject;
        // The earthworm shows only while the rod is at stage 1 and item17 has not been taken, so
        // it appears after item15 is tied on and disappears once picked up.
        if (iFishingRod == 1 && !bItem17Get) {
            goEarthwormInBg3.SetActive(true);
        } else {
            goEarthwormInBg3.SetActive(false);
        }

        tmpNull();
    }

    protected override void setObjOpteBg4() {

        // ドア
        if (!(goDoor)) {
            goDoor = goBg.transform.FindChild("Door").gameObject;
            goDoorRope = goBg.transform.FindChild("Door/DoorRope").gameObject;
            // コースチェンジ用移動エリア
            goMoveNextBg4 = goBg.transform.FindChild("moveNext").gameObject;
        }
        goDoorRope.SetActive(false);
        goDoor.SetActive(false);
        goMoveNextBg4.SetActive(true);

        tmpNull();
    }

    protected override void setObjOpteBg5() {

        // 仏の顔
        if(!(goBuddha)){
            goBuddha = goBg.transform.FindChild("Buddha").gameObject;
            goBuddhaBreak = goBg.transform.FindChild("BuddhaBreak").gameObject;
        }
        // Restores full opacity and stops the alpha tween, so the broken statue is drawn fully
        // visible each time Bg5 is set up.
        goBuddhaBreak.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
        goBuddhaBreak.GetComponent<TweenAlpha>().enabled = false;

        goBuddha.SetActive(false);
        goBuddhaBreak.SetActive(true);

        goBg.transform.FindChild("Cage").gameObject.SetActive(false);
        goBg.transform.FindChild("Rope").gameObject.SetActive(false);

        tmpNull();
    }

    protected override void setObjOpteBg6() {

        goBg.transform.FindChild("SpidersWeb").gameObject.SetActive(false);

        if (!(goYarnInBg6)) goYarnInBg6 = goBg.transform.FindChild("Tegus").gameObject;
        // The Tegus object stays visible until item15 has been picked up.
        goYarnInBg6.SetActive(!bItem15Get);

        tmpNull();
    }

    protected override void setObjOpteBg7() {

        if (!(goBuddhaHeadInBg7)) goBuddhaHeadInBg7 = goBg.transform.FindChild("BuddhaHead").gameObject;
        // The head in Bg7 is hidden once item12 is held.
        goBuddhaHeadInBg7.SetActive(!bItem12Get);

        tmpNull();
    }

    protected override void setObjOpteBg8() {

        if (!(goButterfly_9)) goButterfly_9 = goBg.transform.FindChild("Butterfly_9").gameObject;
        // The butterfly appears only when iClearNormalEndFlg is 1 and its slot in cGetButterfry is
        // not '1'; Butterfly_9 uses index 8, so slots are numbered one lower than the object.
        if (PPManager.instance.iClearNormalEndFlg == 1 && PPManager.instance.cGetButterfry[8] != '1') {
            goButterfly_9.SetActive(true);
        } else {
            goButterfly_9.SetActive(false);
        }

        tmpNull();
    }

    protected override void setObjOpteBg9() {
        
        // 灯り
        if (!(goBg9Shadows)) {
            goBg9Shadows = goBg.transform.FindChild("Shadows").gameObject;
            goBg9LightEffect = goBg.transform.FindChild("LightEffect").gameObject;
            goBg9GuideArrows = goBg.transform.FindChild("GuideArrows").gameObject;
        }

        afterMoveSetFooterBtn(true, true, true);

        // Bg9 always shows its light effect and guide arrows and never the shadows.
        goBg9Shadows.SetActive(false);
        goBg9GuideArrows.SetActive(true);
        goBg9LightEffect.SetActive(true);  

        // Also called on Bg9 and Bg11; the figure shows only when iNowBg is 10, so these calls
        // hide a figure left from Bg10.
        screenStandSpiderGirlInBg10();

        tmpNull();
    }

    protected override void setObjOpteBg10() {

        if (!(goPanelBg10)) goPanelBg10 = goBg.transform.FindChild("Panel").gameObject;
        goPanelBg10.SetActive(false);

        screenStandSpiderGirlInBg10();

        tmpNull();
    }

    protected override void setObjOpteBg11() {

        if (!(goGoldBarInBg11)) {
            goGoldBarInBg11 = goBg.transform.FindChild("GoldBar").gameObject;
            goRodInBg11 = goBg.transform.FindChild("Rod").gameObject;
            goBuddhaHeadInBg11 = goBg.transform.FindChild("BuddaHead").gameObject;
        }
        // The gold bar is turned on here only once the head is placed and item14 is not held; in
        // any other case it keeps the state last set by sc_GoldBarScreen or ctrlGetItem.
        if (iBuddhaHead == 2 && !bItem14Get) {
            goGoldBarInBg11.SetActive(!(bItem14Get));
        } 
        goRodInBg11.SetActive(!(bItem16Get));

        // Redraws the Bg11 head overlay to match iBuddhaHead.
        changeBuddhaHead(iBuddhaHead);

        screenStandSpiderGirlInBg10();

        tmpNull();

    }

    protected override void setObjOpteBg12() {

        if (!(goBigDoorInBg12)) {
            goBigDoorInBg12 = goBg.transform.FindChild("Door").gameObject;
            twaBigDoorInBg12 = goBigDoorInBg12.GetComponent<TweenAlpha>();
        }
        // Arrows are hidden while the door waits to be opened; end of talk 146 shows them again.
        if (bPresentUnagi && !bOpenBigDoor) goBg.transform.FindChild("GuideArrows").gameObject.SetActive(false);
        // Once bOpenBigDoor is set the door object is not shown again on later visits.
        goBigDoorInBg12.SetActive(!bOpenBigDoor);

        afterMoveSetFooterBtn(false, true, true);

        tmpNull();
    }

    protected override void setObjOpteBg13() {

        afterMoveSetFooterBtn(true, true, true);

        // Bg13 and Bg15 fade out the asi1 sound that setObjOpteBg14 starts.
        AudioManager.instance._StopEffect("asi1", 1.5f);

        tmpNull();
    }

    protected override void setObjOpteBg14() {

        if (!(goMagicSquare)) {
            goMagicSquare = goBg.transform.FindChild("MagicSquare").gameObject;
            goSpiderLegs = goBg.transform.FindChild("SpiderLegs").gameObject;
            goGoldBarInBg14 = goBg.transform.FindChild("GoldBar").gameObject;
        }
        goMagicSquare.SetActive(bItem14Light);
        goSpiderLegs.SetActive(bItem14Light);
        // asi1 plays only when the legs are visible, which means bItem14Light is true.
        if (goSpiderLegs.activeSelf) {
            AudioManager.instance._Play("asi1");
        }
        // The Bg14 gold bar stays hidden until sc_ClearMandara shows it.
        goGoldBarInBg14.SetActive(false);

        tmpNull();
    }

    protected override void setObjOpteBg15() {

        AudioManager.instance._StopEffect("asi1", 1.5f);

        tmpNull();
    }

    protected override void setFooterBtnParamOpt() {
        // Binds the footer arrows to moveView with the neighbour background number. 1–8 form a
        // ring (8's right goes to 1, 1's left to 8), while 9–11 and 13–15 form separate three-way
        // rings.
        switch (iNowBg) {
            case 1:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "8" }, false);
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "2" }, false);
                break;
            case 2:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "1" }, false);
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "3" }, false);
                break;
            case 3:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "2" }, false);
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "4" }, false);
                break;
            case 4:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "3" }, false);
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "5" }, false);
                break;
            case 5:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "4" }, false);
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "6" }, false);
                break;
            case 6:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "5" }, false);
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "7" }, false);
                break;
            case 7:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "6" }, false);
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "8" }, false);
                break;
            case 8:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "7" }, false);
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "1" }, false);
                break;
            case 9:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "11" }, false);
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "10" }, false);
                break;
            case 10:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "9" }, false);
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "11" }, false);
                break;
            case 11:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "10" }, false);
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "9" }, false);
                break;
            case 12:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "" }, false);
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "" }, false);
                break;
            case 13:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "14" }, false);
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "15" }, false);
                break;
            case 14:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "15" }, false);
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "13" }, false);
                break;
            case 15:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "13" }, false);
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "14" }, false);
                break;
        }
    }

    protected override void setBgCollider(string[] strArrArg) {

        // Clears any full-body talk figure before a tap is handled, so each tap starts without it.
        if (GC_GameManager.C_TalkObj.goFullBodyBase.activeSelf) {
            GC_GameManager.C_TalkObj.goFullBodyBase.SetActive(false);
        }
        // The key is the first argument bound to the tapped collider; keys not listed here do
        // nothing.
        switch (strArrArg[0]) {
            case "BuddhaDense":
                ctrlTalk(1,false,true, false);
                break;
            case "CageUnder":
                setBgZm("ZmOri");
                break;
            case "BuddhaNoHead":

                // Head placement: from 0, a chosen item13 that has been lit (bCandleChange) moves
                // to 1; from 1, a chosen item12 moves to 2 and consumes it.
                switch (iBuddhaHead) {
                    case 1:

                        if (GC_ItemManager.chkTargetItemChoice("item12")) {
                            iBuddhaHead = 2;
                            GC_ItemManager.costItemCommon("item12");
                            StartCoroutine("sc_BuddhaHeadOn");
                        } else {
                            ctrlTalk(2, false, true, false);
                        }

                        break;
                    case 2:
                        // At stage 2 a tap only re-applies the head sprite.
                        goBuddhaHeadInBg11.GetComponent<UISprite>().spriteName = "bg11_atama";
                        break;
                    default:

                        // item12 is checked first, so holding it before anything is placed gives
                        // talk 6 even when a lit item13 is also held.
                        if (GC_ItemManager.chkTargetItemChoice("item12")) {
                            ctrlTalk(6, false, true, false);
                        } else if (GC_ItemManager.chkTargetItemChoice("item13") && bCandleChange) {
                            iBuddhaHead = 1;
                            GC_ItemManager.costItemCommon("item13");
                            goBuddhaHeadInBg11.SetActive(true);
                            ctrlTalk(9, false, true, false);
                        }
                        else {
                            ctrlTalk(2, false, true, false);
                        }
                        break;

                }
                break;

            case "UpCol":
                ctrlTalk(8,true, false, false);
                break;
            case "BuddhaBreak":
                ctrlTalk(2,true,false, false);
                break;
            case "Water":
                ctrlTalk(7,true,false, false);
                break;
            case "BigDoor":
                // Only after the present is given and before the door opens does a tap start talk
                // 140; in every other case it gives talk 12 and plays "akanai".
                if (bPresentUnagi && !bOpenBigDoor) {
                    ctrlTalk(140, true, true, false);
                } else {
                    ctrlTalk(12, false, false, false);
                    AudioManager.instance._Play("akanai");
                }
                break;
            case "Puddle":
                setBgZm("ZmPuddle");
                break;
            case "BuddhaBox":
                // Resets the tap counter so the door sequence restarts each time the box is
                // zoomed.
                iTapBuddhaBoxDoor = 0;
                setBgZm("ZmBuddhaBox");
                break;
            case "OpenBuddhaBoxDoor":

                // The counter is raised first: the first tap gives 1 (sprite 2), the second gives
                // 2 (sprite 3) and turns the collider off, so no third tap arrives.
                iTapBuddhaBoxDoor++;
                UISprite uisDoor = goZmBg.transform.FindChild("BoxBase/Door").gameObject.GetComponent<UISprite>();
                switch(iTapBuddhaBoxDoor){
                    case 1:
                        AudioManager.instance._Play("butudan");
                        uisDoor.spriteName = "bg10_zoom_butudantobira2";
                        break;
                    case 2:
                        AudioManager.instance._Play("butudan");
                        uisDoor.spriteName = "bg10_zoom_butudantobira3";
                        goZmBg.transform.FindChild("BoxBase/Door").gameObject.GetComponent<BoxCollider>().enabled = false;
                        break;
                    default:
                        uisDoor.spriteName = "bg10_zoom_butudantobira1";
                        break;
                }
                break;
            case "Light":
                // Lights item13 only once: bCandleChange blocks repeats. The number from
                // chkTargetItemNum is used one-based, so slot 3 updates goArrItemIcon[2].
                if (GC_ItemManager.chkTargetItemChoice("item13") && !bCandleChange) {
                    bCandleChange = true;
                    iTmp = GC_ItemManager.chkTargetItemNum("item13");
                    GC_ItemManager.goArrItemIcon[(iTmp - 1)].GetComponent<UISprite>().spriteName = "itemicon_item13_2";
                    // Re-selects the item with its slot number so the zoomed view picks up the
                    // changed sprite.
                    ctrlItemChoice(new string[] { iTmp.ToString(), "item13" });
                }

                break;
            case "Watch":
                ctrlTalk(147,true,true, false);
                break;
            case "Unagi":

                // First tap, before the event, gives talk 23; its end (talk 26) starts the first
                // escape.
                if (!(bUnagiEvent)) {
                    ctrlTalk(23, true, true, false);
                } else if (GC_ItemManager.chkTargetItemChoice("item16") && bUnagiEvent) {
                    // With the rod chosen, stage 1 gives talk 66 and stage 2 hides the puddle's
                    // close button and starts talk 68; stages 3 and 4 do nothing; stage 0 makes
                    // the Unagi escape.
                    switch (iFishingRod) {
                        case 1:
                            ctrlTalk(66,false,true, false);
                            break;
                        case 2:
                            goZmOutBtnInPuddle.SetActive(false);
                            ctrlTalk(68, true, true, false);
                            break;
                        case 3:
                            break;
                        case 4:
                            break;
                        default:
                            StartCoroutine("sc_escapeUnagi");
                            break;
                    }
                } else {
                    // Taps after the event without the rod chosen make the Unagi escape.
                    StartCoroutine("sc_escapeUnagi");
                }
                break;
            case "SpiderGirl":
                
                // Giving item18 sets bPresentUnagi before the talk and consumes the item; in all
                // other cases talk 123 plays.
                if (GC_ItemManager.chkTargetItemChoice("item18")) {
                    bPresentUnagi = true;
                    ctrlTalk(124, true, true, false);
                    GC_ItemManager.costItemCommon("item18");
                } else {
                    ctrlTalk(123, true, true, false);
                }
                break;
            case "MagicSquare":
                // Both the chosen item14 and its lit state are needed to finish the square;
                // otherwise talk 148 plays.
                if (GC_ItemManager.chkTargetItemChoice("item14") && bItem14Light) {
                    StartCoroutine("sc_ClearMandara");
                }else {
                    ctrlTalk(148,true,true, false);
                }
                break;
        }
    }

    protected override void ctrlGetItem(string[] strArrAtgs) {
        // Clears objects tagged ItemIcon before the new item is shown.
        MyMethod.setDestroyTag("ItemIcon");
        switch (strArrAtgs[0].ToString()) {
            // Each case plays the pickup sound, shows and adds the item, hides its scene object,
            // opens its talk and sets the matching held flag.
            case "item14":

                AudioManager.instance._Play("item");
                GC_ItemManager.setZmItem("item14");
                GC_ItemManager.getItemCommon("item14", true);
                goGoldBarInBg11.SetActive(false);
                ctrlTalk(17,false,true, false);
                bItem14Get = true;
                break;
            case "item15":

                AudioManager.instance._Play("item");
                GC_ItemManager.setZmItem("item15");
                GC_ItemManager.getItemCommon("item15", true);
                goYarnInBg6.SetActive(false);
                ctrlTalk(56,false,true, false);
                bItem15Get = true;

                break;
            case "item16":
                // The rod can be taken only after the Unagi event and its follow-up talk;
                // otherwise the method returns early and skips setHeaderMaskActive below.
                if (bUnagiEvent && bUnagiEventAfterTalk) {
                    AudioManager.instance._Play("item");
                    GC_ItemManager.setZmItem("item16");
                    GC_ItemManager.getItemCommon("item16", true);
                    goRodInBg11.SetActive(false);
                    ctrlTalk(55, false, true, false);
                    bItem16Get = true;
                } else {
                    return;
                }
                break;
            case "item17":

                AudioManager.instance._Play("item");
                GC_ItemManager.setZmItem("item17");
                GC_ItemManager.getItemCommon("item17", true);
                goEarthwormInBg3.SetActive(false);
                ctrlTalk(62,false,true, false);
                bItem17Get = true;
                break;
            case "item18":

                AudioManager.instance._Play("item");
                GC_ItemManager.setZmItem("item18");
                GC_ItemManager.getItemCommon("item18", true);
                ctrlTalk(122,false,true, false);
                bItem18Get = true;
                GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 90;
                break;
            case "item12":

                AudioManager.instance._Play("item");
                GC_ItemManager.setZmItem("item12");
                GC_ItemManager.getItemCommon("item12", true);
                goBuddhaHeadInBg7.SetActive(false);
                ctrlTalk(3, false, true, false);
                bItem12Get = true;
                break;
            case "item13":
                GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 90;
                AudioManager.instance._Play("item");
                GC_ItemManager.setZmItem("item13");
                GC_ItemManager.getItemCommon("item13", true);
                goCandleInBuddhaBox.SetActive(false);
                ctrlTalk(7, false, true, false);
                bItem13Get = true;
                break;

        }

        // Reached by every listed item; an unknown name still runs this line.
        setHeaderMaskActive(true);
    }


    protected override void setItemTalkCommon(string strItemName) {
        // Hides the tap target and shows the zoom cancel button before the item's talk starts.
        GC_GameManager.goTap.SetActive(false);
        GC_GameManager.goZmItemCancelBtn.SetActive(true);

        switch (strItemName) {
            case "item12":

                ctrlTalk(3,false,true, false);
                break;

            case "item13":

                // Lit candle: the first view gives talk 8 and sets bCandleFireZm, later views give
                // 171; an unlit candle gives talk 7.
                if (bCandleChange && !bCandleFireZm) {
                    bCandleFireZm = true;
                    ctrlTalk(8,false,true, false);

                } else if (bCandleChange && bCandleFireZm) {
                    ctrlTalk(171, false, true, false);

                }
                else {

                    ctrlTalk(7,false,true, false);
                }
                break;
            case "item14":
                // This flag unlocks item14DetailEvent, so the item must be viewed once before it
                // can light.
                if (!bItem14GetZmOut) {
                    bItem14GetZmOut = true;
                }

                if (bItem14Light) {
                    ctrlTalk(18,false,true, false);
                } else {
                    ctrlTalk(17,false,true, false);
                }
                break;
            case "item15":

                ctrlTalk(56,false,true, false);
                break;
            case "item16":
            
                // Each rod stage has its own detail talk: 1 gives 59, 2 gives 67, 3 gives 84, 4
                // gives 109, and stage 0 gives 55.
                switch(iFishingRod){
                    case 1:
                        ctrlTalk(59,false,true, false);
                        break;
                    case 2:
                        ctrlTalk(67,false,true, false);
                        break;
                    case 3:
                        ctrlTalk(84,false,true, false);
                        break;
                    case 4:
                        ctrlTalk(109,false,true, false);
                        break;
                    default:
                        ctrlTalk(55,false,true, false);
                        break;
                }
                break;
            case "item17":

                ctrlTalk(62,false,true, false);
                break;
            case "item18":

                ctrlTalk(122,false,true, false);
                break;
            default:
                break;
        }

    }

    protected override void setItemGousei(string[] strArrArgs) {

    }

    /// <summary>
    /// Fixes the zoomed item's look to match the stage state after it is selected.
    /// </summary>
    protected override void ctrlItemChoiceZmOpt(string sItemName) {
        switch (sItemName) {
            case "item13":
                if (bCandleChange) {
                    GC_ItemManager.goZmItem.GetComponent<UISprite>().spriteName = "item_rou2";
                }
                break;
            case "item14":
                if (bItem14Light) {
                    GC_ItemManager.goZmItem.transform.FindChild("Effect").gameObject.SetActive(true);
                }
                break;
            case "item16":
                // Redraws the rod from iFishingRod; changeFishingRod returns at once if no zoomed
                // item exists.
                changeFishingRod(iFishingRod);
                break;
            case "item9":
                break;
        }

        // ゾームBg選択中にアイテムアイコンを選んだときはダイアログが消えるので、
        if (goZmBg) {
            GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 90;
        }
    }

    protected override void closePopUpOpt() {

    }

    /// <summary>
    /// Per-zoom setup; the null default matches no case and does nothing.
    /// </summary>
    protected override void setBgZmOpt(string strZoomName = null) {
        switch (strZoomName) {
            case "ZmOri":
                if (!(goButterfly_10)) goButterfly_10 = goZmBg.transform.FindChild("Butterfly_10").gameObject;
                // Same rule as Butterfly_9: Butterfly_10 is shown only when slot 9 of
                // cGetButterfry is not '1'.
                if (PPManager.instance.iClearNormalEndFlg == 1 && PPManager.instance.cGetButterfry[9] != '1') {
                    goButterfly_10.SetActive(true);
                } else {
                    goButterfly_10.SetActive(false);
                }
                break;
          
            case "ZmBuddhaBox":
                // Looked up again on every open because each zoom view creates a new object.
                goCandleInBuddhaBox = goZmBg.transform.FindChild("Candle").gameObject;
                goCandleInBuddhaBox.SetActive(!bItem13Get);
                break;
            case "ZmPuddle":

                // The header mask is turned off inside the puddle; ctrlGetItem and the end of
                // talks 83 and 108 turn it back on.
                setHeaderMaskActive(false);
                goUnagi = goZmBg.transform.FindChild("Unagi").gameObject;
                uisUnagi = goUnagi.GetComponent<UISprite>();
                twaUnagi = goUnagi.GetComponent<TweenAlpha>();
                twsUnagi = goUnagi.GetComponent<TweenScale>();

                goHamon1 = goZmBg.transform.FindChild("Hamon1").gameObject;

                goFishingRodInZmPuddle = goZmBg.transform.FindChild("Fishing").gameObject;
                goFishingRodDefo  = goZmBg.transform.FindChild("Fishing/FishingRod").gameObject;
                goFishingRodAct = goZmBg.transform.FindChild("Fishing/FishingRod2").gameObject;

                goZmOutBtnInPuddle = goZmBg.transform.FindChild("ZmCancelButton").gameObject;

                twsHamon1 = goHamon1.GetComponent<TweenScale>();
                twaHamon1 = goHamon1.GetComponent<TweenAlpha>();
                goHamon1.SetActive(false);


                // The Unagi is shown only when the head is placed, item18 has not been obtained
                // and fishing is not done.
                if (iBuddhaHead == 2 && !(bItem18Get) && !(bFishingDone)) {
                    goUnagi.SetActive(true);
                } else {
                    goUnagi.SetActive(false);
                }

                break;
        }
    }

    /// <summary>
    /// Runs after a zoomed item is closed and plays any one-shot follow-up talks in order.
    /// </summary>
    protected override void destroyZmItemOpt() {
        if (GC_ItemManager.sCorrentZmUpItem == "item12" && bItem12Get && !bFirstTalkAfterGetItem12) {
            bFirstTalkAfterGetItem12 = true;

            ctrlTalk(4, true, true, false);

        }

        // After the first failed catch, talk 85 plays once.
        if (bFishingFaled) {
            bFishingFaled = false;
            ctrlTalk(85, true, true, false);
        }

        // After the second failure the rod is consumed and talk 110 plays.
        if (bFishingFaled2) {
            bFishingFaled2 = false;
            GC_ItemManager.costItemCommon("item16");
            ctrlTalk(110,true,true, false);
        }

        // Re-shows the figure on Bg10 once fishing is done, unless a zoom background is still
        // selected.
        if (iNowBg == 10 && bFishingDone && !GC_GameManager.bZmBgSelect) {
            screenStandSpiderGirlInBg10();
        }

        if (GC_ItemManager.sCorrentZmUpItem == "item17" && bItem17Get && !bFirstTalkAfterGetItem17)  {
            bFirstTalkAfterGetItem17 = true;
            ctrlTalk(63,true,true, false);
        }

    }

    protected override void closeBgZoomOpt() {
        screenStandSpiderGirlInBg10();
    
        // Unity adds "(Clone)" to instantiated objects, so this matches the puddle zoom; talk 29
        // plays only on the first close after the Unagi event.
        if (goZmBg.name == "ZmPuddle(Clone)" && bUnagiEvent && !(bUnagiEventAfterTalk)) {
            bUnagiEventAfterTalk = true;
            ctrlTalk(29, true, true, false);
        }
    }

    protected override void setNextTalkOpt(string[] strArrArgs) {
        // Hooks keyed by talk number; none run after game over.
        if (GC_GameManager.bGameOver) return;

        switch (strArrArgs[0]) {
            case "14":
                StartCoroutine("sc_GoldBarScreen");
                break;
            case "78":
                // Talk 78 restarts the looping ripple; 111 and 115 shake the screen; 154 swaps
                // bgm1 for bgm2.
                StartCoroutine("sc_Hamon1ReStart");
                break;
            case "111":
                startVibe(0.02f, 0.5f);
                break;
            case "115":
                startVibe(0.02f, 0.5f);
                break;
            case "154":
                AudioManager.instance._StopEffect("bgm1", 1.5f);
                AudioManager.instance._Play("bgm2");
                break;
            default:

               break;
		}

    }

    protected override void setEndTalkOption(string[] strArrArg) {
        
        // End-of-talk hooks chain the fishing scenes: 72→sc_Fishing(1)→73→sc_escapeUnagi2(1)→74,
        // and 99→sc_Fishing(2)→100→sc_escapeUnagi2(2)→101.
        if (GC_GameManager.bGameOver) return;

        switch (strArrArg[0].ToString()) {
            case "16":
                // Talk 16 shows the gold bar only if it is still hidden and the head has been
                // placed.
                if (!(goGoldBarInBg11.activeSelf) && iBuddhaHead == 2) {
                    StartCoroutine("sc_GoldBarScreen");
                }
                break;
            case "66":
                GC_ItemManager.setAllItemIconBgChoiceoff();
                break;
            case "26":
                StartCoroutine("sc_escapeUnagi");
                break;
            case "73":
                StartCoroutine("sc_escapeUnagi2", 1);
                break;
            case "58":
                ctrlTalk(60,true,true, false);
                break;
            case "100":
                StartCoroutine("sc_escapeUnagi2", 2);
                break;
            case "72":
                StartCoroutine("sc_Fishing", 1);
                break;
            case "99":
                StartCoroutine("sc_Fishing", 2);
                break;
            case "75":
                StartCoroutine("sc_SpanTalk");
                break;
            case "103":
                StartCoroutine("sc_SpanTalk2");
                break;
            case "83":

                // First failed catch: show the active rod, play one ripple, fade the Unagi out,
                // then move the rod to stage 3 and reopen its detail view.
                changeFishingRodAct(true);
                goFishingRodInZmPuddle.SetActive(false);
                goHamon1.SetActive(false);
                twaHamon1.ResetToBeginning();
                twaHamon1.enabled = true;
                twaHamon1.style = UITweener.Style.Once;
                goHamon1.SetActive(true);
                twaHamon1.PlayForward();
                // EventDelegate.Set replaces earlier onFinished callbacks, so the ripple hides
                // itself when the single pass ends.
                EventDelegate.Set(twaHamon1.onFinished, offHamon1);

                // The scale is reset and the scale tween stopped so the Unagi fades out in place,
                // with alpha going from 1 to 0.
                goUnagi.transform.localScale = new Vector3(1,1,1);
                twsUnagi.enabled = false;
                twaUnagi.ResetToBeginning();
                twaUnagi.from = 1;
                twaUnagi.to = 0;
                twaUnagi.enabled = true;
                twaUnagi.PlayForward();
                // The collider is disabled so the fading Unagi cannot be tapped again.
                goUnagi.GetComponent<BoxCollider>().enabled = false;
                EventDelegate.Set(twaUnagi.onFinished, offUnagi);
                // 逃げるフラグ
                bFishingFaled = true;

                // Stage 3 with icon itemicon_item16_3; the detail view below gives talk 84 and
                // sets up talk 85 through bFishingFaled.
                iFishingRod = 3;
                GC_ItemManager.changeItemIcon("item16", "itemicon_item16_3");
                GC_ItemManager.setZmItem("item16");
                // Calling the choice hook redraws the zoomed rod for stage 3 before its talk
                // opens.
                ctrlItemChoiceZmOpt("item16");
                GC_ItemManager.bItemIconZmDatailTalk = true;
                setItemTalkCommon("item16");
                GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 90;
                setHeaderMaskActive(true);

                break;
            case "108":

                // Second failure: bFood false hides the Food child on both rods, then the rod
                // moves to stage 4.
                changeFishingRodAct(false, false);
                goFishingRodInZmPuddle.SetActive(false);
                goHamon1.SetActive(false);
                twaHamon1.ResetToBeginning();
                twaHamon1.enabled = true;
                twaHamon1.style = UITweener.Style.Once;
                goHamon1.SetActive(true);
                twaHamon1.PlayForward();
                EventDelegate.Set(twaHamon1.onFinished, offHamon1);

                goUnagi.transform.localScale = new Vector3(1, 1, 1);
                twsUnagi.enabled = false;
                twaUnagi.ResetToBeginning();
                twaUnagi.from = 1;
                twaUnagi.to = 0;
                twaUnagi.enabled = true;
                twaUnagi.PlayForward();
                goUnagi.GetComponent<BoxCollider>().enabled = false;
                EventDelegate.Set(twaUnagi.onFinished, offUnagi);
                bFishingFaled2 = true;

                iFishingRod = 4;
                GC_ItemManager.changeItemIcon("item16", "itemicon_item16_1");
                GC_ItemManager.setZmItem("item16");
                ctrlItemChoiceZmOpt("item16");
                GC_ItemManager.bItemIconZmDatailTalk = true;
                setItemTalkCommon("item16");
                GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 90;
                setHeaderMaskActive(true);

                break;
            case "121":

                // Fishing succeeds: bFishingDone is set before item18 is granted, and the close
                // button that talk 68 hid is shown again.
                bFishingDone = true;
                goZmOutBtnInPuddle.SetActive(true);
                ctrlGetItem(new string[] { "item18" });

                break;
            case "123":
                screenStandSpiderGirlInBg10();
                break;
            case "143":
                bOpenBigDoor = true;
                StartCoroutine("sc_OpenBigDoor");
                break;
            case "146":
                goBg.transform.FindChild("GuideArrows").gameObject.SetActive(true);
                break;
            case "170":
                StartCoroutine("scGoToResult");
                break;
            default:

                break;
        }

        // Every talk end that passes the game-over check shows the header buttons again.
        ctrlHeaderBtnShow(true);
    }

    /// <summary>
    /// Shows the full-body figure on Bg10 only while fishing is done and item18 has not been given;
    /// otherwise hides it and clears its tap binding.
    /// </summary>
    private void screenStandSpiderGirlInBg10() {

        // The text box is closed first in both branches.
        ctrlTextBox(false, false);

        if (iNowBg == 10 && bFishingDone && !(bPresentUnagi)) {
            GC_GameManager.C_TalkObj.goParrent.SetActive(true);
            GC_GameManager.C_TalkObj.goFullBodyBase.GetComponent<BoxCollider>().enabled = true;
            // strBeforeCharaNum is set to "1" before setCharaFullBody draws character 1.
            strBeforeCharaNum = "1";
            setCharaFullBody("1", "1", "4");
            // Tapping the figure calls setBgCollider with "SpiderGirl".
            MyMethod.setBm(ref GC_GameManager.C_TalkObj.goFullBodyBase, "setBgCollider", MyDT.EnumBtnTarget.SceneManager, new string[] { "SpiderGirl" }, false);

        } else {
            GC_GameManager.C_TalkObj.goFullBodyBase.SetActive(false);
            GC_GameManager.C_TalkObj.goFullBodyBase.GetComponent<BoxCollider>().enabled = false;
            // The button is rebound with empty arguments together with disabling the collider.
            MyMethod.setBm(ref GC_GameManager.C_TalkObj.goFullBodyBase, "", MyDT.EnumBtnTarget.SceneManager, new string[] { "" }, false);
        }
    }

    /// <summary>
    /// Registered as the onFinished callback of the ripple alpha tween.
    /// </summary>
    public void offHamon1() {
        goHamon1.SetActive(false);
    }

    /// <summary>
    /// onFinished callback of the Unagi fade-out; sc_SpanTalk2 removes it before fading the Unagi
    /// back in.
    /// </summary>
    public void offUnagi() {
        goUnagi.SetActive(false);
    }

    /// <summary>
    /// Builds the rod: stage 0 with item15 chosen goes to 1, stage 1 with item17 chosen goes to 2.
    /// Each step consumes the item, swaps the icon and raises the tap depth to 106, then the zoomed
    /// sprite is refreshed.
    /// </summary>
    private void changeFishingRod() {
        
        if (iFishingRod == 0 && (GC_ItemManager.chkTargetItemChoice("item15"))) {
            AudioManager.instance._Play("item");
            iFishingRod = 1;

            GC_ItemManager.costItemCommon("item15");
            GC_ItemManager.changeItemIcon("item16", "itemicon_item16_1");
            ctrlTalk(57, true, true, false);
            GC_GameManager.uisTap.depth = 106;



        }
        
        if (iFishingRod == 1 && GC_ItemManager.chkTargetItemChoice("item17")) {
            AudioManager.instance._Play("item");

            iFishingRod = 2;
            GC_ItemManager.costItemCommon("item17");
            GC_ItemManager.changeItemIcon("item16", "itemicon_item16_2");
            ctrlTalk(67, true, true, false);
            GC_GameManager.uisTap.depth = 106;

        }

        changeFishingRod(iFishingRod);

    }

    /// <summary>
    /// Maps a rod stage to the zoomed sprite: 1 and 4 hide the Earthworm child, 2 and 3 show it
    /// with item_sao2 or item_sao3, and any other value shows item_syakujyou.
    /// </summary>
    private void changeFishingRod(int changeNo) {
        if (!GC_ItemManager.goZmItem) return;
        switch (changeNo) {
            case 1:
                GC_ItemManager.goZmItem.GetComponent<UISprite>().spriteName = "item_sao1";
                GC_ItemManager.goZmItem.transform.FindChild("Earthworm").gameObject.SetActive(false);
                break;
            case 2:
                GC_ItemManager.goZmItem.GetComponent<UISprite>().spriteName = "item_sao1";
                GC_ItemManager.goZmItem.transform.FindChild("Earthworm").gameObject.SetActive(true);
                GC_ItemManager.goZmItem.transform.FindChild("Earthworm").gameObject.GetComponent<UISprite>().spriteName = "item_sao2";

                break;
            case 3:
                GC_ItemManager.goZmItem.GetComponent<UISprite>().spriteName = "item_sao1";
                GC_ItemManager.goZmItem.transform.FindChild("Earthworm").gameObject.SetActive(true);
                GC_ItemManager.goZmItem.transform.FindChild("Earthworm").gameObject.GetComponent<UISprite>().spriteName = "item_sao3";
                break;
            case 4:
                GC_ItemManager.goZmItem.GetComponent<UISprite>().spriteName = "item_sao1";
                GC_ItemManager.goZmItem.transform.FindChild("Earthworm").gameObject.SetActive(false);
                break;
            default:

                GC_ItemManager.goZmItem.GetComponent<UISprite>().spriteName = "item_syakujyou";
                GC_ItemManager.goZmItem.transform.FindChild("Earthworm").gameObject.SetActive(false);
                break;
        }

    }

    /// <summary>
    /// Swaps between the idle and active rod and sets both Food children to bFood; it does nothing
    /// until the puddle rod has been cached.
    /// </summary>
    private void changeFishingRodAct(bool bAct, bool bFood = true) {
        if (goFishingRodInZmPuddle) {

                goFishingRodDefo.SetActive(!bAct);
                goFishingRodAct.SetActive(bAct);

                goFishingRodDefo.transform.FindChild("Food").gameObject.SetActive(bFood);
                goFishingRodAct.transform.FindChild("Food").gameObject.SetActive(bFood);

        }
    }

    /// <summary>
    /// Chooses by the field iBuddhaHead: 1 shows bg11_rou, 2 shows bg11_atama, any other value
    /// hides the overlay.
    /// </summary>
    private void changeBuddhaHead(int iNo) {
        switch (iBuddhaHead) {
            case 1:
                goBuddhaHeadInBg11.GetComponent<UISprite>().spriteName = "bg11_rou";
                goBuddhaHeadInBg11.SetActive(true);
                break;
            case 2:
                goBuddhaHeadInBg11.GetComponent<UISprite>().spriteName = "bg11_atama";
                goBuddhaHeadInBg11.SetActive(true);
                break;
            default:
                goBuddhaHeadInBg11.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Lights item14 once, only after its first detail view; the effect and talk 18 follow in
    /// sc_Item14Change.
    /// </summary>
    private void item14DetailEvent() {
        if (!bItem14Light && bItem14GetZmOut) {
            bItem14Light = true;

            StartCoroutine("sc_Item14Change");

        }
    }

    private IEnumerator scfirstScene() {

        // Each coroutine that calls setAllNotActive(true, 7000) calls it again with false on all
        // of its paths.
        setAllNotActive(true, 7000);

        yield return new WaitForSeconds(1.5f);

        // Title appears 1.5 seconds in; header and footer return 5 seconds later, 6.5 seconds from
        // the start.
        screenStageTitle("05");

        yield return new WaitForSeconds(5f);

        setHeaderShowActive(true);
        setFooterShowActive(true);

        setAllNotActive(false, 7000);
    }

    // Bg12の扉が開く演出
    private IEnumerator sc_OpenBigDoor() {
        // The "mon" sound, door fade and a 2-second shake run together; after 5 seconds input
        // returns and talk 145 starts.
        setAllNotActive(true, 7000);
        AudioManager.instance._Play("mon");
        twaBigDoorInBg12.enabled = true;
        startVibe(0.015f, 2f);
        yield return new WaitForSeconds(5f);
        setAllNotActive(false, 7000);
        ctrlTalk(145,true,true, false);
    }
    
    /// <summary>
    /// Puts the ripple back into looping scale and alpha (1 to 0) and restarts the Unagi scale
    /// tween with the active rod shown.
    /// </summary>
    private IEnumerator sc_Hamon1ReStart() {
        twaHamon1.ResetToBeginning();
        twsHamon1.ResetToBeginning();
        twsHamon1.enabled = true;
        twsHamon1.style = UITweener.Style.Loop;

        twaHamon1.ResetToBeginning();
        twaHamon1.ResetToBeginning();
        twaHamon1.from = 1;
        twaHamon1.to = 0;
        twaHamon1.enabled = true;
        twaHamon1.style = UITweener.Style.Loop;

        goHamon1.SetActive(true);
        changeFishingRodAct(true);
        twsUnagi.enabled = true;
        yield return new WaitForSeconds(4f);

    }

    /// <summary>
    /// 敷居の金棒を見に行った時
    /// </summary>
    private IEnumerator sc_GoldBarScreen() {
        // Shows the Bg11 gold bar with the footer hidden and input locked for 1 second.
        setFooterShowActive(false);
        setAllNotActive(true, 7000);
        goGoldBarInBg11.SetActive(true);

        yield return new WaitForSeconds(1f);
        setAllNotActive(false, 7000);
    }

    /// <summary>
    /// Unagi escape: ripple and fade, and the Unagi is hidden after 1 second. Only the first escape
    /// without the rod chosen waits 3 more seconds, sets bUnagiEvent and plays talk 27.
    /// </summary>
    private IEnumerator sc_escapeUnagi() {
        setAllNotActive(true, 7000);
        setBtnBlock(true);
        setFooterShowActive(false);
        goHamon1.SetActive(true);
        twaUnagi.enabled = true;

        yield return new WaitForSeconds(1f);
        goUnagi.SetActive(false);
        if (!bUnagiEvent && !(GC_ItemManager.chkTargetItemChoice("item16"))) {
            yield return new WaitForSeconds(3f);
            setAllNotActive(false, 7000);
            setBtnBlock(false);

            bUnagiEvent = true;
            ctrlTalk(27,true,true, false);

            // Hides the skip button after talk 27 opens.
            GC_GameManager.goSkip.SetActive(false);
        } else {
            setAllNotActive(false, 7000);
            setBtnBlock(false);
        }


    }

    /// <summary>
    /// Shorter escape used after each fishing cast: hides the Unagi after 1 second and unlocks
    /// after another 0.5. iNo 1 gives talk 74 and hides skip; iNo 2 gives talk 101.
    /// </summary>
    private IEnumerator sc_escapeUnagi2(int iNo) {
        setAllNotActive(true, 7000);
        setFooterShowActive(false);
        goHamon1.SetActive(true);
        twaUnagi.enabled = true;

        yield return new WaitForSeconds(1f);
        goUnagi.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        setAllNotActive(false, 7000);

        if (iNo == 1) {
            ctrlTalk(74, true, true, false);

            GC_GameManager.goSkip.SetActive(false);
        } else if (iNo == 2) {
            ctrlTalk(101, true, true, false);
        }
    }

    /// <summary>
    /// After 3 seconds the ripple is reset and hidden, then the Unagi is placed at x=84 with alpha
    /// 0 and its tween set from 0 to 1 so it fades in before talk 76.
    /// </summary>
    private IEnumerator sc_SpanTalk() {
        setAllNotActive(true, 7000);
        setFooterShowActive(false);
        yield return new WaitForSeconds(2f);
        twaHamon1.ResetToBeginning();
        twsHamon1.ResetToBeginning();
        goHamon1.SetActive(false);
        yield return new WaitForSeconds(1f);
        setAllNotActive(false, 7000);
        twaUnagi.ResetToBeginning();
        twaUnagi.from = 0;
        twaUnagi.to = 1;
        twaUnagi.enabled = true;

        uisUnagi.color = new Color32(255, 255, 255, 0);
        goUnagi.transform.localPosition = new Vector3(84, 0, 0);
        goUnagi.SetActive(true);

        ctrlTalk(76,true,true, false);

    }

    /// <summary>
    /// Like sc_SpanTalk but also restarts the looping ripple and shows the active rod with the esa2
    /// bait sprite, then gives talk 104 after 4 more seconds.
    /// </summary>
    private IEnumerator sc_SpanTalk2() {
        setAllNotActive(true, 7000);
        setFooterShowActive(false);
        yield return new WaitForSeconds(2f);
        twaHamon1.ResetToBeginning();
        twaHamon1.style = UITweener.Style.Once;
        twaHamon1.enabled = true;
        twsHamon1.ResetToBeginning();
        twsHamon1.style = UITweener.Style.Once;
        twsHamon1.enabled = true;
        goHamon1.SetActive(false);
        yield return new WaitForSeconds(1f);
        twaUnagi.ResetToBeginning();
        twaUnagi.from = 0;
        twaUnagi.to = 1;
        // Removes offUnagi, which the talk 83 path attached, so the fade-in does not hide the
        // Unagi when it ends.
        EventDelegate.Remove(twaUnagi.onFinished, offUnagi);
        twaUnagi.enabled = true;

        uisUnagi.color = new Color32(255, 255, 255, 0);
        goUnagi.transform.localPosition = new Vector3(84, 0, 0);
        goUnagi.SetActive(true);

        twaHamon1.ResetToBeginning();
        twsHamon1.ResetToBeginning();
        twsHamon1.enabled = true;
        twsHamon1.style = UITweener.Style.Loop;

        twaHamon1.ResetToBeginning();
        twaHamon1.ResetToBeginning();
        twaHamon1.from = 1;
        twaHamon1.to = 0;
        twaHamon1.enabled = true;
        twaHamon1.style = UITweener.Style.Loop;

        goHamon1.SetActive(true);
        changeFishingRodAct(true);
        goFishingRodAct.transform.FindChild("Food").gameObject.GetComponent<UISprite>().spriteName = "bg10_zoom_esa2";
        twsUnagi.enabled = true;
        yield return new WaitForSeconds(4f);
        setAllNotActive(false, 7000);
        ctrlTalk(104,true,true, false);
    }

    /// <summary>
    /// Cast: iNo 1 shows the bait on the idle rod, iNo 2 also forces the idle rod and swaps bait to
    /// esa2. One ripple pass plays; after 5.5 seconds talk 73 or 100 starts.
    /// </summary>
    private IEnumerator sc_Fishing(int iNo) {
        setAllNotActive(true,7000);
        setFooterShowActive(false);
        goFishingRodInZmPuddle.SetActive(true);
        if (iNo == 1) {
            goFishingRodDefo.transform.FindChild("Food").gameObject.SetActive(true);
        } else if (iNo == 2) {
            goFishingRodDefo.SetActive(true);
            goFishingRodAct.SetActive(false);
            goFishingRodDefo.transform.FindChild("Food").gameObject.GetComponent<UISprite>().spriteName = "bg10_zoom_esa2";
        }

        yield return new WaitForSeconds(.5f);
        twaHamon1.ResetToBeginning();
        twsHamon1.ResetToBeginning();
        twsHamon1.enabled = true;
        twsHamon1.style = UITweener.Style.Once;

        twaHamon1.ResetToBeginning();
        twaHamon1.from = 1;
        twaHamon1.to = 0;
        twaHamon1.enabled = true;
        twaHamon1.style = UITweener.Style.Once;

        goHamon1.SetActive(true);
        yield return new WaitForSeconds(5f);
        goHamon1.SetActive(false);
        setAllNotActive(false, 7000);
        if (iNo == 1) {
            GC_GameManager.uisTap.depth = 106;
            ctrlTalk(73,true,true, false);
        } else if (iNo == 2){
            GC_GameManager.uisTap.depth = 106;
            ctrlTalk(100,true,true, false);
        }
    }

    /// <summary>
    /// Plays the placement sound and swaps the Bg11 overlay to the head, then gives talk 10 after
    /// 1.5 seconds.
    /// </summary>
    private IEnumerator sc_BuddhaHeadOn() {
        setFooterShowActive(false);
        setAllNotActive(true, 7000);
        AudioManager.instance._Play("gasa1");
        goBuddhaHeadInBg11.GetComponent<UISprite>().spriteName = "bg11_atama";

        yield return new WaitForSeconds(1.5f);
        setAllNotActive(false, 7000);
        ctrlTalk(10,true,true, false);
       
    }

    /// <summary>
    /// Fades to black, waits 3.5 seconds, records the clear and loads the Result scene through the
    /// Load scene.
    /// </summary>
    private IEnumerator scGoToResult() {
        setFooterShowActive(false);
        fadeInOut(false,5,0,5000,"Black");
        GC_GameManager.goMask.SetActive(true);
        yield return new WaitForSeconds(3.5f);

        // The cleared stage number only ever goes up: with 4 stored and challenge 6 it becomes 6;
        // with 7 stored it stays 7.
        if (PPManager.instance.iClearStgNum < AppManager.instance.iChallengeStgNum) {
            PPManager.instance.setPP("ClearStgNum", AppManager.instance.iChallengeStgNum);
        }
        upDateStringPrefs("StageCreared",5,7); // 6話目クリア

        AppManager.instance.strLoadScene = "Result";
        AppManager.instance.setMoveScene("Load");
    }

    /// <summary>
    /// Turns on the zoomed item's Effect child, locks input for 2 seconds, then gives talk 18.
    /// </summary>
    private IEnumerator sc_Item14Change() {
        setAllNotActive(true, 7000);
        GC_ItemManager.goZmItem.transform.FindChild("Effect").gameObject.SetActive(true);

        yield return new WaitForSeconds(2);
        setAllNotActive(false, 7000);
        ctrlTalk(18,false,true, false);

    }

    /// <summary>
    /// Finishing sequence, about 13 seconds in all: gold bar shown, square fades and scales, gold
    /// bar fades back, item14 consumed, legs move with a shake, then talk 151.
    /// </summary>
    private IEnumerator sc_ClearMandara() {
        setFooterShowActive(false);
        setAllNotActive(true, 7000);

        goGoldBarInBg14.SetActive(true);

        yield return new WaitForSeconds(1f);

        // 蜘蛛女かすかにしゃべる
        AudioManager.instance._Play("dokkosyo2");

        goMagicSquare.transform.FindChild("Hamon").gameObject.SetActive(true);

        goMagicSquare.transform.FindChild("MagicSquareParrent").gameObject.GetComponent<TweenAlpha>().enabled = true;
        goMagicSquare.transform.FindChild("MagicSquareParrent").gameObject.GetComponent<TweenScale>().enabled = true;


        yield return new WaitForSeconds(5f);

        // Plays the gold bar's alpha tween backwards so it fades out before being hidden.
        goGoldBarInBg14.GetComponent<TweenAlpha>().PlayReverse();
     
        yield return new WaitForSeconds(1f);

        goMagicSquare.SetActive(false);
        goGoldBarInBg14.SetActive(false);

        // item14 is consumed only after the animation, just before the leg sounds switch.
        GC_ItemManager.costItemCommon("item14");

        // The loop started on Bg14 stops, asi2 runs for 3 seconds, and jinari fades over 1.5
        // seconds after 2 more.
        AudioManager.instance._Stop(new string[] { "asi1" });

        AudioManager.instance._Play("asi2");

        AudioManager.instance._Play("jinari");

        goSpiderLegs.GetComponent<TweenPosition>().enabled = true;

        // The shake runs for 4 seconds while the legs tween.
        startVibe(0.01f, 4f);

        yield return new WaitForSeconds(3f);
        AudioManager.instance._Stop(new string[] { "asi2" });

        yield return new WaitForSeconds(2f);

        AudioManager.instance._StopEffect("jinari", 1.5f);

        goSpiderLegs.SetActive(false);
        setAllNotActive(false, 7000);

        yield return new WaitForSeconds(1f);

        ctrlTalk(151, true, true, false);
    }
}
