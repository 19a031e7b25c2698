/*
 * Drives one stage of the game from start to result. StartStg registers the stage's sounds, builds
 * background 14 and runs the intro. Each setObjOpteBgN hook then rebuilds a background from the
 * private progress flags whenever the view moves there. Taps reach setBgCollider by name and
 * advance the puzzles: a wall panel, a two-button sequence on the prong, and items 19 to 22. The
 * choice stored by answerQuestion in iSelectNo splits the later story into three branches. Talk
 * callbacks react to certain talk numbers by starting coroutines that lock input, play effects and
 * lead to another talk, a bad end or scGoToResult.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Overrides StgBase hooks. The fields below persist while the stage runs, so every setObjOpteBgN
/// and zoom hook reads the same flags to decide what is visible on each visit.
/// </summary>
public class Stg7 : StgBase
{
    /// <summary>
    /// Set once by item20DetailEvent. It unlocks the spider, rope and magic square in bg16, shows
    /// item20's Effect child in the item zoom, and switches item20's talk from 21 to 22.
    /// </summary>
    private bool bItem20Light = false;
    /// <summary>
    /// Set the first time item20 is shown through setItemTalkCommon; item20DetailEvent will not
    /// light the item until this is true.
    /// </summary>
    private bool bItem20GetZmOut = false;
    /// <summary>
    /// Set on the fifth tap of the bg13 wall panel; keeps the panel hidden on later visits.
    /// </summary>
    private bool bOpenWallPanel = false;
    /// <summary>
    /// True once item19 has been used on ProngBase. It shows the placed object in bg1 and in the
    /// zoom, and hourinKeyTouch ignores input until it is set.
    /// </summary>
    private bool bSetHourin = false;
    /// <summary>
    /// True once the button sequence is solved. It reveals WallHole in bg1, stops the prong zoom
    /// from opening again, and makes hourinKeyTouch return at once.
    /// </summary>
    private bool bHourinKey = false;
    /// <summary>
    /// Makes the prong zoom's talk 17 play only on the first opening.
    /// </summary>
    private bool bFirstTalkProng = false;
    /// <summary>
    /// Set when talk 29 ends; hides the bg15 panel and enables the hole collider behind it.
    /// </summary>
    private bool bPanelOpenInBg15 = false;
    /// <summary>
    /// Set by tapping the bg15 wall after the hole talk; the door can only be opened after this.
    /// </summary>
    private bool bWallOpenInBg15 = false;
    /// <summary>
    /// Set by WallDoorOpen; hides the bg15 door on later visits.
    /// </summary>
    private bool bOpenDoorInBg15 = false;
    /// <summary>
    /// Set by tapping WallHole (talk 32); the bg15 wall ignores taps until this is true.
    /// </summary>
    private bool bTalkWallHole = false;
    /// <summary>
    /// Set when item19 is picked up. destroyZmItemOpt clears it and plays talk 5 once the item zoom
    /// closes.
    /// </summary>
    private bool bFirstHourinZmTalk = false;
    /// <summary>
    /// Set when item22 is taken in branch 1. destroyZmItemOpt turns it into bNowStanding, so the
    /// standing character appears only after the item zoom closes.
    /// </summary>
    private bool bScreenStandObj = false;
    /// <summary>
    /// While true in bg16, screenStandSpiderGirlInBg16 shows the full-body character as a tappable
    /// object. It also stops setBgCollider from hiding that object on each tap.
    /// </summary>
    private bool bNowStanding = false;
    /// <summary>
    /// Branch 1 success flag. It hides the magic square and the spider in bg16 and shows the web in
    /// bg6.
    /// </summary>
    private bool bDestroyMagicSquare = false;
    /// <summary>
    /// Branch 3 flag set when the magic square alone is destroyed; it hides the square and opens
    /// the two-step rope tap.
    /// </summary>
    private bool bDestroyOnlyMagicSquare = false;
    /// <summary>
    /// Set when item22 is used on the spider girl in branch 1; the magic square cannot be destroyed
    /// in that branch without it.
    /// </summary>
    private bool bRestraintSpiderGirl = false;
    /// <summary>
    /// Set when answer 2 is chosen, and consumed by the next UpCol tap.
    /// </summary>
    private bool bFirstTalkAfterSelectNo2InBg1 = false;
    /// <summary>
    /// Set by that UpCol tap. In branch 2 it shows the web in bg6, enables web talk 147 and
    /// silences UpCol's talk 8.
    /// </summary>
    private bool bCounterattack = false;
    /// <summary>
    /// In branch 3 the first rope tap after the square is destroyed plays talk 177 and sets this;
    /// the next tap clears the rope.
    /// </summary>
    private bool bTalkAfterDestroyOnlyMagicSquare = false;
    /// <summary>
    /// Once true, bg16 hides both the rope and the spider.
    /// </summary>
    private bool bDestroyRope = false;
    /// <summary>
    /// Lets the solve effects in sc_HourinTouch run only once, even though that coroutine starts on
    /// every button press.
    /// </summary>
    private bool bSECorrected = false;
    /// <summary>
    /// Makes talk 138 in bg12 play only on the first branch 2 visit.
    /// </summary>
    private bool bFirstTalkInBg12iNo2 = false;


    /// <summary>
    /// Counts door taps inside the box zoom and is reset to 0 each time that zoom opens, so the
    /// door always starts closed.
    /// </summary>
    private int iTapBuddhaBoxDoor = 0;
    /// <summary>
    /// Never reset. Taps 1 to 4 play a creak, and the fifth tap opens the panel.
    /// </summary>
    private int iTapWallPanel = 0;
    /// <summary>
    /// Stage of the prong sequence, from 0 to 3; 3 means solved. Reset with iHourinMoveNo whenever
    /// the prong zoom opens with the object placed.
    /// </summary>
    private int iHourinCorrectNo = 0;
    /// <summary>
    /// Presses counted within the current stage of the sequence.
    /// </summary>
    private int iHourinMoveNo = 0;
    /// <summary>
    /// 0 until the question is answered, then 1, 2 or 3 from sc_answerQuestion. Most tap,
    /// background and music branches switch on it.
    /// </summary>
    private int iSelectNo = 0;


    /// <summary>
    /// Scene objects found under goBg by the setObjOpteBgN hooks. Each hook looks up its group only
    /// when the first field of the group is null or destroyed, then reuses the whole group on later
    /// visits.
    /// </summary>
    private GameObject goBuddha;
    private GameObject goBuddhaBreak;
    private GameObject goDoor;
    private GameObject goDoorRope;
    private GameObject goBg9Shadows;
    private GameObject goBg9LightEffect;
    private GameObject goBg9GuideArrows;
    private GameObject goMoveNextBg4;
    private GameObject goPanelBg10;
    private GameObject goSpiderNetInBg6;
    private GameObject goBigDoorInBg12;
    private GameObject goWallPanelInBg13;
    private GameObject goHourinInBg13;
    private GameObject goProngInBg1;
    private GameObject goHourinInBg1;
    private GameObject goWallHoleInBg1;
    private GameObject goSankosyoInBg1;
    private GameObject goHeraInBg9;
    /// <summary>
    /// The placed object inside the prong zoom, looked up again in setBgZmOpt every time that zoom
    /// opens.
    /// </summary>
    private GameObject goZmSetHourin;
    private GameObject goPanelInBg15;
    private GameObject goYarnInBg15;
    private GameObject goWallInBg15;
    private GameObject goDoorInBg15;
    private GameObject goWallHoleColInBg15;
    private GameObject goSpiderInBg16;
    private GameObject goRopeInBg16;
    private GameObject goSankosyoInBg16;
    /// <summary>
    /// bg16 objects; the Questions and MoveBg15 visibility is also switched by talk end callbacks.
    /// </summary>
    private GameObject goMagicSquare;
    private GameObject goQuestions;
    private GameObject goMoveBg15;
    /// <summary>
    /// Still images and effects created through setBottomObj during events and bad ends.
    /// </summary>
    private GameObject goZmGyukiEvent;
    private GameObject goKilledBySpider;
    private GameObject goZmUpBehindStandEvent;
    /// <summary>
    /// goButterfly_11 is taken from the box zoom in setBgZmOpt; goButterfly_12 is looked up in
    /// bg14.
    /// </summary>
    private GameObject goButterfly_11;
    private GameObject goButterfly_12;

    protected override void AwakeStg()
    {
    }

    // Use this for initialization
    protected override void StartStg()
    {
        // 今いる背景番号
        this.iNowBg = 14;

        // 舞台イントロの表示判定
        this.bFirstShowPlaceBg14 = true;

        // Registers, by name, every clip that the later _Play and _StopEffect calls use, except
        // "button" and "item", which are not registered here.
        AudioManager.instance._SetData("bgm1", enumSoundType.BGM, false, 0.5f, true);
        AudioManager.instance._SetData("bgm2", enumSoundType.BGM, false, 0.5f, true);
        AudioManager.instance._SetData("bgm3", enumSoundType.BGM, false, 0.5f, true);
        AudioManager.instance._SetData("bgm5", enumSoundType.BGM, false, 0.5f, true);
        AudioManager.instance._SetData("bgm6", enumSoundType.BGM, false, 0.5f, true);
        AudioManager.instance._SetData("kisimu1", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("dokkosyo1", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("dokkosyo2", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("butudan", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("hourin1", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("hourin2", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("open", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("asi1", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("asi2", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("jinari", enumSoundType.SE, false, 0.5f, true);
        AudioManager.instance._SetData("kaijyo", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("hera", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("ita", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("sibari", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("turi2", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("gyuuki", enumSoundType.SE, false, 1f, false);

        // bgm1 plays from the start; bg15 restarts it and bg16 fades it out.
        AudioManager.instance._Play("bgm1");

        // 各データ読み込み
        this.setCsvData();

        // 指定した背景のオブジェクト設定
        this.setObjBaseBg14();
        // The base objects of bg14 are set first, so that the option hook can then switch its
        // butterfly on or off.
        this.setObjOpteBg14();

        // タイトル読み込み
        this.changeStageTitle("spot06", true);

        // フッターボタン情報
        this.setFooterBtnParamOpt();

        // ヘッダーフッター非表示
        this.setHeaderShowActive(false);
        // Header and footer stay hidden until scfirstScene shows them again after the stage title.
        this.setFooterShowActive(false);

        // スタート演出
        base.StartCoroutine("scfirstScene");

        // When bkakinNoAd is false, banner 1 is shown, banner 2 is hidden and the native ad view
        // is turned on; otherwise only the native view is turned off.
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
    }

    /// <summary>
    /// Runs on each entry to bg1. The placed object appears after item19 is set, WallHole after the
    /// sequence is solved, and Sankosyo until item20 is taken. closeBgZoomOpt repeats the same
    /// three lines, so changes made inside a zoom show at once.
    /// </summary>
    protected override void setObjOpteBg1()
    {
        if (!this.goProngInBg1)
        {
            this.goProngInBg1 = this.goBg.transform.FindChild("Prong").gameObject;
            this.goHourinInBg1 = this.goProngInBg1.transform.FindChild("Hourin").gameObject;
            this.goWallHoleInBg1 = this.goBg.transform.FindChild("WallHole").gameObject;
            this.goSankosyoInBg1 = this.goWallHoleInBg1.transform.FindChild("Sankosyo").gameObject;
        }

        this.goProngInBg1.SetActive(true);
        this.goHourinInBg1.SetActive(this.bSetHourin);
        this.goWallHoleInBg1.SetActive(this.bHourinKey);
        this.goSankosyoInBg1.SetActive(!this.bItem20Get);

        this.tmpNull();
    }

    protected override void setObjOpteBg2()
    {
        this.tmpNull();
    }

    protected override void setObjOpteBg3()
    {
        this.tmpNull();
    }

    /// <summary>
    /// bg4 always ends in the same state: door and door rope hidden and the move arrow shown,
    /// whatever the flags.
    /// </summary>
    protected override void setObjOpteBg4()
    {
        if (!this.goDoor)
        {
            this.goDoor = this.goBg.transform.FindChild("Door").gameObject;
            this.goDoorRope = this.goBg.transform.FindChild("Door/DoorRope").gameObject;
            this.goMoveNextBg4 = this.goBg.transform.FindChild("moveNext").gameObject;
        }

        this.goDoorRope.SetActive(false);
        this.goDoor.SetActive(false);
        this.goMoveNextBg4.SetActive(true);
        this.tmpNull();
    }

    /// <summary>
    /// bg5 shows only the broken statue. Its colour is forced to full white and alpha, and its fade
    /// tween is disabled, so it never starts a visit faded.
    /// </summary>
    protected override void setObjOpteBg5()
    {
        if (!this.goBuddha)
        {
            this.goBuddha = this.goBg.transform.FindChild("Buddha").gameObject;
            this.goBuddhaBreak = this.goBg.transform.FindChild("BuddhaBreak").gameObject;
        }

        this.goBuddhaBreak.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
        this.goBuddhaBreak.GetComponent<TweenAlpha>().enabled = false;

        this.goBuddha.SetActive(false);
        this.goBuddhaBreak.SetActive(true);
        this.goBg.transform.FindChild("Cage").gameObject.SetActive(false);
        this.goBg.transform.FindChild("Rope").gameObject.SetActive(false);
        this.tmpNull();
    }

    /// <summary>
    /// SpidersWeb is looked up on every visit. The web shows in branch 1 after the magic square is
    /// destroyed and in branch 2 after the counterattack; it stays hidden before any answer and in
    /// branch 3.
    /// </summary>
    protected override void setObjOpteBg6()
    {
        this.goSpiderNetInBg6 = this.goBg.transform.FindChild("SpidersWeb").gameObject;
        switch (iSelectNo)
        {
            case 1:
                this.goSpiderNetInBg6.SetActive(this.bDestroyMagicSquare);
                break;
            case 2:
                this.goSpiderNetInBg6.SetActive(this.bCounterattack);
                break;
            default:
                this.goSpiderNetInBg6.SetActive(false);
                break;
        }
        this.tmpNull();
    }

    protected override void setObjOpteBg7()
    {
        this.tmpNull();
    }

    protected override void setObjOpteBg8()
    {
        this.tmpNull();
    }

    protected override void setObjOpteBg9()
    {
        if (!this.goBg9Shadows)
        {
            this.goBg9Shadows = this.goBg.transform.FindChild("Shadows").gameObject;
            this.goBg9LightEffect = this.goBg.transform.FindChild("LightEffect").gameObject;
            this.goBg9GuideArrows = this.goBg.transform.FindChild("GuideArrows").gameObject;
            this.goHeraInBg9 = this.goBg.transform.FindChild("Hera").gameObject;
        }

        this.afterMoveSetFooterBtn(true, true, true);
        this.goBg9Shadows.SetActive(false);
        this.goBg9GuideArrows.SetActive(true);
        this.goBg9LightEffect.SetActive(true);
        // Hera stays visible until item21 is taken; ctrlGetItem also hides it at the moment of
        // pickup.
        this.goHeraInBg9.SetActive(!this.bItem21Get);

        this.tmpNull();
    }

    protected override void setObjOpteBg10()
    {
        if (!this.goPanelBg10)
        {
            this.goPanelBg10 = this.goBg.transform.FindChild("Panel").gameObject;
        }

        this.goPanelBg10.SetActive(false);

        this.tmpNull();
    }

    /// <summary>
    /// bg11 always resets BuddaHead to the sprite "bg11_atama" and hides Rod.
    /// </summary>
    protected override void setObjOpteBg11()
    {
        this.goBg.transform.FindChild("BuddaHead").gameObject.SetActive(true);
        this.goBg.transform.FindChild("BuddaHead").gameObject.GetComponent<UISprite>().spriteName = "bg11_atama";
        this.goBg.transform.FindChild("Rod").gameObject.SetActive(false);
        this.tmpNull();
    }

    /// <summary>
    /// The big door is always hidden here.
    /// </summary>
    protected override void setObjOpteBg12()
    {
        if (!this.goBigDoorInBg12)
        {
            this.goBigDoorInBg12 = this.goBg.transform.FindChild("Door").gameObject;
        }

        this.goBigDoorInBg12.SetActive(false);
        this.afterMoveSetFooterBtn(false, true, true);

        // On the first branch 2 visit the guide arrows are hidden and the header is masked for
        // talk 138; the end of talk 143 shows the arrows and unmasks the header.
        if (this.bFirstTalkInBg12iNo2 == false && this.iSelectNo == 2)
        {
            this.bFirstTalkInBg12iNo2 = true;
            this.goBg.transform.FindChild("GuideArrows").gameObject.SetActive(false);
            this.setHeaderMaskActive(true);
            this.ctrlTalk(138, true, true, false);
        }

        this.tmpNull();
    }

    protected override void setObjOpteBg13()
    {
        this.afterMoveSetFooterBtn(true, true, true);
        if (!this.goWallPanelInBg13)
        {
            this.goWallPanelInBg13 = this.goBg.transform.FindChild("WallPanel").gameObject;
            this.goHourinInBg13 = this.goBg.transform.FindChild("Hourin").gameObject;
        }

        // The panel stays hidden once opened, and the object behind it stays hidden after item19
        // is taken.
        this.goWallPanelInBg13.SetActive(!this.bOpenWallPanel);
        this.goHourinInBg13.SetActive(!this.bItem19Get);

        this.tmpNull();
    }

    protected override void setObjOpteBg14()
    {
        if (!this.goButterfly_12)
        {
            this.goButterfly_12 = this.goBg.transform.FindChild("Butterfly_12").gameObject;
        }

        // Butterfly 12 shows only after the normal end is cleared (iClearNormalEndFlg == 1) and
        // while character 11 of cGetButterfry is not '1'; index 11 is the twelfth character.
        if (PPManager.instance.iClearNormalEndFlg == 1)
        {
            if (PPManager.instance.cGetButterfry[11] != '1')
            {
                this.goButterfly_12.SetActive(true);
            }
            else
            {
                this.goButterfly_12.SetActive(false);
            }
        }
        else
        {
            this.goButterfly_12.SetActive(false);
        }

        this.tmpNull();
    }

    protected override void setObjOpteBg15()
    {
        // Outside branch 2, coming back from bg16 fades bgm3 and restarts bgm1.
        if (this.iSelectNo != 2)
        {
            AudioManager.instance._StopEffect("bgm3", 1);
            AudioManager.instance._Play("bgm1");
        }

        this.afterMoveSetFooterBtn(true, true, true);
        if (!this.goWallInBg15)
        {
            this.goWallInBg15 = this.goBg.transform.FindChild("Wall").gameObject;
            this.goPanelInBg15 = this.goWallInBg15.transform.FindChild("Panel").gameObject;
            this.goYarnInBg15 = this.goPanelInBg15.transform.FindChild("Yarn").gameObject;
            this.goDoorInBg15 = this.goBg.transform.FindChild("Door").gameObject;
            this.goWallHoleColInBg15 = this.goWallInBg15.transform.FindChild("HaleCol").gameObject;
        }

        // Yarn is switched back on at every visit. Wall, panel and door are hidden once opened,
        // and the hole collider is active only once the panel is gone.
        this.goYarnInBg15.SetActive(true);
        this.goWallInBg15.SetActive(!this.bWallOpenInBg15);
        this.goPanelInBg15.SetActive(!this.bPanelOpenInBg15);
        this.goDoorInBg15.SetActive(!this.bOpenDoorInBg15);
        this.goWallHoleColInBg15.SetActive(this.bPanelOpenInBg15);

        // Called here as well so that the full-body character and its tap handler are turned off
        // unless the current background is 16.
        this.screenStandSpiderGirlInBg16();

        this.tmpNull();
    }

    private void debugBg15Free()
    {
        this.bWallOpenInBg15 = true;
        this.bPanelOpenInBg15 = true;
        this.bOpenDoorInBg15 = true;
    }

    protected override void setObjOpteBg16()
    {
        // bgm1 always fades on entering bg16; bgm3 starts only while no answer has been chosen.
        AudioManager.instance._StopEffect("bgm1", 1);
        if (this.iSelectNo == 0)
        {
            AudioManager.instance._Play("bgm3");
        }

        if (!this.goSpiderInBg16)
        {
            this.goSpiderInBg16 = this.goBg.transform.FindChild("Spider").gameObject;
            this.goRopeInBg16 = this.goBg.transform.FindChild("Rope").gameObject;
            this.goSankosyoInBg16 = this.goBg.transform.FindChild("Sankosyo").gameObject;
            this.goMagicSquare = this.goBg.transform.FindChild("MagicSquare").gameObject;
            this.goQuestions = this.goBg.transform.FindChild("Questions").gameObject;
            this.goMoveBg15 = this.goBg.transform.FindChild("MoveBg15").gameObject;
        }

        // Before item20 is lit, the spider, rope and magic square are hidden whatever the other
        // flags are.
        if (!this.bItem20Light)
        {
            // アイテム２０入手状況
            this.goSpiderInBg16.SetActive(false);
            this.goRopeInBg16.SetActive(false);
            this.goMagicSquare.SetActive(false);
        }
        else
        {
            // アイテム２０入手後
            if (this.bDestroyOnlyMagicSquare)
            {
                this.goMagicSquare.SetActive(false);
            }
            else
            {
                this.goMagicSquare.SetActive(!this.bDestroyMagicSquare);
            }

            // A cleared rope hides both rope and spider. Otherwise the rope shows until item22 is
            // taken and the spider until the magic square is destroyed.
            if (this.bDestroyRope)
            {
                this.goRopeInBg16.SetActive(false);
                this.goSpiderInBg16.SetActive(false);
            }
            else
            {
                this.goRopeInBg16.SetActive(!this.bItem22Get);
                this.goSpiderInBg16.SetActive(!this.bDestroyMagicSquare);
            }
        }

        // Sankosyo is shown only inside the clear coroutines, and Questions only after talk 39
        // ends.
        this.goSankosyoInBg16.SetActive(false);
        this.goQuestions.SetActive(false);
        this.goMoveBg15.SetActive(true);

        this.afterMoveSetFooterBtn(false, true, true);

        this.screenStandSpiderGirlInBg16();

        this.tmpNull();
    }

    /// <summary>
    /// Sets the left and right footer targets for the current background. Backgrounds 1 to 8 form a
    /// ring (left of 1 is 8, right of 8 is 1), 9 to 11 form a ring of three, and 13 to 15 another.
    /// For example, bg14 goes left to 15 and right to 13. There is no case for 16, so the buttons
    /// are not reassigned there.
    /// </summary>
    protected override void setFooterBtnParamOpt()
    {
        switch (this.iNowBg)
        {
            case 1:
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "8" }, false);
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
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "7" }, false);
                break;
            case 7:
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "6" }, false);
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "8" }, false);
                break;
            case 8:
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "7" }, false);
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "1" }, false);
                break;
            case 9:
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "11" }, false);
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "10" }, false);
                break;
            case 10:
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "9" }, false);
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "11" }, false);
                break;
            case 11:
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "10" }, false);
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "9" }, false);
                break;
            case 12:
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "" }, false);
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "" }, false);
                break;
            case 13:
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "14" }, false);
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "15" }, false);
                break;
            case 14:
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "15" }, false);
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "13" }, false);
                break;
            case 15:
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "13" }, false);
                MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "14" }, false);
                break;
        }
    }

    /// <summary>
    /// Single dispatcher for taps, keyed by strArrArg[0]. A full-body character left showing from a
    /// talk is hidden first, unless the spider girl is meant to be standing.
    /// </summary>
    protected override void setBgCollider(string[] strArrArg)
    {
        if ((GC_GameManager.C_TalkObj.goFullBodyBase.activeSelf == true) && (this.bNowStanding == false))
        {
            GC_GameManager.C_TalkObj.goFullBodyBase.SetActive(false);
        }

        switch (strArrArg[0])
        {
            case "BuddhaDense":
                this.ctrlTalk(4, false, false, false);
                break;
            case "UpCol":
                // The first UpCol tap after answer 2 uses up the flag, starts the counterattack
                // and plays talk 144. Before the counterattack it plays talk 8, and after it
                // nothing happens.
                if (this.bFirstTalkAfterSelectNo2InBg1 == true && this.iSelectNo == 2)
                {
                    this.bFirstTalkAfterSelectNo2InBg1 = false;
                    this.bCounterattack = true;
                    this.ctrlTalk(144, true, true, false);
                }
                else if (this.bCounterattack == false)
                {
                    this.ctrlTalk(8, true, false, false);
                }
                break;
            case "BuddhaBreak":
                this.ctrlTalk(2, true, false, false);
                break;
            case "CageUnder":
                this.setBgZm("ZmOri");
                break;
            case "Water":
                this.ctrlTalk(7, true, false, false);
                break;
            case "BigDoor":
                this.ctrlTalk(12, false, false, false);
                break;
            case "Puddle":
                this.setBgZm("ZmPuddle");
                break;
            case "SpidersWeb":
                // Branch 1 always plays talk 104. Branch 2 plays talk 147 only after the
                // counterattack. Other branches ignore the web.
                switch (this.iSelectNo)
                {
                    case 1:
                        this.ctrlTalk(104, true, true, false);
                        break;
                    case 2:
                        if (this.bCounterattack == true)
                        {
                            this.ctrlTalk(147, true, true, false);
                        }
                        break;
                    default:
                        break;
                }
                break;
            case "BuddhaBox":
                // Reset so each opening of the box zoom starts with the door closed.
                this.iTapBuddhaBoxDoor = 0;
                this.setBgZm("ZmBuddhaBox");
                break;
            case "OpenBuddhaBoxDoor":
                // Tap 1 shows the half-open sprite and may reveal butterfly 11 (index 10 of
                // cGetButterfry, same rule as butterfly 12). Tap 2 shows the open sprite, disables
                // the door collider and hides the butterfly. Any other count shows the closed
                // sprite.
                this.iTapBuddhaBoxDoor++;
                UISprite targetDoorSprite = this.goZmBg.transform.FindChild("BoxBase/Door").gameObject.GetComponent<UISprite>();
                switch (this.iTapBuddhaBoxDoor)
                {
                    case 1:
                        AudioManager.instance._Play("butudan");
                        targetDoorSprite.spriteName = "bg10_zoom_butudantobira2";
                        if (PPManager.instance.iClearNormalEndFlg == 1)
                        {
                            if (PPManager.instance.cGetButterfry[10] != '1')
                            {
                                this.goButterfly_11.SetActive(true);
                            }
                            else
                            {
                                this.goButterfly_11.SetActive(false);
                            }
                        }
                        else
                        {
                            this.goButterfly_11.SetActive(false);
                        }
                        break;
                    case 2:
                        AudioManager.instance._Play("butudan");
                        targetDoorSprite.spriteName = "bg10_zoom_butudantobira3";
                        // With the collider off, no later tap reaches this case until the zoom is
                        // rebuilt.
                        this.goZmBg.transform.FindChild("BoxBase/Door").gameObject.GetComponent<BoxCollider>().enabled = false;
                        if (this.goButterfly_11.activeSelf == true)
                        {
                            this.goButterfly_11.SetActive(false);
                        }
                        break;
                    default:
                        targetDoorSprite.spriteName = "bg10_zoom_butudantobira1";
                        break;
                }
                break;
            case "Watch":
                this.setBgZm("ZmWatch");
                this.ctrlTalk(16, false, true, false);
                break;
            case "Prong":
                // The prong zoom can no longer be opened once the sequence is solved.
                if (this.bHourinKey == false)
                {
                    this.setBgZm("ZmProng");
                }
                break;
            case "ProngBase":
                // Works only once and only while item19 is the chosen item. The item is spent, the
                // placed object appears in the open zoom, and talk 18 follows.
                if (this.bSetHourin == false && GC_ItemManager.chkTargetItemChoice("item19") == true)
                {
                    AudioManager.instance._Play("hourin1");
                    GC_ItemManager.costItemCommon("item19");
                    this.goZmSetHourin.SetActive(true);
                    this.bSetHourin = true;
                    this.ctrlTalk(18, true, true, false);
                }
                break;
            case "WallPanelTouch":
                // Every tap shakes the panel. For example, on the fifth tap the counter is 5, so
                // the creak is skipped, and the panel plays "ita", hides and starts talk 3. Later
                // taps only shake, because bOpenWallPanel is then true.
                this.iTapWallPanel++;
                if (this.iTapWallPanel < 5)
                {
                    AudioManager.instance._Play("kisimu1");
                }
                iTween.ShakePosition(this.goWallPanelInBg13, iTween.Hash("x", 0.002f));
                if ((this.iTapWallPanel >= 5) && (this.bOpenWallPanel == false))
                {
                    AudioManager.instance._Play("ita");
                    this.bOpenWallPanel = true;
                    this.goWallPanelInBg13.SetActive(false);
                    this.ctrlTalk(3, true, true, false);
                }
                break;
            case "WallPanelYarn":
                // With item21 chosen the item is spent and talk 25 plays; otherwise talk 24 plays.
                if (GC_ItemManager.chkTargetItemChoice("item21") == true)
                {
                    GC_ItemManager.costItemCommon("item21");
                    this.ctrlTalk(25, true, true, false);
                }
                else
                {
                    this.ctrlTalk(24, true, true, false);
                }
                break;
            case "WallHole":
                // Tapping the hole is the required step before the bg15 wall will respond.
                this.bTalkWallHole = true;
                this.ctrlTalk(32, true, true, false);
                break;
            case "WallInBg15":
                // Fades the wall once after the hole talk; sc_WallOffTalk then plays talk 33.
                if ((this.bTalkWallHole == true) && (this.bWallOpenInBg15 == false))
                {
                    this.goWallInBg15.GetComponent<TweenAlpha>().enabled = true;
                    this.bWallOpenInBg15 = true;
                    base.StartCoroutine("sc_WallOffTalk");
                }
                break;
            case "WallDoorOpen":
                // The door reacts only once the wall is open. It sets its flag and fades while
                // sc_OpenDoorInBg15 locks input.
                if (this.bWallOpenInBg15 == true)
                {
                    this.bOpenDoorInBg15 = true;
                    AudioManager.instance._Play("open");
                    this.goDoorInBg15.GetComponent<TweenAlpha>().enabled = true;
                    base.StartCoroutine("sc_OpenDoorInBg15");
                }
                break;
            case "NextBg16":
                // Direct moves between bg15 and bg16, since the footer has no targets for 16.
                this.moveView(new string[] { "16" });
                break;
            case "NextBg15":
                this.moveView(new string[] { "15" });
                break;
            case "Rope":
                // Branch 1 hands out item22. Branch 3 needs the square destroyed first: the first
                // tap plays talk 177, the next starts sc_ClearRope. Other branches do nothing.
                switch (this.iSelectNo)
                {
                    case 1:
                        this.ctrlGetItem(new string[1] { "item22" });
                        break;
                    case 3:
                        if (this.bDestroyOnlyMagicSquare == true && this.bTalkAfterDestroyOnlyMagicSquare == false)
                        {
                            this.bTalkAfterDestroyOnlyMagicSquare = true;
                            this.ctrlTalk(177, true, true, false);
                        }
                        else if (this.bDestroyOnlyMagicSquare == true && this.bTalkAfterDestroyOnlyMagicSquare == true)
                        {
                            this.bDestroyRope = true;
                            base.StartCoroutine("sc_ClearRope");
                        }
                        break;
                    default:
                        break;
                }
                break;
            case "SpiderGirl":
                // In branch 1 with item22 chosen, standing ends before screenStandSpiderGirlInBg16
                // runs, so the full-body object is hidden. The girl is marked restrained, the item
                // is spent and talk 79 plays; without the item it is talk 78. Branch 2 plays 136,
                // branch 3 ignores the tap, and before any answer 78 plays.
                switch (this.iSelectNo)
                {
                    case 1:
                        if (GC_ItemManager.chkTargetItemChoice("item22") == true)
                        {
                            this.bNowStanding = false;
                            this.bRestraintSpiderGirl = true;
                            this.screenStandSpiderGirlInBg16();
                            GC_ItemManager.costItemCommon("item22");
                            this.ctrlTalk(79, true, true, false);
                        }
                        else
                        {
                            this.ctrlTalk(78, true, true, false);
                        }
                        break;
                    case 2:
                        this.ctrlTalk(136, true, true, false);
                        break;
                    case 3:
                        break;
                    default:
                        this.ctrlTalk(78, true, true, false);
                        break;
                }
                break;
            case "MagicSquare":
                // Before an answer only talk 34 plays. Branch 1 needs item20 chosen and lit and
                // the girl restrained. Branch 3 needs only item20 chosen and does not check the
                // light.
                switch (this.iSelectNo)
                {
                    case 0:
                        this.ctrlTalk(34, true, true, false);
                        break;
                    case 1:
                        if (GC_ItemManager.chkTargetItemChoice("item20") == true && this.bItem20Light == true && this.bRestraintSpiderGirl == true)
                        {
                            this.bDestroyMagicSquare = true;
                            base.StartCoroutine("sc_ClearMandara");
                        }
                        break;
                    case 3:
                        if (GC_ItemManager.chkTargetItemChoice("item20") == true)
                        {
                            this.bDestroyOnlyMagicSquare = true;
                            base.StartCoroutine("sc_ClearOnlyMandara");
                        }
                        break;
                    default:
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Removes objects tagged ItemIcon, then for each item: plays the pickup sound, shows the item
    /// zoom, adds the item, hides its scene object, starts its talk and sets its got flag. The
    /// header mask is always enabled at the end, even when item22 is refused outside branch 1.
    /// </summary>
    protected override void ctrlGetItem(string[] strArrAtgs)
    {
        MyLib.MyMethod.setDestroyTag("ItemIcon");
        switch (strArrAtgs[0].ToString())
        {
            case "item19":
                // Makes destroyZmItemOpt play talk 5 once this item's zoom is closed.
                bFirstHourinZmTalk = true;
                AudioManager.instance._Play("item");
                GC_ItemManager.setZmItem("item19");
                GC_ItemManager.getItemCommon("item19", true);
                this.goHourinInBg13.SetActive(false);
                this.ctrlTalk(4, false, true, false);
                this.bItem19Get = true;
                break;
            case "item20":
                AudioManager.instance._Play("item");
                GC_ItemManager.setZmItem("item20");
                GC_ItemManager.getItemCommon("item20", true);
                // Skips hiding when the bg1 objects have not been looked up yet.
                if (goSankosyoInBg1)
                {
                    goSankosyoInBg1.SetActive(false);
                }
                this.ctrlTalk(21, false, true, false);
                this.bItem20Get = true;
                break;
            case "item21":
                AudioManager.instance._Play("item");
                GC_ItemManager.setZmItem("item21");
                GC_ItemManager.getItemCommon("item21", true);
                this.goHeraInBg9.SetActive(false);
                this.ctrlTalk(23, false, true, false);
                this.bItem21Get = true;
                break;
            case "item22":
                if (this.iSelectNo == 1)
                {
                    // Defers the standing character until destroyZmItemOpt runs after this item
                    // zoom closes.
                    this.bScreenStandObj = true;
                    AudioManager.instance._Play("item");
                    GC_ItemManager.setZmItem("item22");
                    GC_ItemManager.getItemCommon("item22", true);
                    this.goRopeInBg16.SetActive(false);
                    this.ctrlTalk(77, false, true, false);
                    this.bItem22Get = true;
                }
                break;
        }
        this.setHeaderMaskActive(true);
    }

    /// <summary>
    /// Runs when a held item is examined. It hides the tap object, shows the cancel button for the
    /// item zoom and picks the item's talk.
    /// </summary>
    protected override void setItemTalkCommon(string strItemName)
    {
        GC_GameManager.goTap.SetActive(false);
        GC_GameManager.goZmItemCancelBtn.SetActive(true);
        switch (strItemName)
        {
            case "item19":
                this.ctrlTalk(4, false, true, false);
                break;
            case "item20":
                // The first viewing of item20 makes it eligible for item20DetailEvent; the talk
                // switches to 22 once the item is lit.
                if (this.bItem20GetZmOut == false)
                {
                    this.bItem20GetZmOut = true;
                }

                if (this.bItem20Light == true)
                {
                    this.ctrlTalk(22, false, true, false);
                }
                else
                {
                    this.ctrlTalk(21, false, true, false);
                }
                break;
            case "item21":
                this.ctrlTalk(23, false, true, false);
                break;
            case "item22":
                this.ctrlTalk(77, false, true, false);
                break;
            default:
                break;
        }
    }

    protected override void setItemGousei(string[] strArrArgs)
    {
    }
    
    /// <summary>
    /// Shows item20's Effect child in the item zoom once it is lit. While a background zoom is
    /// open, the overlay depth is set to 90.
    /// </summary>
    protected override void ctrlItemChoiceZmOpt(string sItemName)
    {
        switch (sItemName)
        {
            case "item20":
                if (this.bItem20Light == true)
                {
                    GC_ItemManager.goZmItem.transform.FindChild("Effect").gameObject.SetActive(true);
                }
                break;
        }

        if (goZmBg)
        {
            GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 90;
        }
    }

    protected override void closePopUpOpt()
    {
    }

    /// <summary>
    /// Stage setup for each zoom after it is built.
    /// </summary>
    protected override void setBgZmOpt(string strZoomName = null)
    {
        switch (strZoomName)
        {
            case "ZmBuddhaBox":
                // Kept for the door taps in setBgCollider, which show or hide this butterfly.
                this.goButterfly_11 = this.goZmBg.transform.FindChild("Butterfly_11").gameObject;
                this.goZmBg.transform.FindChild("Candle").gameObject.SetActive(false);
                break;
            case "Watch":
                this.ctrlTalk(16, false, true, false);
                break;
            case "ZmProng":
                this.goZmSetHourin = this.goZmBg.transform.FindChild("Hourin").gameObject;
                // Reopening the zoom with the object placed restarts the sequence from stage 0. It
                // also forces the object opaque with its fade tween off, so a sequence started
                // earlier cannot be finished across two openings.
                if (this.bSetHourin)
                {
                    this.iHourinCorrectNo = 0;
                    this.iHourinMoveNo = 0;
                    this.goZmSetHourin.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
                    this.goZmSetHourin.GetComponent<TweenAlpha>().enabled = false;
                }
                this.goZmSetHourin.SetActive(this.bSetHourin);
                if (this.bFirstTalkProng == false)
                {
                    this.bFirstTalkProng = true;
                    this.ctrlTalk(17, false, true, false);
                }
                this.setHeaderMaskActive(false);
                break;
        }
    }

    /// <summary>
    /// Runs when an item zoom is closed; each pending flag is consumed exactly once.
    /// </summary>
    protected override void destroyZmItemOpt()
    {
        if (this.bFirstHourinZmTalk)
        {
            this.bFirstHourinZmTalk = false;
            this.ctrlTalk(5, true, true, false);
        }

        if (this.bScreenStandObj)
        {
            this.bScreenStandObj = false;
            this.bNowStanding = true;
            this.screenStandSpiderGirlInBg16();
        }
    }

    /// <summary>
    /// Reapplies the bg1 visibility after any zoom closes in bg1, so a placed object or newly
    /// opened hole shows without leaving the background.
    /// </summary>
    protected override void closeBgZoomOpt()
    {
        if (this.iNowBg == 1)
        {
            this.goHourinInBg1.SetActive(this.bSetHourin);
            this.goWallHoleInBg1.SetActive(this.bHourinKey);
            this.goSankosyoInBg1.SetActive(!this.bItem20Get);
        }
    }
    
    /// <summary>
    /// Reacts as certain talks advance; nothing happens after game over. 149 plays one short
    /// vibration, 190 starts a looping one, 36 swaps bgm3 for bgm2, and 165 fades the still image.
    /// </summary>
    protected override void setNextTalkOpt(string[] strArrArgs)
    {
        if (GC_GameManager.bGameOver)
        {
            return;
        }

        switch (strArrArgs[0])
        {
            case "149":
                startVibe(0.02f, 0.5f);
                break;
            case "190":
                startVibeloop(0.003f);
                break;
            case "36":
                AudioManager.instance._StopEffect("bgm3", 1);
                AudioManager.instance._Play("bgm2");
                break;
            case "165":
                base.StartCoroutine("sc_DestroyEffectAttackSpider");
                break;
        }
    }

    /// <summary>
    /// Reacts when certain talks end; returns early after game over, otherwise always finishes by
    /// showing the header buttons. Key steps: 29 opens the bg15 panel, 39 shows the questions, 112
    /// starts the creature event that ends in talk 113, 113 and 175 are bad ends, and 196 goes to
    /// the result.
    /// </summary>
    protected override void setEndTalkOption(string[] strArrArg)
    {
        if (GC_GameManager.bGameOver)
        {
            return;
        }

        switch (strArrArg[0].ToString())
        {
            case "66":
                this.destroyZmItem();
                break;
            case "16":
                this.closeBgZoom();
                break;
            case "29":
                this.setFooterShowActive(false);
                this.bPanelOpenInBg15 = true;
                base.StartCoroutine("sc_WallPanelOff");
                break;
            case "39":
                this.goMoveBg15.SetActive(false);
                this.goQuestions.SetActive(true);
                break;
            case "75":
                this.goMoveBg15.SetActive(true);
                break;
            case "78":
                this.screenStandSpiderGirlInBg16();
                break;
            case "103":
                // Talk 103 can end outside bg16, so the move arrow is only restored when it exists
                // and bg16 is current.
                if ((goMoveBg15) && (this.iNowBg == 16))
                {
                    this.goMoveBg15.SetActive(true);
                }
                break;
            case "133":
                this.goMoveBg15.SetActive(true);
                this.bNowStanding = true;
                this.screenStandSpiderGirlInBg16();
                break;
            case "137":
                this.screenStandSpiderGirlInBg16();
                break;
            case "112":
                base.StartCoroutine("sc_GyukiEvent");
                break;
            case "143":
                this.setHeaderMaskActive(false);
                this.goBg.transform.FindChild("GuideArrows").gameObject.SetActive(true);
                break;
            case "113":
                this.setFooterShowActive(false);
                // Records the first bad end and its game over number before the killed effect is
                // added.
                PPManager.instance.setPP("ClearBadEnd1",1);
                AppManager.instance.iGameOverNo = 1;
                this.setBottomObj("Effect/KilledBySpider", ref this.goKilledBySpider);
                break;
            case "175":
                this.setFooterShowActive(false);
                PPManager.instance.setPP("ClearBadEnd2", 1);
                AppManager.instance.iGameOverNo = 2;
                // Only when no still is showing, the standing still is added at full alpha with
                // its fade tween off, so it appears at once under the killed effect.
                if (!this.goStill)
                {
                    this.setBottomObj("still/ZmUpBehindStandEvent", ref this.goZmUpBehindStandEvent);
                    this.goZmUpBehindStandEvent.GetComponent<UIWidget>().alpha = 1;
                    this.goZmUpBehindStandEvent.GetComponent<TweenAlpha>().enabled = false;
                }
                this.setBottomObj("Effect/KilledBySpider", ref this.goKilledBySpider);
                break;
            case "196":
                // Stops any iTween shake on the object named Camera before the fade to the result.
                GameObject targetCamera = UnityEngine.GameObject.Find("Camera");
                iTween.Stop(targetCamera, "shake");
                base.StartCoroutine("scGoToResult");
                break;
        }

        this.ctrlHeaderBtnShow(true);
    }

    /// <summary>
    /// Lights item20 only once, and only after it has been viewed. For example, a call before
    /// setItemTalkCommon has shown item20 does nothing; the first call after it sets the light and
    /// starts sc_Item20Change.
    /// </summary>
    private void item20DetailEvent()
    {
        if (this.bItem20Light == false && this.bItem20GetZmOut == true)
        {
            this.bItem20Light = true;
            base.StartCoroutine("sc_Item20Change");
        }
    }

    /// <summary>
    /// Two-button sequence on the placed object. Stage 0 needs Left twice, stage 1 Right four times
    /// and stage 2 Left six times, so L,L,R,R,R,R,L,L,L,L,L,L solves it. A wrong button resets
    /// progress, e.g. L,L,R,L goes back to stage 0 with no count. Right at stage 0 only clears the
    /// count.
    /// </summary>
    private void hourinKeyTouch(string[] sInputNoAry)
    {
        if (this.bSetHourin == false || this.bHourinKey == true)
        {
            return;
        }

        AudioManager.instance._Play("hourin2");
        // 炎進行
        switch (sInputNoAry[0])
        {
            case "Right":
                switch (this.iHourinCorrectNo)
                {
                    case 0:
                        this.iHourinMoveNo = 0;
                        break;
                    case 1:
                        this.iHourinMoveNo++;
                        if (this.iHourinMoveNo == 4)
                        {
                            this.iHourinCorrectNo = 2;
                            this.iHourinMoveNo = 0;
                        }
                        break;
                    case 2:
                        this.iHourinCorrectNo = 0;
                        this.iHourinMoveNo = 0;
                        break;
                    default:
                        this.iHourinCorrectNo = 0;
                        this.iHourinMoveNo = 0;
                        break;
                }
                break;
            case "Left":
                switch (this.iHourinCorrectNo)
                {
                    case 0:
                        this.iHourinMoveNo++;
                        if (this.iHourinMoveNo == 2)
                        {
                            this.iHourinCorrectNo = 1;
                            this.iHourinMoveNo = 0;
                        }
                        break;
                    case 1:
                        this.iHourinCorrectNo = 0;
                        // The wrong Left at stage 1 is not counted as the first Left of the new
                        // stage 0.
                        this.iHourinMoveNo = 0;
                        break;
                    case 2:
                        this.iHourinMoveNo++;
                        if (this.iHourinMoveNo == 6)
                        {
                            this.iHourinCorrectNo = 3;
                            this.iHourinMoveNo = 0;
                        }
                        break;
                    default:
                        this.iHourinCorrectNo = 0;
                        this.iHourinMoveNo = 0;
                        break;
                }
                break;
            default:
                break;
        }
        // 完了判定
        if (this.iHourinCorrectNo == 3 && this.bHourinKey == false)
        {
            this.bHourinKey = true;
        }

        // Started on every accepted press; it locks input for one second, so presses cannot pile
        // up.
        base.StartCoroutine("sc_HourinTouch");
    }

    /// <summary>
    /// The first argument must be a decimal number, since int.Parse throws FormatException
    /// otherwise. Values other than 1 to 3 still run the waits and hide the questions, but leave
    /// iSelectNo unchanged.
    /// </summary>
    private void answerQuestion(string[] sAnswerNo)
    {
        base.StartCoroutine("sc_answerQuestion", int.Parse(sAnswerNo[0]));
    }

    /// <summary>
    /// Shows or hides the spider girl as a tappable full-body character. In bg16 while standing, it
    /// shows the talk parent, enables the body collider, sets full body "1","1","4" and routes its
    /// tap to setBgCollider "SpiderGirl". Otherwise it hides the body, disables the collider and
    /// clears the route. The text box and the skip button are turned off in both cases.
    /// </summary>
    private void screenStandSpiderGirlInBg16()
    {
        this.ctrlTextBox(false, false);

        if (this.iNowBg == 16 && this.bNowStanding == true)
        {
            this.setAllNotActive(true, 70);
            GC_GameManager.C_TalkObj.goParrent.SetActive(true);
            GC_GameManager.C_TalkObj.goFullBodyBase.GetComponent<BoxCollider>().enabled = true;
            this.strBeforeCharaNum = "1";
            this.setCharaFullBody("1", "1", "4");
            MyLib.MyMethod.setBm(ref GC_GameManager.C_TalkObj.goFullBodyBase, "setBgCollider", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "SpiderGirl" }, false);
        }
        else
        {
            this.setAllNotActive(false, 7000);
            GC_GameManager.C_TalkObj.goFullBodyBase.SetActive(false);
            GC_GameManager.C_TalkObj.goFullBodyBase.GetComponent<BoxCollider>().enabled = false;
            MyLib.MyMethod.setBm(ref GC_GameManager.C_TalkObj.goFullBodyBase, "", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "" }, false);
        }

        if (GC_GameManager.goSkip.activeSelf == true)
        {
            GC_GameManager.goSkip.SetActive(false);
        }
    }

    // スタート
    private IEnumerator scfirstScene()
    {
        this.setAllNotActive(true, 7000);
        yield return new WaitForSeconds(1.5f);
        this.screenStageTitle("06");
        yield return new WaitForSeconds(5f);
        this.setHeaderShowActive(true);
        this.setFooterShowActive(true);
        this.setAllNotActive(false, 7000);
    }

    /// <summary>
    /// The two options not chosen fade first, the chosen one 2 s later, and the questions are
    /// hidden 2.2 s after that. Then the branch starts: 1 swaps bgm2 for bgm6 and plays talk 41. 2
    /// swaps bgm2 for bgm5, arms the UpCol flag and plays talk 115. 3 swaps bgm3 for bgm2 and shows
    /// the move arrow.
    /// </summary>
    private IEnumerator sc_answerQuestion(int iNo)
    {
        this.setAllNotActive(true, 7000);
        AudioManager.instance._Play("button");
        switch (iNo)
        {
            case 1:
                this.iSelectNo = 1;
                this.goQuestions.transform.FindChild("2").gameObject.GetComponent<TweenAlpha>().enabled = true;
                this.goQuestions.transform.FindChild("3").gameObject.GetComponent<TweenAlpha>().enabled = true;
                break;
            case 2:
                this.iSelectNo = 2;
                this.goQuestions.transform.FindChild("1").gameObject.GetComponent<TweenAlpha>().enabled = true;
                this.goQuestions.transform.FindChild("3").gameObject.GetComponent<TweenAlpha>().enabled = true;
                break;
            case 3:
                this.iSelectNo = 3;
                this.goQuestions.transform.FindChild("1").gameObject.GetComponent<TweenAlpha>().enabled = true;
                this.goQuestions.transform.FindChild("2").gameObject.GetComponent<TweenAlpha>().enabled = true;
                break;
        }
        yield return new WaitForSeconds(2f);
        switch (iNo)
        {
            case 1:
                this.goQuestions.transform.FindChild("1").gameObject.GetComponent<TweenAlpha>().enabled = true;
                break;
            case 2:
                this.goQuestions.transform.FindChild("2").gameObject.GetComponent<TweenAlpha>().enabled = true;
                break;
            case 3:
                this.goQuestions.transform.FindChild("3").gameObject.GetComponent<TweenAlpha>().enabled = true;
                break;
        }
        yield return new WaitForSeconds(2.2f);
        // Skipped if the Questions object was destroyed during the waits.
        if (this.goQuestions)
        {
            this.goQuestions.SetActive(false);
            switch (iNo)
            {
                case 1:
                    AudioManager.instance._StopEffect("bgm2", 1);
                    AudioManager.instance._Play("bgm6");
                    this.ctrlTalk(41, true, true, false);
                    break;
                case 2:
                    AudioManager.instance._StopEffect("bgm2", 1);
                    AudioManager.instance._Play("bgm5");
                    this.bFirstTalkAfterSelectNo2InBg1 = true;
                    this.ctrlTalk(115, true, true, false);
                    break;
                case 3:
                    AudioManager.instance._StopEffect("bgm3", 1);
                    AudioManager.instance._Play("bgm2");
                    this.goMoveBg15.SetActive(true);
                    break;
            }
        }
        this.setAllNotActive(false, 7000);
    }

    /// <summary>
    /// Locks input for two seconds while the door fade runs.
    /// </summary>
    private IEnumerator sc_OpenDoorInBg15()
    {
        this.setAllNotActive(true, 7000);
        yield return new WaitForSeconds(2f);
        this.setAllNotActive(false, 7000);
    }

    /// <summary>
    /// Waits half a second after the wall fade starts before talk 33.
    /// </summary>
    private IEnumerator sc_WallOffTalk()
    {
        this.setAllNotActive(true, 7000);
        yield return new WaitForSeconds(0.5f);
        this.ctrlTalk(33, true, true, false);
        this.setAllNotActive(false, 7000);
    }

    /// <summary>
    /// The hole collider is enabled only after the one-second panel fade, so the hole cannot be
    /// tapped while the panel is still visible; talk 30 follows.
    /// </summary>
    private IEnumerator sc_WallPanelOff()
    {
        this.setAllNotActive(true, 7000);
        this.goPanelInBg15.GetComponent<TweenAlpha>().enabled = true;
        yield return new WaitForSeconds(1f);
        this.setAllNotActive(false, 7000);
        this.goWallHoleColInBg15.SetActive(true);
        this.ctrlTalk(30, true, true, false);
    }

    /// <summary>
    /// Each press locks buttons for one second. On the solving press, both zoom buttons are
    /// disabled and the unlock sound plays. After 2.592 s a rumble sound runs with a two-second
    /// vibration, it then fades, and talk 20 plays, keeping input locked about 5.6 s in total.
    /// </summary>
    private IEnumerator sc_HourinTouch()
    {
        this.setAllNotActive(true, 7000);
        this.setBtnBlock(true);
        yield return new WaitForSeconds(1f);
        if (this.bHourinKey && this.bSECorrected == false)
        {
            this.goZmBg.transform.FindChild("Base/RightBtn").gameObject.GetComponent<BoxCollider>().enabled = false;
            this.goZmBg.transform.FindChild("Base/LeftBtn").gameObject.GetComponent<BoxCollider>().enabled = false;
            this.bSECorrected = true;
            AudioManager.instance._Play("kaijyo");
            yield return new WaitForSeconds(2.592f);
            AudioManager.instance._Play("jinari");
            this.startVibe(0.01f, 2f);
            yield return new WaitForSeconds(2f);
            AudioManager.instance._StopEffect("jinari", 1f);
            this.ctrlTalk(20, true, true, false);
        }
        this.setAllNotActive(false, 7000);
        this.setBtnBlock(false);
    }

    private IEnumerator sc_GoldBarScreen()
    {
        this.setFooterShowActive(false);
        this.setAllNotActive(true, 7000);
        yield return new WaitForSeconds(1f);
        this.setAllNotActive(false, 7000);
    }

    /// <summary>
    /// Fades the Img child of the current still during talk 165, locking input for 1.5 s; it
    /// assumes goStill exists at that moment.
    /// </summary>
    private IEnumerator sc_DestroyEffectAttackSpider()
    {
        this.setAllNotActive(true, 7000);
        this.goStill.transform.FindChild("Img").gameObject.GetComponent<TweenAlpha>().enabled = true;
        yield return new WaitForSeconds(1.5f);
        this.setAllNotActive(false, 7000);
    }

    /// <summary>
    /// Fades to black and masks input for 3.5 s. ClearStgNum is raised only when lower: a stored 5
    /// with challenge 6 becomes 6, a stored 7 stays. Then StageCreared is updated and the Load
    /// scene is opened with Result as the next scene.
    /// </summary>
    private IEnumerator scGoToResult()
    {
        this.setFooterShowActive(false);
        this.fadeInOut(false, 5, 0, 5000, "Black");
        GC_GameManager.goMask.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        if (PPManager.instance.iClearStgNum < AppManager.instance.iChallengeStgNum)
        {
            PPManager.instance.setPP("ClearStgNum", AppManager.instance.iChallengeStgNum);
        }
        this.upDateStringPrefs("StageCreared", 6, 7);
        AppManager.instance.strLoadScene = "Result";
        AppManager.instance.setMoveScene("Load");
    }

    /// <summary>
    /// Shows item20's Effect for two seconds with input locked, then replays the item talk as 22.
    /// </summary>
    private IEnumerator sc_Item20Change()
    {
        this.setAllNotActive(true, 7000);
        this.setBtnBlock(true);
        GC_ItemManager.goZmItem.transform.FindChild("Effect").gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        this.setAllNotActive(false, 7000);
        this.setBtnBlock(false);
        this.ctrlTalk(22, false, true, false);
    }

    /// <summary>
    /// Fog and footer are hidden and the still is shown. Sounds play at 2 s and 7 s, input unlocks
    /// at 10 s, and talk 113 follows, whose end triggers the first bad end.
    /// </summary>
    private IEnumerator sc_GyukiEvent()
    {
        this.setFooterShowActive(false);
        GC_GameManager.goFogs.SetActive(false);
        this.setAllNotActive(true, 7000);
        this.setBottomObj("still/ZmGyukiEvent", ref this.goZmGyukiEvent);
        yield return new WaitForSeconds(2f);
        AudioManager.instance._Play("gyuuki");
        yield return new WaitForSeconds(5f);
        AudioManager.instance._Play("dokkosyo2");
        yield return new WaitForSeconds(3f);
        this.setAllNotActive(false, 7000);
        this.ctrlTalk(113, false, true, false);
    }

    private IEnumerator sc_BehindeStand()
    {
        GC_GameManager.goFogs.SetActive(false);
        this.setAllNotActive(true, 7000);
        this.setBottomObj("still/ZmUpBehindStandEvent", ref this.goZmUpBehindStandEvent);
        yield return new WaitForSeconds(3f);
        this.setAllNotActive(false, 7000);
    }

    /// <summary>
    /// The ripple, fade and scale of the square run after 1 s. Five seconds later Sankosyo fades
    /// back, and after one more second both are hidden. item20 is spent only at this point. The
    /// spider then moves out with a four-second vibration; the rumble fades after 3 s and the
    /// spider is hidden 2 s later, before talk 96.
    /// </summary>
    private IEnumerator sc_ClearMandara()
    {
        this.setFooterShowActive(false);
        this.setAllNotActive(true, 7000);
        this.goSankosyoInBg16.SetActive(true);
        yield return new WaitForSeconds(1f);
        AudioManager.instance._Play("dokkosyo2");
        this.goMagicSquare.transform.FindChild("Hamon").gameObject.SetActive(true);
        this.goMagicSquare.transform.FindChild("MagicSquareParrent").gameObject.GetComponent<TweenAlpha>().enabled = true;
        this.goMagicSquare.transform.FindChild("MagicSquareParrent").gameObject.GetComponent<TweenScale>().enabled = true;
        yield return new WaitForSeconds(5f);
        this.goSankosyoInBg16.GetComponent<TweenAlpha>().PlayReverse();
        yield return new WaitForSeconds(1f);
        this.goMagicSquare.SetActive(false);
        this.goSankosyoInBg16.SetActive(false);
        GC_ItemManager.costItemCommon("item20");
        AudioManager.instance._Play("asi2");
        AudioManager.instance._Play("jinari");
        this.goSpiderInBg16.GetComponent<TweenAlpha>().enabled = true;
        this.goSpiderInBg16.GetComponent<TweenPosition>().enabled = true;
        this.startVibe(0.01f, 4f);
        yield return new WaitForSeconds(3f);
        AudioManager.instance._StopEffect("jinari", 2);
        yield return new WaitForSeconds(2f);
        this.goSpiderInBg16.SetActive(false);
        this.setAllNotActive(false, 7000);
        this.ctrlTalk(96, true, true, false);
    }

    /// <summary>
    /// Same square effect as sc_ClearMandara, but the spider stays and no talk follows. Buttons are
    /// blocked as well, and the footer stays hidden.
    /// </summary>
    private IEnumerator sc_ClearOnlyMandara()
    {
        this.setFooterShowActive(false);
        this.setBtnBlock(true);
        this.setAllNotActive(true, 7000);
        this.goSankosyoInBg16.SetActive(true);
        yield return new WaitForSeconds(1f);
        AudioManager.instance._Play("dokkosyo2");
        this.goMagicSquare.transform.FindChild("Hamon").gameObject.SetActive(true);
        this.goMagicSquare.transform.FindChild("MagicSquareParrent").gameObject.GetComponent<TweenAlpha>().enabled = true;
        this.goMagicSquare.transform.FindChild("MagicSquareParrent").gameObject.GetComponent<TweenScale>().enabled = true;
        yield return new WaitForSeconds(5f);
        this.goSankosyoInBg16.GetComponent<TweenAlpha>().PlayReverse();
        yield return new WaitForSeconds(1f);
        this.goMagicSquare.SetActive(false);
        this.goSankosyoInBg16.SetActive(false);
        GC_ItemManager.costItemCommon("item20");
        this.setAllNotActive(false, 7000);
        this.setBtnBlock(false);
    }

    /// <summary>
    /// The move arrow is hidden and the rope fades for 1 s, then is removed with a sound. After 2 s
    /// the spider leaves as in sc_ClearMandara, and talk 188 follows.
    /// </summary>
    private IEnumerator sc_ClearRope()
    {
        this.goMoveBg15.SetActive(false);
        this.setFooterShowActive(false);
        this.setAllNotActive(true, 7000);
        this.goRopeInBg16.GetComponent<TweenAlpha>().enabled = true;
        yield return new WaitForSeconds(1f);
        AudioManager.instance._Play("sibari");
        this.goRopeInBg16.SetActive(false);
        yield return new WaitForSeconds(2f);
        AudioManager.instance._Play("asi2");
        AudioManager.instance._Play("jinari");
        this.goSpiderInBg16.GetComponent<TweenAlpha>().enabled = true;
        this.goSpiderInBg16.GetComponent<TweenPosition>().enabled = true;
        this.startVibe(0.01f, 4f);
        yield return new WaitForSeconds(3f);
        AudioManager.instance._StopEffect("jinari", 2);
        yield return new WaitForSeconds(2f);
        this.goSpiderInBg16.SetActive(false);
        this.setAllNotActive(false, 7000);
        this.ctrlTalk(188, true, true, false);
    }
}
