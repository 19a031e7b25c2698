/*
 * Runs one stage of a point-and-click escape game as an StgBase subclass, chaining puzzles with
 * the bool flags and tap counters declared below. StartStg registers the sounds, builds background
 * 8 and starts the opening coroutine. The setObjOpteBgN overrides look up each background's child
 * objects once and show or hide them from those flags. setBgCollider and the item hooks react to
 * taps, and setEndTalkOption reacts to finished talks by their id, setting flags and starting
 * timed coroutines. The puzzle chain runs: potato chips event (talk 30), rope cut (talk 41), door
 * key puzzle, door opening, background 9 lighting, panel, box, gold bar, magic square (talk 81)
 * and finally the result screen (talk 93).
 */
using UnityEngine;
using System.Collections;
using MyMethod = MyLib.MyMethod;
using EnumBtnTarget = MyLib.MyDT.EnumBtnTarget;

public class Stg5 : StgBase
{
    //イベント用判定
    bool bPotechiEve;               //第一ポテチイベントがあったかどうか
    bool bFirstPotechiSE;           //ポテチの擬音が再生されたかどうか
    bool bDoorRopeEve;              //ドアの紐きりイベントがおきたか
    bool bDoorKeyRelease;           //カギ開けイベントが発生したかどうか
    bool bDoorOpened;               //ドアが開いたか
    bool bFirstBg9;                 //BG9の初見イベントが済んだかどうか
    bool bBg9FirstTalked;           //BG9でのトーク要素読んだかどうか
    bool bPanelDestroyed;           //パネルを割ったかどうか
    bool bItem11Light;              //item11を使用したかどうか bool値 鍵をアイテム開放したかどうか
    bool bItem11GetZmOut;           //item11を再度Zmから出したか
    bool bItem10FirstZmOut;         //item10を一度目のZmout（後の判定のためにbool取得）
    bool bFirstZmBuddhaBox;         //初めて木箱を調べたかどうか
    private bool bFirstTouchBigDoor;//トーク開後の初めの大扉クリックかどうか

    //イベント用カウンター
    private int iTapPanel;          //panelボタンをさわった回数
    private int iTapBuddhaBoxDoor;  //ブッダ箱の戸を判断するためのクリックカウント

    //オブジェクト
    private GameObject goBuddha, goBuddhaBreak;
    private GameObject goPotatoChips;                                               //ポテトチップス皿（通常、取ったらパラメータで非表示）
    private GameObject goZmPotatoChipsEvent;                                        //ポテトチップス皿Zoom背景内のイベントオブジェ
    private GameObject goCutRopeEffect;                                             //出口ドア開かないイベントThread切り用のイベント
    private GameObject goDoor, goDoorRope;                                          //出口の扉すりガラス部分と奥の紐
    private GameObject goPaper;                                                     //出口ドア部分にあるメモアイテム
    private GameObject goBg9Shadows, goBg9LightEffect, goBg9GuideArrows;            //Bg9内の電気をつけるイベント様のオブジェ （落書きー＞足あと1,2，3を表示して他を非表示に、光イベント用の額縁に光を重ね、矢印を表示（初見説明後））
    private GameObject goMoveNextBg4;                                               //BG9より場面変更用のオブジェクト（Bg4からイベントの進展Falgを見て開始するイベント）スライドドアに入るイベント
    private GameObject goPanelBg10;                                                 //DinissyoウィンドウのPanel
    private GameObject goGoldBarInBuddhaBox, goGoldBarInBg3;                        //BG10内木箱に用意するアイテム11の表示用
    private GameObject goMagicSquare;                                               //ゴールドバー設置時のボーナスフェイズ
    private GameObject goSpiderLegs;                                                //ゴールドバー設置時のマイルド用
    private GameObject goButterfly_7, goButterfly_8;                                //クリアEND

    //Private変数
    int[] iDoorKeyAry = new int[5];//出口ドア開閉用カギ部分の入力結果をストア
    /// <summary>
    /// Target pattern checked by doorKeyTouch against iDoorKeyAry on every key tap, slot by slot.
    /// Each slot of iDoorKeyAry holds -1, 0 or 1. From the reset state of all zeros, this pattern
    /// needs one Right tap on slots 0, 3 and 4 and one Left tap on slots 1 and 2.
    /// </summary>
    int[] iCorrectDoorKeyAry = new int[] { 1, -1, -1, 1, 1 };//出口のドアの鍵の開け方の正解

    public Stg5() { }	// Consructor
    #region StgBase

    protected override void AwakeStg()
    {
        //インスタンスPPは後で指定する
    } //スクリプト読み込み時

    protected override void StartStg()
    {


        // Set before setObjBaseBg8 and setFooterBtnParamOpt, because the footer switch reads
        // iNowBg to choose its neighbours.
        iNowBg = 8;//初期Bg番号
        bFirstShowPlaceBg08 = true;

        //音データ呼び出し
        //BGM
        AudioManager.instance._SetData("bgm1", enumSoundType.BGM, false, 0.5f, true);
        AudioManager.instance._SetData("bgm3", enumSoundType.BGM, false, 0.5f, true);
        //SE
        AudioManager.instance._SetData("boyoyon", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("kannuki", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("unlock", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("potechi", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("open", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("tourou", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("akanai", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("kisimu1", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("ita", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("dokkosyo1", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("dokkosyo2", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("butudan", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("asi1", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("asi2", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("jinari", enumSoundType.SE, false, 0.5f, false);

        // Only bgm1 starts here; bgm3 is started and stopped by sc_potechiEat.
        AudioManager.instance._Play("bgm1");

        //変数初期化処理
        setCsvData();  //csvファイルからのデータ取り込み
        //最初にメインの舞台を呼び出し
        setObjBaseBg8();

        //オプションで場面表示
        setObjOpteBg8();

        // Header and footer are hidden next, and scfirstScene shows them again about 6.5 s later,
        // after the stage title has been on screen.
        changeStageTitle("spot04", true);

        // 右ボタンを設定する
        setFooterBtnParamOpt();

        setHeaderShowActive(false);
        setFooterShowActive(false);

        // Started by name as a string, so the coroutine's method name must stay scfirstScene.
        StartCoroutine("scfirstScene");

        // When bkakinNoAd is false, the Nend banner is shown, the AdMob banner is hidden and the
        // Nend native view is turned on. Otherwise only the native view is turned off, and neither
        // banner call is made.
        if (!AppManager.instance.bkakinNoAd)
        {
            AdsManager.instance.ctrlShowBanner(AdsManager.ADTYPE.NEND, true);
            AdsManager.instance.ctrlShowBanner(AdsManager.ADTYPE.ADMOB, false);
            AdsManager.instance.NendAdNative_View(true);
        }
        else
        {
            AdsManager.instance.NendAdNative_View(false);
        }

    }


    // BG1の環境設定
    protected override void setObjOpteBg1()
    {
        tmpNull();
    }
    //BG2用オプション
    protected override void setObjOpteBg2()
    {
        // goPotatoChips is cached here, and ctrlGetItem hides it when item9 is picked up. So the
        // plate can only be taken after this background has been built once.
        if (!goPotatoChips) { goPotatoChips = goBg.transform.FindChild("PotatoChips").gameObject; }
        goPotatoChips.SetActive(!bItem9Get);

        //ゴールドバー使用しているならSE停止
        if (bItem11Light) { AudioManager.instance._Stop("asi1"); }
        // Background 3 starts the asi1 loop once the gold bar has lit. Backgrounds 2 and 4 stop
        // it, so the sound is heard only while on background 3.
        tmpNull();
    }
    //BG3用オプション
    protected override void setObjOpteBg3()
    {
        //BG3でのクモの足イベント
        if (bItem11Light)
        {
            // Only goSpiderLegs is tested, but all three objects are fetched together.
            // sc_ClearMandara later depends on goGoldBarInBg3, goMagicSquare and goSpiderLegs, so
            // background 3 must have been shown with bItem11Light set before talk 81 ends.
            if (!goSpiderLegs)
            {
                goGoldBarInBg3 = goBg.transform.FindChild("GoldBar").gameObject;
                goMagicSquare = goBg.transform.FindChild("MagicSquare").gameObject;
                goSpiderLegs = goBg.transform.FindChild("SpiderLegs").gameObject;

            }
            AudioManager.instance._Play("asi1");//ゴールドバー（bool取得
            goSpiderLegs.SetActive(true);
            goMagicSquare.SetActive(true);
        }

        // Looked up on every visit, not cached. The object named Butterfly_7 is shown only after a
        // normal-end clear when index 6 of cGetButterfry is not '1'.
        goButterfly_7 = goBg.transform.FindChild("Butterfly_7").gameObject;
        if (PPManager.instance.iClearNormalEndFlg == 1 && PPManager.instance.cGetButterfry[6] != '1') { goButterfly_7.SetActive(true); } else { goButterfly_7.SetActive(false); }





        tmpNull();
    }
    //BG4用オプション
    protected override void setObjOpteBg4()
    {
        // The four lookups are guarded by goDoor alone.
        if (!goDoor)
        {
            goDoor = goBg.transform.FindChild("Door").gameObject;
            goDoorRope = goBg.transform.FindChild("Door/DoorRope").gameObject;
            goPaper = goBg.transform.FindChild("paper").gameObject;
            goMoveNextBg4 = goBg.transform.FindChild("moveNext").gameObject;
        }

        // The rope and the door are hidden once their events have happened. The moveNext button
        // appears only after the door is open, or when talk 65 ends.
        goDoorRope.SetActive(!bDoorRopeEve);
        goDoor.SetActive(!bDoorOpened);
        goMoveNextBg4.SetActive(bDoorOpened);

        // The memo is shown again after the rope cut until item10 is collected. Nothing here hides
        // it once item10 has been taken.
        if (!bItem10Get && bDoorRopeEve) { goPaper.SetActive(true); }

        // The first press of moveNext runs startBg9FirstTalk, which sets bBg9FirstTalked. Talk 66
        // then ends in moveView("9"). Each later visit rebinds the button to go straight to
        // background 9.
        if (bBg9FirstTalked) { MyMethod.setBm(ref goMoveNextBg4, "moveView", EnumBtnTarget.SceneManager, new string[1] { "9" }); }
        else { MyMethod.setBm(ref goMoveNextBg4, "startBg9FirstTalk", EnumBtnTarget.SceneManager, new string[1] { string.Empty }); }
        
        //ゴールドバー使用しているならSE停止
        if (bItem11Light) { AudioManager.instance._Stop("asi1"); }

        tmpNull();
    }
    //BG5用オプション
    protected override void setObjOpteBg5()
    {
        if (!goBuddha)
        {
            goBuddha = goBg.transform.FindChild("Buddha").gameObject;
            goBuddhaBreak = goBg.transform.FindChild("BuddhaBreak").gameObject;
        }

        // Resets the broken statue to full opacity with its fade tween off, so it shows as plain
        // broken every time. The intact statue, cage and rope stay hidden in this stage.
        goBuddhaBreak.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
        goBuddhaBreak.GetComponent<TweenAlpha>().enabled = false;
        goBuddha.SetActive(false);
        goBuddhaBreak.SetActive(true);

        goBg.transform.FindChild("Cage").gameObject.SetActive(false);
        goBg.transform.FindChild("Rope").gameObject.SetActive(false);
        tmpNull();
    }
    //BG6用オプション
    protected override void setObjOpteBg6()
    {
        goBg.transform.FindChild("SpidersWeb").gameObject.SetActive(false);
        tmpNull();
    }
    //BG7用オプション
    protected override void setObjOpteBg7()
    {
        tmpNull();
    }
    //BG8用オプション
    protected override void setObjOpteBg8()
    {
        tmpNull();
    }
    //BG9用オプション
    protected override void setObjOpteBg9()
    {
        // All three background 9 objects are cached together on the first visit.
        if (!goBg9Shadows)
        {
            goBg9Shadows = goBg.transform.FindChild("Shadows").gameObject;
            goBg9LightEffect = goBg.transform.FindChild("LightEffect").gameObject;
            goBg9GuideArrows = goBg.transform.FindChild("GuideArrows").gameObject;
        }

        // First visit: footer arrows and guide arrows off, shadows on, then talk 67. Its end runs
        // firstBg9Event, which sets bFirstBg9, so later visits take the else branch with the light
        // already on.
        if (!bFirstBg9) //初見
        {
            afterMoveSetFooterBtn(false);
            goBg9GuideArrows.SetActive(false);
            goBg9LightEffect.SetActive(false);
            goBg9Shadows.SetActive(true);
            ctrlTalk(67, true, true);
        }
        else//2回目以降
        {
            afterMoveSetFooterBtn(true);
            goBg9LightEffect.SetActive(true);
            goBg9Shadows.SetActive(false);
            goBg9GuideArrows.SetActive(true);
        }
        tmpNull();
    }

    //BG10用オプション
    protected override void setObjOpteBg10()
    {
        // goPanelBg10 is also used by the Panel collider case for shaking and fading, so
        // background 10 must be built before that case runs.
        if (!goPanelBg10) { goPanelBg10 = goBg.transform.FindChild("Panel").gameObject; }
        goPanelBg10.SetActive(!bPanelDestroyed);
        tmpNull();
    }
    //BG11用オプション
    protected override void setObjOpteBg11()
    {
        tmpNull();
    }
    //BG12用オプション
    protected override void setObjOpteBg12()
    {
        //クリアENDなので矢印非表示
        afterMoveSetFooterBtn(false);

        // Background 12 is the clear ending, so both footer arrows are turned off above.
        // Butterfly_8 follows the same rule as Butterfly_7, using index 7 of cGetButterfry.
        if (!goButterfly_8)
        {
            goButterfly_8 = goBg.transform.FindChild("Butterfly_8").gameObject;
        }

        if (PPManager.instance.iClearNormalEndFlg == 1 && PPManager.instance.cGetButterfry[7] != '1') { goButterfly_8.SetActive(true); } else { goButterfly_8.SetActive(false); }

        tmpNull();
    }

    /// <summary>
    /// Binds the left and right footer buttons to moveView with the neighbouring background number
    /// as a string.
    /// </summary>
    protected override void setFooterBtnParamOpt()
    {
        // 右ボタンを設定する
        switch (iNowBg)
        {
            // Backgrounds 1 to 8 form a ring. From 8, left goes to 7 and right wraps to 1; from 1,
            // left wraps back to 8.
            case 1:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager,new string[1] { "8" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[1] { "2" });
                break;
            case 2:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager,new string[1] { "1" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[1] { "3" });
                break;
            case 3:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager,new string[1] { "2" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[1] { "4" });
                break;
            case 4:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager,new string[1] { "3" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[1] { "5" });
                break;
            case 5:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager,new string[1] { "4" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[1] { "6" });
                break;
            case 6:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager,new string[1] { "5" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[1] { "7" });
                break;
            case 7: MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager,new string[1] { "6" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[1] { "8" });
                break;
            case 8: MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager,new string[1] { "7" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[1] { "1" });
                break;
            // Backgrounds 9, 10 and 11 form a separate three-step ring. For example, 9 goes left
            // to 11 and right to 10, and 11 goes right back to 9.
            case 9:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[1] { "11" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[1] { "10" });
                break;
            case 10:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[1] { "9" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[1] { "11" });
                break;
            case 11:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[1] { "10" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[1] { "9" });
                break;
            case 12:
                // Background 12 binds both buttons with an empty argument, and its option method
                // also turns the arrows off.
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[1] { string.Empty });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[1] { string.Empty });
                break;
        }
    }

    /// <summary>
    /// strArrArg[0] is the name of the tapped collider. Unknown names fall through the switch with
    /// no effect, apart from the full-body talk object being hidden first.
    /// </summary>
    protected override void setBgCollider(string[] strArrArg)
    {
        if (GC_GameManager.C_TalkObj.goFullBodyBase.activeSelf)
        {
            GC_GameManager.C_TalkObj.goFullBodyBase.SetActive(false);
        }
        //strArgCollider 0 Collision name 1 Toution/Zm/ 2 ?...
        switch (strArrArg[0])
        {
            case "BuddhaDense":
                ctrlTalk(4, false, false, false);
                break;
            case "UpCol":
                ctrlTalk(8);
                break;
            case "CageUnder":
                setBgZm("ZmOri");
                break;
            case "BuddhaBreak":
                ctrlTalk(2);
                break;
            case "Water":
                ctrlTalk(7);
                break;
            case "Door":
                // The Door branches follow the puzzle order. Talk 38 is used after the chips event
                // and before the rope cut. The key zoom opens after the rope cut and before
                // unlocking. The door opens once the key is released. Talk 5 covers the other
                // cases.
                if (bPotechiEve && !bDoorRopeEve)
                {
                    ctrlTalk(38, true, true, false);
                }
                else if (bDoorRopeEve && !bDoorKeyRelease)
                {
                    // Each time the key zoom is reopened, every slot is reset to 0, so a partly
                    // entered code does not carry over.
                    for (int i = 0; i < iDoorKeyAry.Length; i++) { iDoorKeyAry[i] = 0; }
                    setBgZm("ZmDoorKey");
                }
                else if (bDoorKeyRelease && !bDoorOpened)
                {
                    // The flag is set before the fade coroutine starts. The next setObjOpteBg4
                    // then hides the door and shows moveNext.
                    bDoorOpened = true;
                    StartCoroutine("sc_openDoor");
                }
                else
                {
                    ctrlTalk(5);
                }

                break;
            case "BigDoor":
                //初めて触った時は階段ボタンのトーク
                if (!bFirstTouchBigDoor)
                {
                    // Only the first tap gets talk 94. Every tap, the first included, also plays
                    // akanai.
                    bFirstTouchBigDoor = true;
                    ctrlTalk(94, true, true, false);
                }
                else { ctrlTalk(12, false, false, false); }
                AudioManager.instance._Play("akanai");
                break;
            case "Puddle":
                setBgZm("ZmPuddle");
                ctrlTalk(71, false, true, false);//クモの水たまり
                break;
            case "Panel":
                // Taps 1 to 4 shake the panel. The fifth tap, and any tap after it, takes the else
                // branch and breaks it: bPanelDestroyed is set, the fade starts and talk 73 plays.
                iTapPanel++;
                if (iTapPanel < 5)
                {
                    iTween.ShakePosition(goPanelBg10,iTween.Hash("x",0.01f));
                    AudioManager.instance._Play("kisimu1");
                }
                else
                {
                    AudioManager.instance._Play("ita");
                    bPanelDestroyed = true;
                    goPanelBg10.GetComponent<TweenAlpha>().enabled = true;
                    ctrlTalk(73, true, true, false);
                }
                break;
            case "BuddhaBox":
                // Resets the door tap counter every time the box zoom opens, so the door animation
                // always starts from its first frame.
                iTapBuddhaBoxDoor = 0;
                if (!bFirstZmBuddhaBox)
                {
                    bFirstZmBuddhaBox = true;
                    ctrlTalk(74, true, true);
                }
                setBgZm("ZmBuddhaBox");//すべてのコライダー付きオブジェクト共通名Left（左クリック時）
                break;

            case "OpenBuddhaBoxDoor":
                // The counter is raised before the switch. Tap 1 shows frame 2, tap 2 shows frame
                // 3 and turns the door's collider off so no third tap can arrive. Any other value
                // falls back to frame 1.
                iTapBuddhaBoxDoor++;
                UISprite UIsprdoor = goZmBg.transform.FindChild("BoxBase/Door").gameObject.GetComponent<UISprite>();
                switch (iTapBuddhaBoxDoor)
                {
                    case 1:
                        AudioManager.instance._Play("butudan");//大扉
                        UIsprdoor.spriteName = "bg10_zoom_butudantobira2";
                        break;
                    case 2:
                        AudioManager.instance._Play("butudan");//大扉
                        UIsprdoor.spriteName = "bg10_zoom_butudantobira3";
                        goZmBg.transform.FindChild("BoxBase/Door").gameObject.GetComponent<BoxCollider>().enabled = false;
                        break;
                    default:
                        UIsprdoor.spriteName = "bg10_zoom_butudantobira1";
                        break;
                }
                break;
            case "MagicSquare":
                // Reacts only while item11 is the selected item and has already lit
                // (bItem11Light); otherwise the tap does nothing.
                if (GC_ItemManager.chkTargetItemChoice("item11"))
                {
                    if (bItem11Light) { ctrlTalk(78, true, true); }
                }
                break;
        }
    } // Legacy Eventクリック時にZM要素を出 //BuddhaDense

    protected override void ctrlGetItem(string[] strArrAtgs)
    {
        // Clears any objects tagged ItemIcon before handling the pickup.
        MyMethod.setDestroyTag("ItemIcon");
        switch (strArrAtgs[0].ToString())
        {
            // Each case plays the pickup sound, shows the item zoom, runs the common pickup, hides
            // the scene object, plays a talk and sets the item's flag. The cached object must
            // exist by then: goPotatoChips from background 2, goPaper from background 4, and
            // goGoldBarInBuddhaBox from the ZmBuddhaBox zoom.
            case "item9":
                AudioManager.instance._Play("item");
                GC_ItemManager.setZmItem("item9");
                GC_ItemManager.getItemCommon("item9");
                goPotatoChips.SetActive(false);
                ctrlTalk(11, false, true, false);//アイテム取得されました
                bItem9Get = true;
                // Talk 11 is played just above, and setNextTalkOpt turns goTap back on when its
                // next step is requested.
                GC_GameManager.goSkip.SetActive(false);
                GC_GameManager.uisTap.depth = 110;
                break;
            case "item10":
                AudioManager.instance._Play("item");
                GC_ItemManager.setZmItem("item10");
                GC_ItemManager.getItemCommon("item10");
                goPaper.SetActive(false);
                ctrlTalk(50, false, true, false);//アイテム取得されました
                bItem10Get = true;
                break;
            case "item11":
                // Only the gold bar pickup changes the overlay sprite depth, setting it to 90.
                GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 90;
                AudioManager.instance._Play("item");
                GC_ItemManager.setZmItem("item11");
                GC_ItemManager.getItemCommon("item11");
                goGoldBarInBuddhaBox.SetActive(false);
                ctrlTalk(76, false, true, false);//アイテム取得されました
                bItem11Get = true;
                break;
        }
        setHeaderMaskActive(true);//ItemIcon消
    }

    protected override void setItemTalkCommon(string strItemName)
    {
        // Hides the tap object and shows the zoom cancel button before the item talk.
        GC_GameManager.goTap.SetActive(false);
        GC_GameManager.goZmItemCancelBtn.SetActive(true);

        //選択したアイテムは基本トーク
        switch (strItemName)
        {
            case "item9":
                GC_GameManager.uisTap.depth = 110;
                ctrlTalk(13, false, true, false);//見たアイテムの種類のトーク9のポテトチップス
                break;
            case "item10":
                ctrlTalk(50, false, true, false);//メモのトーク
                break;
            case "item11":
                // Before lighting, item11 gets talk 76. After lighting, its Effect child is shown
                // and talk 77 plays, the same pair of steps sc_Item11Change performs.
                if (!bItem11Light) { ctrlTalk(76, false, true, false); }
                else
                {
                    GC_ItemManager.goZmItem.transform.FindChild("Effect").gameObject.SetActive(true);
                    ctrlTalk(77, false, true, false); }//ゴールドバーのトーク
                break;
        }
    }

    protected override void setItemGousei(string[] strArrArgs)
    {
    }

    protected override void ctrlItemChoiceZmOpt(string sItemName)
    {
        switch (sItemName)
        {

            case "item9":
                GC_ItemManager.goZmItem.GetComponent<UISprite>().depth = 101;
                break;
            case "item11":
                // Records that item11 has been zoomed out at least once. item11DetailEvent needs
                // this before it will light the bar.
                bItem11GetZmOut = true;
                break;
        }
    }

    protected override void closePopUpOpt()
    {
    }

    protected override void setBgZmOpt(string strZoomName = null)
    {
        switch (strZoomName)
        {
            case "ZmBuddhaBox":
                // Looked up again on every opening of ZmBuddhaBox and hidden once item11 has been
                // collected, so the bar cannot be taken twice.
                goGoldBarInBuddhaBox = goZmBg.transform.FindChild("GoldBar").gameObject;
                goGoldBarInBuddhaBox.SetActive(!bItem11Get);
                break;
        }
    }
    protected override void destroyZmItemOpt()
    {
        //item10のみ判定処理追加
        if (GC_ItemManager.sCorrentZmUpItem == "item10" && !bItem10FirstZmOut && bItem10Get)
        {
            // The flag makes talk 51 play only on the first zoom-out of the memo after it has been
            // collected.
            bItem10FirstZmOut = true;
            ctrlTalk(51, true, true, false);//メモ　初回Zmout
        }
    }

    //**************************************
    //Talk用　個別追加処理 stgの数だけ用意してある（X018～ストーリー行用)

    //次のトークを呼ぶ時に行うことを記述
    protected override void setNextTalkOpt(string[] strArrArgs)
    {
        //ゲームオーバー時は何もしない
        if (GC_GameManager.bGameOver) { return; }

        // Only talk id 11 has extra work here. It turns the tap object back on, which the item9
        // pickup turned off.
        switch (strArrArgs[0])
        {
            case "11":
                GC_GameManager.goTap.SetActive(true);
                break;
            default:
                break;
        }
    }

    //終了時に処理したいこととコルーチン先　アイテム取得とアイテム使用部分に対応　X018～ストーリー行用)
    //Finish時に実行
    protected override void setEndTalkOption(string[] strArrArg)
    {
        // On game over, both the per-talk actions and the header button restore below are skipped.
        if (GC_GameManager.bGameOver) { return; }

        switch (strArrArg[0].ToString())
        {
            // Closes the item zoom if one is open.
            case "12":
                Debug.Log("11111");
                if (GC_GameManager.bZmItem) { Debug.Log("22222"); destroyZmItem(); }
                break;
            case "18":
                ctrlTalk(19, true, true);
                break;
            case "30":
                // Consumes item9 and sets bPotechiEve before the coroutine. The Door collider then
                // moves on to talk 38.
                GC_ItemManager.costItemCommon("item9");
                bPotechiEve = true;
                StartCoroutine("sc_potechiEat");
                break;
            case "41":
                // Set before sc_CutRope starts, so a later setObjOpteBg4 keeps the rope hidden and
                // the Door collider opens the key zoom.
                bDoorRopeEve = true;
                StartCoroutine("sc_CutRope");
                break;
            case "65":
                goMoveNextBg4.SetActive(true);
                break;
            case "66":
                // Ends the first background 9 talk started by startBg9FirstTalk by moving to
                // background 9. The first visit there then triggers talk 67.
                moveView(new string[] { "9" });
                break;
            case "67":
                // Ending talk 67 starts the lighting sequence; sc_lightOn ends with talk 69.
                firstBg9Event();
                break;
            case "70":
                goBg9GuideArrows.SetActive(true);
                afterMoveSetFooterBtn(true);
                setFooterShowActive(true);
                break;
            case "71":
                // Closes the puddle zoom that the Puddle collider opened together with talk 71.
                closeBgZoom();
                break;
            case "81":
                StartCoroutine("sc_ClearMandara");
                break;
            case "93":
                StartCoroutine("scGoToResult");
                break;
        }
        // Runs after every handled or unhandled id, skipped only by the game-over return.
        ctrlHeaderBtnShow(true);//システムでないメッセージを終えたらボタン類を出す

    }

    #endregion
    #region 自作function

    private void startBg9FirstTalk()
    {
        // The flag is set before the talk, so setObjOpteBg4 binds moveNext straight to background
        // 9 on the next visit.
        bBg9FirstTalked = true;
        ctrlTalk(66, true, true);
    }

    private void item11DetailEvent()
    {
        // Lights the bar only once, and only after item11 has been zoomed out at least once (set
        // in ctrlItemChoiceZmOpt).
        if (!bItem11Light && bItem11GetZmOut)
        {
            bItem11Light = true;
            StartCoroutine("sc_Item11Change");        
        }
    }//アイテム11の拡大画像がゴールドバーに変化したことの確認

    private void item9DetailEvent()
    {
        GC_ItemManager.goZmItem.GetComponent<UISprite>().spriteName = "item_potethi2";
        // Swaps the zoom sprite every time, but the potechi sound plays only on the first call.
        if (!bFirstPotechiSE) { bFirstPotechiSE = true; AudioManager.instance._Play("potechi"); }
        ctrlTalk(17, true, true);
    }

    /// <summary>
    /// sInputNoAry[0] is a slot index, which must be 0 to 4 for the five-slot array, and
    /// sInputNoAry[1] is "Right" or "Left".
    /// </summary>
    private void doorKeyTouch(string[] sInputNoAry)
    {
        bool CheckKey = true;

        // iTmp comes from outside this file, here it only holds the parsed slot index.
        iTmp = int.Parse(sInputNoAry[0]);
        switch (sInputNoAry[1])
        {
            case "Right":
                // Right raises the slot by one, but only from -1 or 0, and plays kannuki. At 1 it
                // stays at 1 with no sound. For example, a slot goes -1 to 0 to 1, then stays at
                // 1. Left below mirrors this down to -1.
                if (iDoorKeyAry[iTmp] == 0 || iDoorKeyAry[iTmp] == -1) { AudioManager.instance._Play("kannuki"); iDoorKeyAry[iTmp]++; }
                else iDoorKeyAry[iTmp] = 1;
                break;
            case "Left":
                if (iDoorKeyAry[iTmp] == 0 || iDoorKeyAry[iTmp] == 1) { AudioManager.instance._Play("kannuki"); iDoorKeyAry[iTmp]--; }
                else iDoorKeyAry[iTmp] = -1;
                break;
            default:
                break;
        }

        // Every slot is compared on every tap. One mismatch leaves CheckKey false.
        for (int i = 0; i < iDoorKeyAry.Length; i++)
        {
            if (!iDoorKeyAry[i].Equals(iCorrectDoorKeyAry[i])) { CheckKey = false; }
        }

        // The !bDoorKeyRelease test makes the unlock sound, vibration and collider change happen
        // once, even if more taps keep the pattern correct.
        if (CheckKey && !bDoorKeyRelease)
        {
            AudioManager.instance._Play("unlock");
            startVibe(0.02f, 0.5f);
            bDoorKeyRelease = true;
            // Turns on the Keys collider in the zoom once the code is right.
            goZmBg.transform.FindChild("Keys").gameObject.GetComponent<BoxCollider>().enabled = true;
        }
    }

    private void firstBg9Event()
    {
        bFirstBg9 = true;
        // Starts fading shadow "1" while sc_lightOn runs. sc_lightOn hides the whole shadow group
        // 7.5 s later.
        goBg9Shadows.transform.FindChild("1").gameObject.GetComponent<TweenAlpha>().enabled = true;
        StartCoroutine("sc_lightOn");//全灯化
    }

    #endregion
    #region コルーチン

    IEnumerator scfirstScene()
    {
        // The setAllNotActive(true, 7000) here is undone by the (false, 7000) call 6.5 s later,
        // just before talk 1.
        setAllNotActive(true, 7000);

        yield return new WaitForSeconds(1.5f);

        screenStageTitle("04");

        yield return new WaitForSeconds(5f);
        setHeaderShowActive(true);
        setFooterShowActive(true);
        setAllNotActive(false, 7000);
        ctrlTalk(1, true, true);

    }

    IEnumerator scGoToResult()
    {
        setFooterShowActive(false);
        fadeInOut(false, 5.0f);
        GC_GameManager.goMask.SetActive(true);

        yield return new WaitForSeconds(3.5f);

        // Stores ClearStgNum only when the challenged stage number is higher, so replaying an
        // earlier stage never lowers it.
        if (PPManager.instance.iClearStgNum < AppManager.instance.iChallengeStgNum) { PPManager.instance.setPP("ClearStgNum", AppManager.instance.iChallengeStgNum); }
        upDateStringPrefs("StageCreared", 4, 7);
        // Sets the target scene to Result before moving to the Load scene.
        AppManager.instance.strLoadScene = "Result";
        AppManager.instance.setMoveScene("Load");
    }

    IEnumerator sc_Item11Change()
    {
        //ロック付きコルーチン
        setAllNotActive(true, 7000);

        //ゴールドバーの拡大画像ゴールドバー光
        GC_ItemManager.goZmItem.transform.FindChild("Effect").gameObject.SetActive(true);

        yield return new WaitForSeconds(2f);
        //アンロックコルーチン
        setAllNotActive(false, 7000);

        // Runs after the 2 s wait and the setAllNotActive(false) call, so talk 77 comes after the
        // glow has shown.
        ctrlTalk(77, false, true);
    }

    /// <summary>
    /// Timeline from start: at 0 s the gold bar appears. At 1 s the ripple and magic square tweens
    /// start. At 6 s the bar fades back out, and at 7 s it is removed, item11 is spent and the
    /// spider legs move with a 4 s vibration. At 12 s jinari is stopped and the legs are hidden. At
    /// 13 s talk 83 plays.
    /// </summary>
    IEnumerator sc_ClearMandara()
    {

        setFooterShowActive(false);
        setAllNotActive(true, 7000);
        goGoldBarInBg3.SetActive(true);

        yield return new WaitForSeconds(1f);

        AudioManager.instance._Play("dokkosyo2");
        goMagicSquare.transform.FindChild("Hamon").gameObject.SetActive(true);
        goMagicSquare.transform.FindChild("MagicSquareParrent").gameObject.GetComponent<TweenAlpha>().enabled = true;
        goMagicSquare.transform.FindChild("MagicSquareParrent").gameObject.GetComponent<TweenScale>().enabled = true;

        yield return new WaitForSeconds(5f);

        goGoldBarInBg3.GetComponent<TweenAlpha>().PlayReverse();

        yield return new WaitForSeconds(1f);

        goMagicSquare.SetActive(false);
        goGoldBarInBg3.SetActive(false);
        // item11 is spent here, at the end of the animation.
        GC_ItemManager.costItemCommon("item11");

        // asi1 gives way to asi2 and jinari while the legs retreat.
        AudioManager.instance._Stop("asi1");
        AudioManager.instance._Play("asi2");
        AudioManager.instance._Play("jinari");
        goSpiderLegs.GetComponent<TweenPosition>().enabled = true;
        startVibe(0.01f, 4.0f);

        yield return new WaitForSeconds(5f);

        AudioManager.instance._StopEffect("jinari", 1.5f);


        goSpiderLegs.SetActive(false);
        setAllNotActive(false, 7000);

        yield return new WaitForSeconds(1f);

        ctrlTalk(83, true, true);
    }

    /// <summary>
    /// Footer hidden and setAllNotActive(true) for 7.5 s. tourou plays at 2 s, the light effect
    /// appears at 7 s and the shadows are removed at 7.5 s, just before talk 69.
    /// </summary>
    IEnumerator sc_lightOn()
    {
        setFooterShowActive(false);
        setAllNotActive(true, 7000);

        yield return new WaitForSeconds(2f);

        AudioManager.instance._Play("tourou");

        yield return new WaitForSeconds(5f);
        goBg9LightEffect.SetActive(true);

        yield return new WaitForSeconds(0.5f);
        goBg9Shadows.SetActive(false);
        setAllNotActive(false, 7000);
        ctrlTalk(69, true, true);
    }

    IEnumerator sc_openDoor()
    {
        AudioManager.instance._Play("open");
        setFooterShowActive(false);
        setAllNotActive(true, 7000);

        // Only starts the door's fade tween. Hiding the door object is left to setObjOpteBg4,
        // which reads bDoorOpened.
        goDoor.GetComponent<TweenAlpha>().enabled = true;

        yield return new WaitForSeconds(1.2f);

        setAllNotActive(false, 7000);
        setFooterShowActive(true);
        ctrlTalk(58, true, true);
    }

    /// <summary>
    /// About 5 s long. bgm3 starts, the fog is hidden, the event object is loaded into
    /// goZmPotatoChipsEvent, and after 2 s the face animation is enabled.
    /// </summary>
    IEnumerator sc_potechiEat()
    {
        //Bgm   切り替え、オブジェクト表示、ロック
        AudioManager.instance._Play("bgm3");
        setFooterShowActive(false);
        GC_GameManager.goFogs.SetActive(false);
        setAllNotActive(true, 7000);
        setBottomObj("still/ZmPotatoChipsEvent", ref goZmPotatoChipsEvent);
        yield return new WaitForSeconds(2f);
        //毒グモ登場
        goZmPotatoChipsEvent.transform.FindChild("Body/Face").gameObject.GetComponent<UISpriteAnimation>().enabled = true;
        // After 3 more seconds the event object is destroyed, bgm3 stops, the fog returns and talk
        // 32 plays.
        yield return new WaitForSeconds(3f);

        destroyObj(goZmPotatoChipsEvent, true);
        AudioManager.instance._Stop("bgm3");
        GC_GameManager.goFogs.SetActive(true);
        setAllNotActive(false, 7000);
        ctrlTalk(32, true, true);//10毒グモ登場
    }

    /// <summary>
    /// The effect object is loaded into goCutRopeEffect. It vibrates at 0.9 s and again at 1.2 s,
    /// and is destroyed at 4.2 s. The rope then fades and the memo is placed before talk 43.
    /// </summary>
    IEnumerator sc_CutRope()
    {
        setFooterShowActive(false);
        setAllNotActive(true, 7000);
        setBottomObj("Effect/SpiderCutLegs", ref goCutRopeEffect);
        yield return new WaitForSeconds(0.9f);
        startVibe(0.02f, 0.3f);
        yield return new WaitForSeconds(0.3f);
        startVibe(0.02f, 0.3f);
        yield return new WaitForSeconds(3f);
        destroyObj(goCutRopeEffect, true);
        goDoorRope.GetComponent<TweenAlpha>().enabled = true;
        goPaper.SetActive(true);//メモの設置
        setAllNotActive(false, 7000);
        ctrlTalk(43, true, true);//18足を絡めとってしまっている
    }

    /// <summary>
    /// The second fadeInOut call, with true, comes 1.8 s after the first, with false; both are
    /// passed 2.0.
    /// </summary>
    IEnumerator sc_moveFadeInOut()
    {
        fadeInOut(false, 2.0f);
        yield return new WaitForSeconds(1.8f);
        fadeInOut(true, 2.0f);
    }//BG9からBG4移動する際のフェードイン＞inout

    #endregion
}
