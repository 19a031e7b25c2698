/*
 * Drives one stage of a point-and-click story as a subclass of StgBase, filling in its override
 * hooks. StartStg registers audio, builds background 16 and starts an intro coroutine. The
 * per-background setObjOpteBgN methods then show or hide scene children from a few shared flags
 * and lazily cached GameObjects. Touch keys (setBgCollider), item pickups and talk ids
 * (setNextTalkOpt, setEndTalkOption) start timed coroutines that end by opening the next talk, so
 * the story moves forward as a chain: talk end, coroutine, new talk. The flags are set in one
 * place and read in another; saving the spider girl at Bg13, for example, later sets off the fire
 * event at Bg5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MyLib;

/// <summary>
/// Keeps per-playthrough state in plain fields: bCollapseInBg13, bSaveSpiderGirl and
/// bFireEventInBg5 only ever go from false to true here, and the iTapBuddhaBoxDoor counter is reset
/// each time the Buddha box zoom opens. Cached children are found on first use and looked up again
/// once Unity reports them destroyed.
/// </summary>
public class Stg8 : StgBase {
    //変数宣言

    /// <summary>
    /// Item20のオブジェが表示されているかフラグ
    /// </summary>
    bool bItem20Light = false;

    /// <summary>
    /// Bg13で崩れるイベントが起こったかフラグ
    /// </summary>
    bool bCollapseInBg13 = false;

    /// <summary>
    /// vgで蜘蛛娘を助けたかフラグ
    /// </summary>
    bool bSaveSpiderGirl = false;

    /// <summary>
    /// vgで火が出て逃げるイベントが起こったかフラグ
    /// </summary>
    bool bFireEventInBg5 = false;

    /// <summary>
    /// vgでの仏像の戸棚の扉を触った回数
    /// </summary>
    int iTapBuddhaBoxDoor = 0;

    /// <summary>
    /// 質問選択の際に選択肢 or 正解の選択肢番号
    /// </summary>
    int iSelectNo = 0;

    //オブジェクト宣言
    /// <summary>
    /// カメラオブジェ
    /// </summary>
    GameObject goCamera;

    /// <summary>
    /// Bg13でのBuddhaオブジェ
    /// </summary>
    GameObject goBuddha;

    /// <summary>
    /// Bg13でのキレたBuddhaオブジェ
    /// </summary>
    GameObject goBuddhaBreak;

    /// <summary>
    /// Bg13でのDoorオブジェ
    /// </summary>
    GameObject goDoor;

    /// <summary>
    /// Bg13でのDoorropeオブジェ
    /// </summary>
    GameObject goDoorRope;

    /// <summary>
    /// Bg9でのライトエフェクトのオブジェ
    /// </summary>
    GameObject goBg9LightEffect;

    /// <summary>
    /// Bg9でのガイド矢印のオブジェ
    /// </summary>
    GameObject goBg9GuideArrows;

    /// <summary>
    /// Bg4での次のBGに移動するオブジェ
    /// </summary>
    GameObject goMoveNextBg4;

    /// <summary>
    /// Bg12での大扉のオブジェ
    /// </summary>
    GameObject goBigDoorInBg12;

    /// <summary>
    /// Bg13での壁のオブジェ
    /// </summary>
    GameObject goWallPanelInBg13;

    /// <summary>
    /// Bg13での次のBGのガイド矢印
    /// </summary>
    GameObject goGuideArrowInBg13;

    /// <summary>
    /// Bg1での棒の画像のオブジェ
    /// </summary>
    GameObject goProngInBg1;

    /// <summary>
    /// Bg1での棒に引っかかっているオブジェ
    /// </summary>
    GameObject goHourinInBg1;

    /// <summary>
    /// Bg1でのベットの後ろの穴のオブジェ
    /// </summary>
    GameObject goWallHoleInBg1;

    /// <summary>
    /// Bg15での壁のオブジェ
    /// </summary>
    GameObject goWallInBg15;

    /// <summary>
    /// Bg15での覗き穴の板のオブジェ
    /// </summary>
    GameObject goPanelInBg15;

    /// <summary>
    /// Bg15での扉のオブジェ
    /// </summary>
    GameObject goDoorInBg15;

    /// <summary>
    /// Bg16への移動オブジェ
    /// </summary>
    GameObject goMoveBg15;

    /// <summary>
    /// 質問表示オブジェ
    /// </summary>
    GameObject goQuestions;

    /// <summary>
    /// 物語前半終了時のイベントのオブジェ
    /// </summary>
    GameObject goZmUpBehindStandEvent;

    /// <summary>
    /// 物語前半終了時のオブジェ
    /// </summary>
    GameObject goCollapseEvent;

    /// <summary>
    /// Bg13で崩れた状態で見つかるオブジェ
    /// </summary>
    GameObject goCollapseInBg13;

    /// <summary>
    /// Bg13に表示される蜘蛛娘のオブジェ
    /// </summary>
    GameObject goSpiderGirlInBg13;

    /// <summary>
    /// Bg10でのログハウスオブジェ
    /// </summary>
    GameObject goLogInBg10;

    /// <summary>
    /// Bg5でのFire1のオブジェ
    /// </summary>
    GameObject goFire1InBg5;

    /// <summary>
    /// Bg5でのFire2のオブジェ
    /// </summary>
    GameObject goFire2InBg5;

    /// <summary>
    /// 火のエフェクトが出ているオブジェ
    /// </summary>
    GameObject goEffectFire;

    /// <summary>
    /// Bg7でのラストエスケープができる石のオブジェ
    /// </summary>
    GameObject goLastEscapeStoneInBg7;

    /// <summary>
    /// スタート時に差うおと登るイベントのオブジェ
    /// </summary>
    GameObject goZmUpClimbingEvent;

    /// <summary>
    /// ゲームオーバー時に開けるイベントのオブジェ
    /// </summary>
    GameObject goKilledBySpider;

    /// <summary>
    /// Blink effect created by sc_NormalEnd and destroyed by afterPreBlinkScene after its 20-second
    /// wait.
    /// </summary>
    GameObject goEyeBlinkPreNormalEnd;

    /// <summary>
    /// Still image created by sc_NormalEnd and destroyed by sc_ReturnWorld once its white fade
    /// finishes.
    /// </summary>
    GameObject goNormalEndImg;

    /// <summary>
    /// Created by sc_GotoNormalEnd, which also switches on its NormalEndTextImg child.
    /// </summary>
    GameObject goNormalEnd;

    /// <summary>
    /// 蝶オブジェ
    /// </summary>
    GameObject goButterfly_13;

    /// <summary>
    /// 蝶オブジェ
    /// </summary>
    GameObject goButterfly_14;

    //メソッド
    /// <summary>
    /// 初期化の前に呼ばれるメソッド
    /// </summary>
    protected override void AwakeStg() {

    }//End of AwakeStg.

    /// <summary>
    /// 初期化が終わった後に呼ばれるメソッド
    /// </summary>
    protected override void StartStg() {
        // The stage opens on background 16; setObjBaseBg16 and setObjOpteBg16 below build that
        // view.
        iNowBg = 16;
        bFirstShowPlaceBg14 = true;

        // Cached so that the iTween.Stop(goCamera, "shake") calls can stop the shake loop that
        // startVibeloop starts.
        goCamera = GameObject.Find("Camera");

        // Each clip is registered under the same name that _Play, _Stop, _StopEffect and
        // PlaySoundNowVolumeReduce use later in this class.
        AudioManager.instance._SetData("jinari", enumSoundType.SE, false, 0.3f, true);
        AudioManager.instance._SetData("bgm4", enumSoundType.BGM, false, 0.5f, true);
        AudioManager.instance._SetData("sibari", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("hashira1", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("open", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("hakka", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("moeru", enumSoundType.SE, false, 1.0f, true);
        AudioManager.instance._SetData("bgm5", enumSoundType.BGM, false, 0.5f, true);
        AudioManager.instance._SetData("kajiru", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("kapu", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("seni", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("bgm7", enumSoundType.BGM, false, 0.5f, true);
        AudioManager.instance._SetData("normalend", enumSoundType.BGM, false, 0.5f, true);
        AudioManager.instance._SetData("bgm6", enumSoundType.BGM, false, 0.5f, true);
        AudioManager.instance._SetData("bgm8", enumSoundType.BGM, false, 0.5f, true);
        AudioManager.instance._SetData("hashira1", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("rakka", enumSoundType.SE, false, 0.5f, true);
        AudioManager.instance._SetData("bgm9", enumSoundType.BGM, false, 0.5f, true);
        AudioManager.instance._SetData("bgm10", enumSoundType.BGM, false, 0.5f, false);
        AudioManager.instance._SetData("kawa", enumSoundType.SE, false, 0.5f, false);

        // bgm4 plays from the start; talk 164 stops it, talk 260 starts it again, and answer 1
        // stops it once more.
        AudioManager.instance._Play("bgm4");
        // setObjOpteBg16 searches goBg for MoveBg15, so it runs after setObjBaseBg16; the CSV data
        // is loaded before either.
        setCsvData();
        setObjBaseBg16();
        setObjOpteBg16();

        changeStageTitle("spot07", true);
        // With iNowBg at 16, no case in setFooterBtnParamOpt matches, so this call leaves both
        // footer buttons unbound.
        setFooterBtnParamOpt();
        // Header and footer stay hidden here until scfirstScene shows them again about 6.5 seconds
        // later.
        setHeaderShowActive(false);
        setFooterShowActive(false);

        // Started by name, so the coroutine runs in parallel with the rest of StartStg, which
        // returns at once.
        StartCoroutine("scfirstScene");

        // The branch picks which ad views are shown from the bkakinNoAd flag: when it is false,
        // banner slot 1 is shown, slot 2 hidden and the native view turned on; when it is true,
        // only the native view is turned off.
        if (AppManager.instance.bkakinNoAd == false)
        {

            AdsManager.instance.ctrlShowBanner(1, true);

            AdsManager.instance.ctrlShowBanner(2, false);

            AdsManager.instance.NendAdNative_View(true);

        }
        else
        {

            AdsManager.instance.NendAdNative_View(false);
        }

    }//End of StartStg.

    #region 背景の説明関数

    /// <summary>
    /// 背景１での表示される説明を設定するメソッド
    /// </summary>
    protected override void setObjOpteBg1() {
        // A destroyed or unassigned Unity object converts to false, so the children are looked up
        // on the first visit and again after goBg is rebuilt.
        if (goProngInBg1 == false)
        {
            goProngInBg1 = goBg.transform.FindChild("Prong").gameObject;
            // Hourin is searched under Prong, not under goBg, so it must stay a child of Prong in
            // the prefab.
            goHourinInBg1 = goProngInBg1.transform.FindChild("Hourin").gameObject;
            goWallHoleInBg1 = goBg.transform.FindChild("WallHole").gameObject;
        }
        goProngInBg1.SetActive(true);
        goHourinInBg1.SetActive(true);
        goWallHoleInBg1.SetActive(true);

        // Every setObjOpteBgN in this class ends with tmpNull.
        tmpNull();

    }//End of setObjOpteBg1.

    /// <summary>
    /// 背景２での表示する説明の設定するメソッド
    /// </summary>
    protected override void setObjOpteBg2() {

        tmpNull();

    }//End of setObjOpteBg2.

    /// <summary>
    /// 背景３での表示する説明の設定するメソッド
    /// </summary>
    protected override void setObjOpteBg3() {

        tmpNull();

    }//End of setObjOpteBg3.

    /// <summary>
    /// 背景４での表示する説明の設定するメソッド
    /// </summary>
    protected override void setObjOpteBg4() {
        // Door, DoorRope (found through the Door/DoorRope path) and moveNext are cached together,
        // keyed on goDoor alone.
        if (goDoor == false)
        {
            goDoor = goBg.transform.FindChild("Door").gameObject;
            goDoorRope = goBg.transform.FindChild("Door/DoorRope").gameObject;
            goMoveNextBg4 = goBg.transform.FindChild("moveNext").gameObject;
        }
        // The door and its rope are hidden on every visit, and moveNext is the only object here
        // that is left visible.
        goDoorRope.SetActive(false);
        goDoor.SetActive(false);
        goMoveNextBg4.SetActive(true);

        tmpNull();

    }//End of setObjOpteBg4.

    /// <summary>
    /// 背景５での表示する説明の設定するメソッド
    /// </summary>
    protected override void setObjOpteBg5() {
        if (goBuddha == false)
        {
            goBuddha = goBg.transform.FindChild("Buddha").gameObject;
            goBuddhaBreak = goBg.transform.FindChild("BuddhaBreak").gameObject;
            goFire1InBg5 = goBg.transform.FindChild("Fire1").gameObject;
            goFire2InBg5 = goBg.transform.FindChild("Fire2").gameObject;
        }
        // Resets the broken Buddha to fully opaque white with its fade turned off, so no alpha
        // left from an earlier tween carries over into this visit.
        goBuddhaBreak.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
        goBuddhaBreak.GetComponent<TweenAlpha>().enabled = false;

        goBuddha.SetActive(false);
        goBuddhaBreak.SetActive(true);
        // Once the fire event has happened, only the second fire sprite is shown and its fade is
        // running; before that, both fire sprites stay hidden.
        if (bFireEventInBg5) {
            goFire1InBg5.SetActive(false);
            goFire2InBg5.SetActive(true);
            goFire2InBg5.GetComponent<TweenAlpha>().enabled = true;
        }
        else {
            goFire1InBg5.SetActive(false);
            goFire2InBg5.SetActive(false);
        }
        // Cage and Rope are looked up again on every visit instead of being cached, and are hidden
        // each time.
        goBg.transform.FindChild("Cage").gameObject.SetActive(false);
        goBg.transform.FindChild("Rope").gameObject.SetActive(false);

        //蜘蛛娘を助けた
        if (bSaveSpiderGirl == true && bFireEventInBg5 == false) {
            bFireEventInBg5 = true;
            afterMoveSetFooterBtn(false, true, true);
            StartCoroutine("sc_FireEvent1");
        }
        // After the fire starts, the broken Buddha can no longer be touched.
        if (bFireEventInBg5 == true) {
            goBuddhaBreak.GetComponent<BoxCollider>().enabled = false;
        }

        tmpNull();

    }//End of setObjOpteBg5.

    /// <summary>
    /// 背景６での表示する説明の設定するメソッド
    /// </summary>
    protected override void setObjOpteBg6() {
        // The web is hidden on every visit and is not cached.
        goBg.transform.FindChild("SpidersWeb").gameObject.SetActive(false);

        tmpNull();

    }//End of setObjOpteBg6.

    /// <summary>
    /// 背景７での表示する説明の設定するメソッド
    /// </summary>
    protected override void setObjOpteBg7() {
        if (goLastEscapeStoneInBg7 == false)
        {
            goLastEscapeStoneInBg7 = goBg.transform.FindChild("LastEscaspeStone").gameObject;
        }
        // The stone's visibility follows the fire flag directly, so it appears only after the Bg5
        // fire event has happened.
        goLastEscapeStoneInBg7.SetActive(bFireEventInBg5);

        tmpNull();

    }//End of setObjOpteBg7.

    /// <summary>
    /// 背景８での表示する説明の設定するメソッド
    /// </summary>
    protected override void setObjOpteBg8() {

        tmpNull();

    }//End of setObjOpteBg8.

    /// <summary>
    /// 背景９での表示する説明の設定するメソッド
    /// </summary>
    protected override void setObjOpteBg9() {
        if (goBg9LightEffect == false)
        {
            goBg9LightEffect = goBg.transform.FindChild("LightEffect").gameObject;
            goBg9GuideArrows = goBg.transform.FindChild("GuideArrows").gameObject;
        }
        // Here the footer is set with three true arguments, while Bg5, Bg12 and Bg16 pass false as
        // the first one.
        afterMoveSetFooterBtn(true, true, true);
        goBg9GuideArrows.SetActive(true);
        goBg9LightEffect.SetActive(true);

        tmpNull();

    }//End of setObjOpteBg9.

    /// <summary>
    /// 背景１０での表示する説明の設定するメソッド
    /// </summary>
    protected override void setObjOpteBg10() {
        if (goLogInBg10 == false)
        {
            goLogInBg10 = goBg.transform.FindChild("Log").gameObject;
        }
        // The log shows until item23 is picked up; ctrlGetItem hides it at once and sets
        // bItem23Get, so later visits keep it hidden.
        goLogInBg10.SetActive(!bItem23Get);

        tmpNull();

    }//End of setObjOpteBg10.

    /// <summary>
    /// 背景１１での表示する説明の設定するメソッド
    /// </summary>
    protected override void setObjOpteBg11() {
        // The head is forced visible with the sprite bg11_atama, and Rod is hidden; both lookups
        // run again on every visit.
        goBg.transform.FindChild("BuddaHead").gameObject.SetActive(true);
        goBg.transform.FindChild("BuddaHead").gameObject.GetComponent<UISprite>().spriteName = "bg11_atama";
        goBg.transform.FindChild("Rod").gameObject.SetActive(false);

        tmpNull();

    }//End of setObjOpteBg11.

    /// <summary>
    /// 背景１２での表示する説明の設定するメソッド
    /// </summary>
    protected override void setObjOpteBg12() {
        if (goBigDoorInBg12 == false)
        {
            goBigDoorInBg12 = goBg.transform.FindChild("Door").gameObject;
        }
        // The big door is hidden; setFooterBtnParamOpt gives this background empty string targets
        // instead of background numbers.
        goBigDoorInBg12.SetActive(false);
        afterMoveSetFooterBtn(false, true, true);

        tmpNull();

    }//End of setObjOpteBg12.

    /// <summary>
    /// 背景１３での表示する説明の設定するメソッド
    /// </summary>
    protected override void setObjOpteBg13() {
        afterMoveSetFooterBtn(true, true, true);

        if (goWallPanelInBg13 == false)
        {
            // All five lookups depend on the check of goWallPanelInBg13; SpiderGirl and
            // Butterfly_13 are both found under Collapse.
            goWallPanelInBg13 = goBg.transform.FindChild("WallPanel").gameObject;
            goGuideArrowInBg13 = goBg.transform.FindChild("GuideArrow").gameObject;
            goCollapseInBg13 = goBg.transform.FindChild("Collapse").gameObject;
            goSpiderGirlInBg13 = goCollapseInBg13.transform.FindChild("SpiderGirl").gameObject;
            goButterfly_13 = goBg.transform.FindChild("Collapse/Butterfly_13").gameObject;
        }
        goWallPanelInBg13.SetActive(false);
        // Of the three states, only a collapse that has happened changes anything: not collapsed
        // matches neither branch, collapsed with the girl not saved shows both, and collapsed with
        // the girl saved shows the rubble without her.
        if (bCollapseInBg13 == true && bSaveSpiderGirl == false) {
            goCollapseInBg13.SetActive(true);
            goSpiderGirlInBg13.SetActive(true);
        }
        else if (bCollapseInBg13 == true && bSaveSpiderGirl == true) {
            goCollapseInBg13.SetActive(true);
            goSpiderGirlInBg13.SetActive(false);
        }

       // Butterfly_13 uses index 12 of cGetButterfry, and Butterfly_14 in setBgZmOpt uses index
       // 13. It shows only when iClearNormalEndFlg is 1, that character is not '1' and the
       // collapse has happened, so it never shows on the first visit.
       if (PPManager.instance.iClearNormalEndFlg == 1  && PPManager.instance.cGetButterfry[12] != '1' && bCollapseInBg13 == true)
        {
            goButterfly_13.SetActive(true);
        }
        else
        {
            goButterfly_13.SetActive(false);
        }


        //チュートリアル
        if (bCollapseInBg13 == false) {
            bCollapseInBg13 = true;
            goGuideArrowInBg13.SetActive(false);
            afterMoveSetFooterBtn(false, true, true);
            ctrlTalk(2, true, true, false);
        }


        tmpNull();

    }//End of setObjOpteBg13.

    /// <summary>
    /// 背景１４での表示する説明の設定するメソッド
    /// </summary>
    protected override void setObjOpteBg14() {

        tmpNull();

    }//End of setObjOpteBg14.

    /// <summary>
    /// 背景１５での表示する説明の設定するメソッド
    /// </summary>
    protected override void setObjOpteBg15() {
        // As in Bg13, the footer is reset before the children are looked up.
        afterMoveSetFooterBtn(true, true, true);

        if (goWallInBg15 == false)
        {
            goWallInBg15 = goBg.transform.FindChild("Wall").gameObject;
            goPanelInBg15 = goWallInBg15.transform.FindChild("Panel").gameObject;
            goDoorInBg15 = goBg.transform.FindChild("Door").gameObject;
        }
        // The wall, its panel and the door are hidden on every visit; Panel is searched under
        // Wall.
        goWallInBg15.SetActive(false);
        goPanelInBg15.SetActive(false);
        goDoorInBg15.SetActive(false);

        tmpNull();

    }//End of setObjOpteBg15.

    /// <summary>
    /// 背景１６での表示する説明の設定するメソッド
    /// </summary>
    protected override void setObjOpteBg16() {
        if (goMoveBg15 == false)
        {
            goMoveBg15 = goBg.transform.FindChild("MoveBg15").gameObject;
        }
        // scfirstScene hides this same child during the intro and shows it again afterwards, by
        // looking it up directly.
        goMoveBg15.SetActive(true);
        afterMoveSetFooterBtn(false, true, true);

        tmpNull();

    }//End of setObjOpteBg16.
    #endregion

    /// <summary>
    /// フッターボタンの設定を行う関数
    /// </summary>
    protected override  void setFooterBtnParamOpt() {

        // Binds the left and right buttons to moveView with the target background. Backgrounds 1-8
        // form a ring (1 left goes to 8, 8 right goes to 1); 9-11 and 13-15 each form a three-way
        // ring, e.g. 9 goes left to 11 and right to 10. Background 12 gets empty targets, and 16
        // has no case.
        switch (iNowBg) {
            case 1:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "8" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "2" });
                break;
            case 2:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "1" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "3" });
                break;
            case 3:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "2" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "4" });
                break;
            case 4:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "3" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "5" });
                break;
            case 5:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "4" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "6" });
                break;
            case 6:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "5" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "7" });
                break;
            case 7:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "6" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "8" });
                break;
            case 8:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "7" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "1" });
                break;
            case 9:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "11" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "10" });
                break;
            case 10:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "9" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "11" });
                break;
            case 11:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "10" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "9" });
                break;
            case 12:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { string.Empty });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { string.Empty });
                break;
            case 13:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "14" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "15" });
                break;
            case 14:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "15" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "13" });
                break;
            case 15:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "13" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "14" });
                break;
        }
    }//End of setFooterBtnParamOpt.

    /// <summary>
    /// 背景オブジェのタッチで起動するメソッド
    /// </summary>
    /// <param name="strArrArg"></param>
    protected override void setBgCollider(string[] strArrArg) {

        // The full-body portrait is hidden before any touch is handled, even for keys with no case
        // below.
        if (GC_GameManager.C_TalkObj.goFullBodyBase.activeSelf)
        {
            GC_GameManager.C_TalkObj.goFullBodyBase.SetActive(false);
        }

        // Only the first element is read; an empty array throws IndexOutOfRangeException after the
        // portrait is hidden, and unknown keys do nothing more.
        switch (strArrArg[0]) {
            case "BuddhaDense":
                ctrlTalk(4, false, false);
                break;
            case "UpCol":
                ctrlTalk(8, true, false);
                break;
            case "BuddhaBreak":
                ctrlTalk(2, true, false);
                break;
            case "CageUnder":
                setBgZm("ZmOri");
                break;
            case "Water":
                ctrlTalk(7, true, false);
                break;
            case "BigDoor":
                ctrlTalk(12, false, false);
                break;
            case "Puddle":
                setBgZm("ZmPuddle");
                break;
            case "SpiderGirl":
                // The touch counts only when chkTargetItemChoice reports item23. The item is then
                // spent and bSaveSpiderGirl set, which changes Bg13 (girl hidden) and sets off the
                // Bg5 fire event on the next visit there; otherwise talk 12 runs.
                if (GC_ItemManager.chkTargetItemChoice("item23") == true) {
                    GC_ItemManager.costItemCommon("item23");
                    bSaveSpiderGirl = true;
                    ctrlTalk(16, true, true);
                }
                else {
                    ctrlTalk(12, true, true);
                }
                break;
            case "BuddhaBox":
                // Resetting the counter each time the zoom opens makes the door sequence start
                // over from the first tap.
                iTapBuddhaBoxDoor = 0;
                setBgZm("ZmBuddhaBox");
                break;
            case "OpenBuddhaBoxDoor":
                // Trace: the first tap moves the count to 1 and shows tobira2 with a sound; the
                // second moves it to 2, shows tobira3 and disables the door collider; a count of 3
                // or more falls to default and restores tobira1.
                iTapBuddhaBoxDoor++;
                // The door is found under goZmBg, so this key only works while the Buddha box zoom
                // exists.
                var sprDoor = goZmBg.transform.FindChild("BoxBase/Door").gameObject.GetComponent<UISprite>();
                switch (iTapBuddhaBoxDoor) {
                    case 1:
                        AudioManager.instance._Play("butudan");
                        sprDoor.spriteName = "bg10_zoom_butudantobira2";
                        break;
                    case 2:
                        AudioManager.instance._Play("butudan");
                        sprDoor.spriteName = "bg10_zoom_butudantobira3";

                        goZmBg.transform.FindChild("BoxBase/Door").gameObject.GetComponent<BoxCollider>().enabled = false;

                        break;
                    default:
                        sprDoor.spriteName = "bg10_zoom_butudantobira1";
                        break;
                }
                break;
            case "NextBg16":
                // These keys pass the same one-element argument array to moveView that the footer
                // buttons bind.
                moveView(new string[] { "16" });
                break;
            case "NextBg15":
                moveView(new string[] { "15" });
                break;
            case "LastEscape":
                ctrlTalk(41, true, true);
                break;
        }

    }//End of setBgCollider.

    /// <summary>
    /// アイテムを取得するメソッド
    /// </summary>
    /// <param name="strArrAtgs"></param>
    protected override  void ctrlGetItem(string[] strArrAtgs) {
        // Existing item icons carrying the ItemIcon tag are destroyed before the item is handled.
        MyMethod.setDestroyTag("ItemIcon");

        //アイテムによって起動するメソッドの使い分け
        switch (strArrAtgs[0].ToString()) {
            case "item23":
                AudioManager.instance._Play("item");
                GC_ItemManager.setZmItem("item23");
                GC_ItemManager.getItemCommon("item23", true);
                // goLogInBg10 must already be cached by setObjOpteBg10; otherwise this line throws
                // NullReferenceException.
                goLogInBg10.SetActive(false);
                ctrlTalk(15, false, true);
                bItem23Get = true;
                break;
        }
        // The header mask is turned on for every item key, including ones with no case.
        setHeaderMaskActive(true);

    }//End of ctrlGetItem.

    /// <summary>
    /// ズームアイテムボタンの説明をセットするメソッド
    /// </summary>
    protected override  void setItemTalkCommon(string strItemName) {
        // The tap layer is hidden and the cancel button shown for every item name; only item23
        // also opens a talk, the same talk 15 used at pickup.
        GC_GameManager.goTap.SetActive(false);
        GC_GameManager.goZmItemCancelBtn.SetActive(true);


        switch (strItemName) {
            case "item23":
                ctrlTalk(15, false, true);
                break;
            default:
                break;
        }
    }//End of setItemTalkCommon.

    /// <summary>
    /// アイテムを組み合わせるメソッド
    /// </summary>
    /// <param name="strArrArgs"></param>
    protected override  void setItemGousei(string[] strArrArgs) {

    }//End of setItemGousei.

    /// <summary>
    /// アイテムズームに表示するオブジェを制御するメソッド
    /// </summary>
    /// <param name="sItemName"></param>
    protected override void ctrlItemChoiceZmOpt(string sItemName) {

        switch (sItemName) {
            case "item20":
                // bItem20Light is never set in this class, so the Effect child stays as the zoom
                // prefab has it unless that flag changes.
                if (bItem20Light == true) {
                    GC_ItemManager.goZmItem.transform.FindChild("Effect").gameObject.SetActive(true);
                }
                break;
        }

        // NGUI draws higher depth on top, so while a background zoom exists the overlay sprite is
        // moved to depth 90.
        if (goZmBg) {
            GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 90;
        }

    }//End of ctrlItemChoiceZmOpt.

    /// <summary>
    /// 選択肢のセリフを表示しているとき、背景をタッチして終了するオブションのメソッド
    /// </summary>
    protected override void closePopUpOpt() {
    }//End of closePopOpt.

    /// <summary>
    /// ズームBGを生成するメソッド
    /// </summary>
    /// <param name="strZoomName"></param>
    protected override void setBgZmOpt(string strZoomName = null)
    {
        switch (strZoomName)
        {
            case "ZmPuddle":
                // Looked up on each call with no cache check, because the zoom object is built
                // again each time.
                goButterfly_14 = goZmBg.transform.FindChild("Butterfly_14").gameObject;
                // Same rule as Butterfly_13 in Bg13, minus the collapse condition, and checked at
                // index 13.
                if (PPManager.instance.iClearNormalEndFlg == 1 && PPManager.instance.cGetButterfry[13] != '1')
                {
                    goButterfly_14.SetActive(true);
                }
                else
                {
                    goButterfly_14.SetActive(false);
                }
                break;

            case "ZmBuddhaBox":
                // The candle in the Buddha box zoom is hidden each time it is built.
                goZmBg.transform.FindChild("Candle").gameObject.SetActive(false);
                break;


            case "Watch":
                ctrlTalk(16, false, true);
                break;
        }

    }//End of setBgZmOpt.

    /// <summary>
    /// アイテムズームを削除するメソッド
    /// </summary>
    protected override void destroyZmItemOpt() {
    }//End of destroyZmItemOpt.

    /// <summary>
    /// 背景ズームを削除するメソッド
    /// </summary>
    protected override void closeBgZoomOpt() {
    }//End of closeBgZoomOpt.

    /// <summary>
    /// メッセージ送り実行時に呼ばれるメソッド
    /// </summary>
    /// <param name="strArrArgs"></param>
    protected override void setNextTalkOpt(string[] strArrArgs) {
        // In game over state none of the per-talk side effects below run.
        if (GC_GameManager.bGameOver == true) {
            // ゲームオーバー状態の場合抜ける。
            return;
        }
        // Keys are talk ids compared as exact strings; an id with no case does nothing.
        switch (strArrArgs[0]) {
            //Bg13で起動
            case "29":
                // Fades the spider girl out and disables her collider so she cannot be touched
                // again while fading.
                goSpiderGirlInBg13.GetComponent<TweenAlpha>().enabled = true;
                goSpiderGirlInBg13.GetComponent<BoxCollider>().enabled = false;
                break;

            //冒頭
            case "75":
                // The climbing still created here is destroyed at talk 82, or at talk 83, which
                // also starts the KilledBySpider sequence.
                setBottomObj("still/ZmUpClimbingEvent", ref goZmUpClimbingEvent);
                break;
            case "82":
                destroyObj(goZmUpClimbingEvent, true);
                break;

            //Bg4
            case "112":
                AudioManager.instance._Play("kapu");
                break;

            //Bg7
            case "123":
                // The fire loops are stopped with a 2.0 argument at talk 123, and all audio is
                // stopped at 127 before bgm7 starts.
                AudioManager.instance._StopEffect("jinari", 2.0f);
                AudioManager.instance._StopEffect("moeru", 2.0f);
                break;
            case "127":
                AudioManager.instance._Stop(false);
                AudioManager.instance._Play("bgm7");
                break;

            //Bg8
            //火事のイベントストップ
            case "164":
                // Stops the camera shake started by startVibeloop; the two fire loops keep playing
                // through PlaySoundNowVolumeReduce while bgm4 gives way to bgm6.
                iTween.Stop(goCamera, "shake");
                AudioManager.instance.PlaySoundNowVolumeReduce("jinari", 0.05f);
                AudioManager.instance.PlaySoundNowVolumeReduce("moeru", 0.1f);
                AudioManager.instance._StopEffect("bgm4", 2.0f);
                AudioManager.instance._Play("bgm6");
                break;

            //Bg9
            case "211":
                // Stops the fire loops outright and destroys the FireEffect made by sc_FireEvent2,
                // so talk 260 must create it again.
                AudioManager.instance._Stop(new string[] { "jinari" });
                AudioManager.instance._Stop(new string[] { "moeru" });
                AudioManager.instance._StopEffect("bgm6", 2.0f);
                AudioManager.instance._Play("bgm8");
                destroyObj(goEffectFire, true);
                break;

            //Bg10:
            case "246":
                // goStill belongs to the base class; this swaps the sprite of its Face child.
                goStill.transform.FindChild("Face").gameObject.GetComponent<UISprite>().spriteName = "onbu_face2";
                break;

            //Bg11
            case "260":
                // Starts the shake, fire effect and fire loops again, and goes from bgm8 back to
                // bgm4.
                startVibeloop(0.003f);
                setMiddleObj("Effect/FireEffect", ref goEffectFire);
                AudioManager.instance._Play("jinari");
                AudioManager.instance._Play("moeru");
                AudioManager.instance._StopEffect("bgm8", 2.0f);
                AudioManager.instance._Play("bgm4");
                break;
            case "263":
                goStill.transform.FindChild("SpiderLegs").gameObject.SetActive(true);
                break;
            case "266":
                goStill.transform.FindChild("FadeIn").gameObject.SetActive(true);
                break;
            case "267":
                // The background is destroyed and all audio stopped before the two falling sounds
                // start; rakka is stopped later at talk 281 and at the end of talk 289.
                destroyObj(goBg, true);
                AudioManager.instance._Stop(false);
                iTween.Stop(goCamera, "shake");
                AudioManager.instance._Play("hashira1");
                AudioManager.instance._Play("rakka");
                break;
            case "275":
                AudioManager.instance._Play("bgm9");
                break;
            case "281":
                AudioManager.instance._StopEffect("rakka", 1.5f);
                // Yarn shows from talk 281 until talk 288 swaps it for SpiderGirl.
                goStill.transform.FindChild("Yarn").gameObject.SetActive(true);
                break;
            case "288":
                goStill.transform.FindChild("Yarn").gameObject.SetActive(false);
                goStill.transform.FindChild("SpiderGirl").gameObject.SetActive(true);
                break;

            case "83":
                // Destroys the climbing still, creates KilledBySpider, puts its Fade sprite at
                // depth 96, and removes goToGameOver from that fade's onFinished list so finishing
                // the fade no longer calls it.
                destroyObj(goZmUpClimbingEvent, true);
                setBottomObj("Effect/KilledBySpider", ref goKilledBySpider);
                goKilledBySpider.transform.FindChild("Fade").gameObject.GetComponent<UISprite>().depth = 96;
                TweenAlpha twaGameOverFadeIn= goKilledBySpider.transform.FindChild("Fade").gameObject.GetComponent<TweenAlpha>();
                EventDelegate.Remove(twaGameOverFadeIn.onFinished, goKilledBySpider.GetComponent<KilledBySpider>().goToGameOver);
                break;
        }

    }//End of setNextTalkOpt.

    /// <summary>
    /// FullBody表示終了時に呼ばれるメソッド
    /// </summary>
    /// <param name="strArrArg"></param>
    protected override void setEndTalkOption(string[] strArrArg) {
        // In game over state this also skips the header button call at the end.
        if (GC_GameManager.bGameOver == true) {
            // ゲームオーバー状態の場合抜ける。
            return;
        }
        switch (strArrArg[0].ToString()) {
            case "2":
                //BG13のオブジェを有効化したり、手前のドアを閉めるアニメーション再生。
                StartCoroutine("sc_CollapseEvent");
                break;
            case "8":
                StartCoroutine("sc_CollapseEventAfter");
                break;
            case "14":
                // Undoes the tutorial limits that setObjOpteBg13 applied on the first visit: the
                // arrow shows again and the footer is restored.
                goGuideArrowInBg13.SetActive(true);
                afterMoveSetFooterBtn(true, true, true);
                break;
            case "33":
                // goSpiderGirlInBg13 must already be cached by a Bg13 visit, or this line throws
                // NullReferenceException.
                if (goSpiderGirlInBg13.activeSelf == true) {
                    goSpiderGirlInBg13.SetActive(false);
                }
                break;
            case "37":
                //Bg17のオブジェをすべて反映→フェードアウト→フェードイン
                StartCoroutine("sc_FireEvent2");
                break;
            case "40":
                afterMoveSetFooterBtn(true, true, true);
                break;

            case "80":
                // Ending talk 80 opens talk 81 directly.
                ctrlTalk(81, true, true);
                break;

            case "88":
                //BadEnd3
                PPManager.instance.setPP("ClearBadEnd3", 1);
                AppManager.instance.iGameOverNo = 3;

                StartCoroutine("sc_GotoBadEnd3");
                break;

            //Bg8
            case "61":
                //質問が、ここで出る
                setMiddleObj("Story/LastQuestions", ref goQuestions);
                if (PPManager.instance.bExceptClearTrueEnd)
                {
                    goQuestions.transform.FindChild("3").gameObject.SetActive(true);
                }
                setFooterShowActive(false);
                break;

            //Bg16
            case "125":
                //NormalEnd
                GC_GameManager.goFogs.SetActive(false);
                // Clears the fire effect and shake first, then sets bNowEnding; sc_NormalEnd opens
                // talk 126 after about 25.1 seconds.
                destroyObj(goEffectFire, true);
                iTween.Stop(goCamera, "shake");
                bNowEnding = true;
                StartCoroutine("sc_NormalEnd");
                break;
            case "149":
                StartCoroutine("sc_ReturnWorld");
                break;

            case "159":
                // The clear is saved before sc_GotoNormalEnd shows the end text.
                PPManager.instance.setPP("ClearNormalEnd", 1);
                AppManager.instance.iGameOverNo = 4;

                StartCoroutine("sc_GotoNormalEnd");
                break;

            //Bg11
            case "261":
                // The coroutine opens talk 262 at once, then holds the UI lock for 2 seconds.
                StartCoroutine("sc_TrueEndCollapseEvent");
                break;
            case "289":
                AudioManager.instance._StopEffect("rakka", 1.5f);
                // sc_AfterFall opens talk 290 about 5.2 seconds after it starts.
                StartCoroutine("sc_AfterFall");
                break;
            case "296":
                StartCoroutine("sc_GotoStaffRoll");
                destroyObj(goEffectFire, true);
                break;

            case "19666":
                // Stops the shake before the results transition begins.
                iTween.Stop(goCamera, "shake");
                StartCoroutine("scGoToResult");
                break;
        }

        // Runs after every talk end that is not in game over, whether or not the id matched a
        // case.
        ctrlHeaderBtnShow(true);


    }//End of setEndTalkOption.

    /// <summary>
    /// 質問の答えを答えたとき
    /// </summary>
    /// <param name="sAnswerNo"></param>
    void answerQuestion(string[] sAnswerNo) {
        // Only the first argument is read; int.Parse throws FormatException if it is not an
        // integer. The value goes to the coroutine as its single parameter.
        StartCoroutine("sc_answerQuestion", int.Parse(sAnswerNo[0]));
    }//End of answerQuestion.

    private void afterPreBlinkScene()
    {
        // The existence check lets this run even if the blink effect is already gone.
        if (goEyeBlinkPreNormalEnd)
        {
            destroyObj(goEyeBlinkPreNormalEnd, true);
        }
        ctrlTalk(126, true, true);
    }

    /// <summary>
    /// タイトルに戻るメソッド
    /// </summary>
    void goToTitle() {
        // Only the title flow is started here; scGoToTitle clears bNowEnding and loads the Title
        // scene.
        StartCoroutine("scGoToTitle");
    }//End of goToTitle.

    #region 時間経過で行われる関数
    /// <summary>
    /// 最初のブラックアウトシーンのために起動するメソッド
    /// </summary>
    /// <returns></returns>
    IEnumerator scfirstScene() {

        // MoveBg15 is hidden during the intro so the player cannot leave before talk 1 starts.
        AudioManager.instance._Play("jinari");

        goBg.transform.FindChild("MoveBg15").gameObject.SetActive(false);

        setAllNotActive(true, 7000);
        setFooterShowActive(false);
        // Timeline: 1.5 seconds of black, the stage title, 5 more seconds, then the UI comes back,
        // talk 1 opens and the shake loop starts.
        yield return new WaitForSeconds(1.5f);

        screenStageTitle("07");

        yield return new WaitForSeconds(5.0f);

        //表示解除
        setHeaderShowActive(true);
        setFooterShowActive(true);
        setAllNotActive(false, 7000);

        goBg.transform.FindChild("MoveBg15").gameObject.SetActive(true);


        ctrlTalk(1, true, true);
        startVibeloop(0.003f);

    }//End of scfirstScene.

    /// <summary>
    /// 落下後に起動するメソッド
    /// </summary>
    /// <returns></returns>
    IEnumerator sc_AfterFall() {
        setFooterShowActive(false);
        //UIぜんぶ非アクティブへ
        setAllNotActive(true, 7000);

        // Removes resetTweenObj from the fade's onFinished list so the white fade is not reset
        // when it finishes; sc_ReturnWorld does the same.
        EventDelegate.Remove(GC_GameManager.twaFade.onFinished, GC_GameManager.goFade.GetComponent<ResetTweenManager>().resetTweenObj);

        // The fade runs at depth 96; bgm9 is stopped at 3.2 seconds and talk 290 opens after 2
        // more.
        fadeInOut(false, 2.0f, 0.0f, 96, "White");
        yield return new WaitForSeconds(3.2f);

        AudioManager.instance._StopEffect("bgm9", 1.5f);

        //UIぜんぶ表示する
        setAllNotActive(false, 7000);
        yield return new WaitForSeconds(2.0f);

        ctrlTalk(290, true, true);


    }//End of sc_AfterFall.

    /// <summary>
    /// スタッフロール起動するコルーチン
    /// </summary>
    /// <returns></returns>
    IEnumerator sc_GotoStaffRoll() {
        setAllNotActive(true, 7000);
        setFooterShowActive(false);
        // goFade is switched off right after this fade starts, and the staff roll still is placed
        // 0.5 seconds later.
        fadeInOut(true, 3.0f, 0.0f, 5000, "White");
        GC_GameManager.goFade.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        setBottomObj("still/StaffRoll");
        //霧除去
        if (GC_GameManager.goFogs.activeSelf) GC_GameManager.goFogs.SetActive(false);

        setAllNotActive(false, 7000);

    }//End of sc_GotoStaffRoll.

    /// <summary>
    /// ノーマルエンディング開始するメソッド
    /// </summary>
    /// <returns></returns>
    IEnumerator sc_NormalEnd()
    {

        // All audio stops for the seni sound; the 6-second white fade is given 5.1 seconds before
        // goBg is destroyed.
        AudioManager.instance._Stop(false);
        AudioManager.instance._Play("seni");

        //フッタ非表示
        setFooterShowActive(false);

        //背景をフェードアウト
        fadeInOut(false, 6, 0, 5000, "White");
        yield return new WaitForSeconds(5.1f);

        //背景削除
        destroyObj(goBg,true);

        //ヘッダ非アクティブへ
        setHeaderShowActive(false);

        setBottomObj("still/NormalEndImg", ref goNormalEndImg);
        setMiddleObj("Effect/EyeBlinkPreNormalEnd", ref goEyeBlinkPreNormalEnd);

        // The pre-ending still and blink effect stay up for 20 seconds before the fog is cleared
        // and talk 126 opens.
        yield return new WaitForSeconds(20.0f);

        GC_GameManager.goFogs.SetActive(false);
        afterPreBlinkScene();

    }//End of sc_NormalEnd.

    /// <summary>
    /// Fades to white, then removes the normal end image after 2.1 seconds; after 0.5 more, talk
    /// 150 opens while the fade plays in reverse over 5 seconds and bgm7 gives way to normalend.
    /// </summary>
    IEnumerator sc_ReturnWorld() {
        setFooterShowActive(false);
        setAllNotActive(true, 7000);

        EventDelegate.Remove(GC_GameManager.twaFade.onFinished, GC_GameManager.goFade.GetComponent<ResetTweenManager>().resetTweenObj);
        fadeInOut(false, 2.0f, 0.0f, 5000 , "White");
        yield return new WaitForSeconds(2.1f);

        destroyObj(goNormalEndImg, true);
        yield return new WaitForSeconds(0.5f);

        ctrlTalk(150, true, true);
        GC_GameManager.twaFade.duration = 5.0f;
        GC_GameManager.twaFade.PlayReverse();

        setAllNotActive(false, 7000);

        AudioManager.instance._StopEffect("bgm7", 2.0f);
        AudioManager.instance._Play("normalend");

    }//End of sc_ReturnWorld.

    /// <summary>
    /// バッドエンド３に移動するコルーチン
    /// </summary>
    /// <returns></returns>
    IEnumerator sc_GotoBadEnd3() {
        setFooterShowActive(false);
        // strLoadScene is set before setMoveScene("Load"), so the Load scene knows where to go
        // next; the title and results coroutines follow the same order.
        fadeInOut(false, 5.0f, 0.0f, 5000, "Black");
        GC_GameManager.goMask.SetActive(true);
        yield return new WaitForSeconds(3.5f);

        AppManager.instance.strLoadScene = "GameOver";
        AppManager.instance.setMoveScene("Load");
    }//End of sc_GotoBadEnd3.

    /// <summary>
    /// ノーマルエンドに移動するコルーチン
    /// </summary>
    /// <returns></returns>
    IEnumerator sc_GotoNormalEnd() {
        setFooterShowActive(false);
        // The mask is on for the 3 seconds the end text is shown; this coroutine does not change
        // scene.
        GC_GameManager.goMask.SetActive(true);
        setMiddleObj("still/NormalEnd", ref goNormalEnd);
        goNormalEnd.transform.FindChild("NormalEndTextImg").gameObject.SetActive(true);
        yield return new WaitForSeconds(3f);
        GC_GameManager.goMask.SetActive(false);
    }//End of sc_GotoNormalEnd.

    /// <summary>
    /// タイトルに戻るコルーチン
    /// </summary>
    /// <returns></returns>
    IEnumerator scGoToTitle() {
        // Clears the ending flag that talks 125 and answer 3 set before the Title scene is loaded.
        bNowEnding = false;
        fadeInOut(false, 5.0f, 0.0f, 5000, "Black");
        GC_GameManager.goMask.SetActive(true);
        yield return new WaitForSeconds(3.5f);

        AppManager.instance.strLoadScene = "Title";
        AppManager.instance.setMoveScene("Load");
    }//End of scGoToTitle.

    /// <summary>
    /// ログハウス崩れるシーン:スピダー娘は助けた
    /// </summary>
    IEnumerator sc_TrueEndCollapseEvent() {
        // The talk opens first and the UI stays locked for the 2 seconds that follow.
        ctrlTalk(262, true, true);
        setAllNotActive(true, 7000);
        setFooterShowActive(false);
        GC_GameManager.goFogs.SetActive(false);
        yield return new WaitForSeconds(2.0f);
        setAllNotActive(false, 7000);

    }//End of sc_TrueEndCollapseEvent.

    /// <summary>
    /// ログハウスが崩れるシーン
    /// </summary>
    IEnumerator sc_CollapseEvent() {

        setAllNotActive(true, 7000);
        setFooterShowActive(false);
        GC_GameManager.goFogs.SetActive(false);
        //おわりのイラストが落ちてくるイラストを生防
        setBottomObj("still/CollapseEvent", ref goCollapseEvent);
        yield return new WaitForSeconds(3.0f);

        // If the player has moved away, the rubble is not shown here; bCollapseInBg13 is already
        // true, so setObjOpteBg13 shows it on the next visit.
        if (iNowBg == 13) {
            goCollapseInBg13.SetActive(true);
            goSpiderGirlInBg13.SetActive(true);
        }

        setAllNotActive(false, 7000);

        ctrlTalk(3, true, true);

    }//End of sc_CollapseEvent.

    /// <summary>
    /// ログハウス崩れるシーン後
    /// </summary>
    IEnumerator sc_CollapseEventAfter() {
        // Hides Logs, then resets and reverses the FadeIn tween; after 2 seconds the still is
        // destroyed, the fog comes back and talk 9 opens.
        goCollapseEvent.transform.FindChild("Logs").gameObject.SetActive(false);
        goCollapseEvent.transform.FindChild("FadeIn").gameObject.SetActive(true);
        goCollapseEvent.transform.FindChild("FadeIn").gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
        goCollapseEvent.transform.FindChild("FadeIn").gameObject.GetComponent<TweenAlpha>().PlayReverse();
        yield return new WaitForSeconds(2.0f);
        destroyObj(goCollapseEvent, true);
        GC_GameManager.goFogs.SetActive(true);

        ctrlTalk(9, true, true);
    }//End of sc_CollapseEventAfter.

    /// <summary>
    /// 火事イベント1
    /// </summary>
    IEnumerator sc_FireEvent1() {
        setAllNotActive(true, 7000);
        setFooterShowActive(false);

        // The ignition sound and first fire play only if Bg5 is still shown; talk 37 opens 3
        // seconds later either way.
        if (iNowBg == 5) {
            AudioManager.instance._Play("hakka");
            goFire1InBg5.SetActive(true);
        }

        yield return new WaitForSeconds(3.0f);
        setAllNotActive(false, 7000);
        ctrlTalk(37, true, true);

    }//End of sc_FireEvent1.

    /// <summary>
    /// 火事イベント２
    /// </summary>
    IEnumerator sc_FireEvent2() {
        setAllNotActive(true, 7000);

        setFooterShowActive(false);

        GC_GameManager.goFogs.SetActive(false);
        // Swaps Fire1 for Fire2 only on Bg5; setObjOpteBg5 shows Fire2 on later visits from
        // bFireEventInBg5.
        if (iNowBg == 5) {
            goFire1InBg5.SetActive(false);
            goFire2InBg5.SetActive(true);
        }
        yield return new WaitForSeconds(1.0f);

        // This effect is destroyed at talk 211, 125 or 296 through goEffectFire.
        setMiddleObj("Effect/FireEffect", ref goEffectFire);

        AudioManager.instance._Play("jinari");
        AudioManager.instance._Play("moeru");

        setAllNotActive(false, 7000);
        ctrlTalk(38, true, true);
    }//End of sc_FireEvent2.

    /// <summary>
    /// 質問に答えるコルーチン
    /// </summary>
    /// <param name="iNo">0はなにもしてない,1は答えた方で,2は答えなかった方,3はゲームを続ける</param>
    /// <returns></returns>
    IEnumerator sc_answerQuestion(int iNo) {
        setAllNotActive(true, 7000);
        AudioManager.instance._Play("button");
        // First fades out the choices not picked, with the third one faded only if it was shown;
        // after 2 seconds it fades the picked one. Trace for 2: at 0 s choices 1 (and 3) fade, at
        // 2 s choice 2 fades, and at 4.2 s the object is destroyed, iEndingType becomes 2 and talk
        // 90 opens.
        switch (iNo) {
            case 1:

                iSelectNo = 1;
                goQuestions.transform.FindChild("2").gameObject.GetComponent<TweenAlpha>().enabled = true;
                if (PPManager.instance.bExceptClearTrueEnd)
                {
                    goQuestions.transform.FindChild("3").gameObject.GetComponent<TweenAlpha>().enabled = true;
                }
                break;
            case 2:
                iSelectNo = 2;
                goQuestions.transform.FindChild("1").gameObject.GetComponent<TweenAlpha>().enabled = true;
                if (PPManager.instance.bExceptClearTrueEnd)
                {
                    goQuestions.transform.FindChild("3").gameObject.GetComponent<TweenAlpha>().enabled = true;
                }
                break;
            case 3:
                iSelectNo = 3;
                // Choice 3 marks the ending as under way and hides the header buttons; choice 3
                // exists only when bExceptClearTrueEnd was set at talk 61.
                bNowEnding = true;
                ctrlHeaderBtnShow(false);
                goQuestions.transform.FindChild("1").gameObject.GetComponent<TweenAlpha>().enabled = true;
                goQuestions.transform.FindChild("2").gameObject.GetComponent<TweenAlpha>().enabled = true;
                break;
        }
        yield return new WaitForSeconds(2.0f);
        switch (iNo) {
            case 1:
                goQuestions.transform.FindChild("1").gameObject.GetComponent<TweenAlpha>().enabled = true;
                break;
            case 2:
                goQuestions.transform.FindChild("2").gameObject.GetComponent<TweenAlpha>().enabled = true;
                break;
            case 3:
                goQuestions.transform.FindChild("3").gameObject.GetComponent<TweenAlpha>().enabled = true;
                break;
        }
        yield return new WaitForSeconds(2.2f);
        // A value outside 1-3 matches no case in any of the switches, so after 4.2 seconds the
        // questions are destroyed with no talk opened and only the UI lock is lifted.
        if (goQuestions) {
            destroyObj(goQuestions, true);
            switch (iNo) {
                //上
                case 1:
                    AppManager.instance.iEndingType = 1;
                    AudioManager.instance._StopEffect("bgm4", 1.0f);
                    AudioManager.instance._Play("bgm5");
                    ctrlTalk(63, true, true);
                    break;
                //下
                case 2:
                    AppManager.instance.iEndingType = 2;
                    ctrlTalk(90, true, true);
                    break;
                //続ける
                case 3:
                    AppManager.instance.iEndingType = 3;
                    ctrlTalk(161, true, true);
                    break;
            }
        }
        // The UI lock taken at the start is lifted on every path through this coroutine.
        setAllNotActive(false, 7000);
    }//End of sc_answerQuestion.

    IEnumerator scGoToResult() {

        setFooterShowActive(false);
        fadeInOut(false, 5.0f, 0.0f, 5000, "Black");
        GC_GameManager.goMask.SetActive(true);
        yield return new WaitForSeconds(3.5f);

        // The highest cleared stage only moves up: it is overwritten only when it is lower than
        // the stage being played.
        if (PPManager.instance.iClearStgNum < AppManager.instance.iChallengeStgNum) {
            PPManager.instance.setPP("ClearStgNum", AppManager.instance.iChallengeStgNum);
        }

        //strクリア番号を保存
        upDateStringPrefs("StageCreared", 6, 7);

        AppManager.instance.strLoadScene = "Result";
        AppManager.instance.setMoveScene("Load");

    }//End of ScGoToResult.

    /// <summary>
    /// 背後に立つコルーチン
    /// </summary>
    IEnumerator sc_BehindeStand() {
        // Clears the fog, shows the behind-stand still for 3 seconds under the UI lock, then
        // unlocks; the still stays on screen afterwards.
        GC_GameManager.goFogs.SetActive(false);
        setAllNotActive(true, 7000);

        setBottomObj("still/ZmUpBehindStandEvent", ref goZmUpBehindStandEvent);

        yield return new WaitForSeconds(3.0f);
        setAllNotActive(false, 7000);



    }//End of sc_BehindeStand.
    #endregion

}//End of Stg8.
