/*
 * Runs one six-room puzzle stage: StartStg registers sounds, builds room 5, plays the title
 * sequence and sets up ads, and the setObjOpteBgN overrides rebuild each room's objects from the
 * private progress flags. Taps on background colliders reach setBgCollider, pickups reach
 * ctrlGetItem, and talk progress reaches setNextTalkOpt and setEndTalkOption. These handlers flip
 * flags, consume items and start coroutines keyed by talk numbers. The puzzle runs from water
 * (item4) on the cage, which allows picking up item2, through filling and pouring item2 twice to
 * set bAshClear, cutting the rope with item3 and opening the cage, to the cage event, turning
 * item1 into its Yarn form and swatting three bees. Most coroutines wrap their waits in
 * setAllNotActive(true, 7000) and the matching false call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MyLib;
using static MyLib.MyDT;

public class Stg3 : StgBase
{
    /// <summary>
    /// Set once water (item4) has been poured on the cage; until then tapping for item2 in
    /// ctrlGetItem only plays talk 145.
    /// </summary>
    private bool bHandWaterUse;
    /// <summary>
    /// Tells the first pour of the filled item2 on the cage from the second; only the second pour
    /// consumes item2 and sets bAshClear.
    /// </summary>
    private bool bFirstUseMokugyo;
    /// <summary>
    /// Progress flags. Each setObjOpteBgN reads them to rebuild its room, so they must be set
    /// before a room rebuild can happen.
    /// </summary>
    private bool bBeeActive;
    private bool bCutRope;
    private bool bMokugyoWithWater;
    /// <summary>
    /// True from end-of-talk "23" until the third bee is hit; while true, setObjOpteBg5 re-creates
    /// the bee object.
    /// </summary>
    private bool bBeeAct;
    /// <summary>
    /// Enables the rope collider on rebuild and is needed, with item3 selected, for the
    /// rope-cutting talk 45.
    /// </summary>
    private bool bAshClear;
    private bool bCageOpen;
    /// <summary>
    /// Set at the start of sc_CageInEvent; it gates the spider-web change of item1, the bee hits
    /// and which branch end-of-talk "51" takes.
    /// </summary>
    private bool bZmJyoroEveDone;
    private bool bItem1Changed;
    /// <summary>
    /// Stone taps counted in ctrlGetItem; the fifth tap yields item3.
    /// </summary>
    private int iTapStone;
    private int iTapCage;
    /// <summary>
    /// Successful bee hits; at 3 the bee object is destroyed and item1 consumed.
    /// </summary>
    private int iBeeDestroy;
    private GameObject goCage;
    private GameObject goMokugyo;
    private GameObject goRod;
    private GameObject goRope;
    private GameObject goStoneKnife;
    private GameObject goBuddha;
    private GameObject goBuddhaBreak;
    private GameObject goCageUnderCol;
    private GameObject goBee;
    private GameObject goZmCageRoom;
    private GameObject goZmScrollJyorouBody;
    private GameObject goButterfly_3;
    private GameObject goButterfly_4;
    private TweenScale twsSpidersWeb;

    protected override void AwakeStg() { }
    protected override void StartStg()
	{
        // Start in room 5, and build that room directly, since the title sequence plays over it.
        iNowBg = 5;
        bFirstShowPlaceBg05 = true;

        // Every clip played by this stage is registered here before any _Play call; the three
        // loops are BGM, the rest one-shot SE.
        AudioManager.instance._SetData("bgm1", enumSoundType.BGM, false, 0.5f, true);
        AudioManager.instance._SetData("bgm_op", enumSoundType.BGM, false, 0.5f, true);
        AudioManager.instance._SetData("bee", enumSoundType.BGM, false, 0.5f, true);
        AudioManager.instance._SetData("kick", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("akanai", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("boyoyon", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("nawa", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("gasa1", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("Water1", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("Water2", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("ori", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("torimoti", enumSoundType.SE, false, 0.5f, false);

        AudioManager.instance._Play("bgm1");

        // Load data first, then the base and optional objects of room 5, which depend on goBg.
        setCsvData();
        setObjBaseBg5();
        setObjOpteBg5();

        changeStageTitle("spot02", true);
        setFooterBtnParamOpt();
        // Header and footer stay hidden until scfirstScene finishes the title.
        setHeaderShowActive(false);
        setFooterShowActive(false);
        StartCoroutine("scfirstScene");

        // Players with bkakinNoAd set get only the native ad view switched off; otherwise banner 1
        // is shown, banner 2 hidden and the native view shown.
        if (!AppManager.instance.bkakinNoAd)
        {
            AdsManager.instance.ctrlShowBanner(1, true);
            AdsManager.instance.ctrlShowBanner(2, false);
            AdsManager.instance.NendAdNative_View(true);
        }
        else
            AdsManager.instance.NendAdNative_View(false);
    }

    private IEnumerator scfirstScene()
    {
        // Title sequence. The screen is held for 1.5 s, then the title shows for 5 s, 6.5 s in
        // all, before the header and footer return and talk 2 opens.
        setAllNotActive(true, 7000);
        yield return new WaitForSeconds(1.5f);
        screenStageTitle("02");
        yield return new WaitForSeconds(5);
        setHeaderShowActive(true);
        setFooterShowActive(true);
        setAllNotActive(false, 7000);
        ctrlTalk(2, true, true, false);
    }

    protected override void setObjOpteBg1()
    {
        // Room 1: the stone object stays visible until item3 has been obtained.
        goStoneKnife = goBg.transform.FindChild("StoneKnife").gameObject;
        goStoneKnife.SetActive(!bItem3Get);
        tmpNull();
    }

    protected override void setObjOpteBg2()
    {
        // Room 2: item2 is shown until picked up. Butterfly_4 is cached once and shown only after
        // the normal ending is cleared and slot 3 of cGetButterfry is not '1'.
        goMokugyo = goBg.transform.FindChild("Mokugyo").gameObject;
        goMokugyo.SetActive(!bItem2Get);

        if (!goButterfly_4) goButterfly_4 = goBg.transform.FindChild("Butterfly_4").gameObject;
        if (PPManager.instance.iClearNormalEndFlg == 1 && PPManager.instance.cGetButterfry[3] != '1')
            goButterfly_4.SetActive(true);
        else
            goButterfly_4.SetActive(false);
        tmpNull();
    }

    protected override void setObjOpteBg3()
    {
        tmpNull();
    }

    protected override void setObjOpteBg4()
    {
        // Room 4: the rod stays until item1 is taken, and any bee swarm from room 5 is removed
        // here.
        goRod = goBg.transform.FindChild("Rod").gameObject;
        goRod.SetActive(!bItem1Get);
        destroyBee();
        tmpNull();
    }

    /// <summary>
    /// Stops the looping bee sound and destroys the bee object. Nulling the field makes the goBee
    /// check fail at once, because Unity's Destroy only takes effect at frame end. bBeeAct is left
    /// as it is.
    /// </summary>
    private void destroyBee()
    {
        if (goBee)
        {
            AudioManager.instance._Stop("bee");
            Destroy(goBee);
            goBee = null;
        }
    }

    protected override void setObjOpteBg5()
    {
        // Buddha objects are looked up once. The break sprite is reset to opaque white with its
        // fade tween off on every rebuild, so a finished fade does not leave it invisible.
        if (!goBuddha)
        {
            goBuddha = goBg.transform.FindChild("Buddha").gameObject;
            goBuddhaBreak = goBg.transform.FindChild("BuddhaBreak").gameObject;
        }
        goBuddhaBreak.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
        goBuddhaBreak.GetComponent<TweenAlpha>().enabled = false;
        goBuddha.SetActive(false);
        goBuddhaBreak.SetActive(true);

        // Cage, rope and under-cage collider are looked up on every rebuild. The cage is hidden
        // once opened, and the rope and CageUnderCol swap when bCutRope is set.
        goCage = goBg.transform.FindChild("Cage").gameObject;
        goCage.SetActive(!bCageOpen);

        // bBeeAct stays true from the swarm event until the third bee is swatted, so the bees come
        // back whenever room 5 is rebuilt until then. Old iTween paths are cleared first so the new
        // bee object can register its own.
        if (bBeeAct)
        {
            iTweenPath.paths.Clear();
            AudioManager.instance._Play("bee");
            setBottomObj("Common/BeeObj", ref goBee);
            goBee.GetComponent<TweenAlpha>().delay = 0.2f;
        }

        goRope = goBg.transform.FindChild("Rope").gameObject;
        // The rope collider is re-derived from bAshClear here, even though end-of-talk "23"
        // switches it on directly.
        goRope.GetComponent<BoxCollider>().enabled = bAshClear;
        goRope.SetActive(!bCutRope);
        goCageUnderCol = goBg.transform.FindChild("CageUnderCol").gameObject;
        goCageUnderCol.SetActive(bCutRope);
        tmpNull();
    }

    protected override void setObjOpteBg6()
    {
        // Room 6: caches the web's scale tween for the bounce in setBgCollider and removes the bee
        // swarm. Butterfly_3 follows the same rule as room 2, using slot 2 of cGetButterfry.
        twsSpidersWeb = goBg.transform.FindChild("SpidersWeb").gameObject.GetComponent<TweenScale>();

        destroyBee();

        if (!goButterfly_3) goButterfly_3 = goBg.transform.FindChild("Butterfly_3").gameObject;
        if (PPManager.instance.iClearNormalEndFlg == 1 && PPManager.instance.cGetButterfry[2] != '1')
            goButterfly_3.SetActive(true);
        else
            goButterfly_3.SetActive(false);
        tmpNull();
    }

    // Footerボタン設定
    protected override void setFooterBtnParamOpt()
    {
        // The six rooms form a ring: left goes to the previous room and right to the next,
        // wrapping at the ends. For example, room 1 has left "6" and right "2", and room 6 has
        // left "5" and right "1".
        switch (iNowBg)
        {
            case (int)enumBg.one:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[] { "6" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[] { "2" });
                break;
            case (int)enumBg.two:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[] { "1" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[] { "3" });
                break;
            case (int)enumBg.three:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[] { "2" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[] { "4" });
                break;
            case (int)enumBg.four:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[] { "3" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[] { "5" });
                break;
            case (int)enumBg.five:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[] { "4" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[] { "6" });
                break;
            case (int)enumBg.six:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[] { "5" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[] { "1" });
                break;
        }
    }

    // Bg上のコライダー分岐
    protected override void setBgCollider(string[] strArrArg)
    {
        // strArrArg[0] names the tapped collider and, for bees, strArrArg[1] is the bee number.
        // Any open full-body talk picture is closed first.
        if (GC_GameManager.C_TalkObj.goFullBodyBase.activeSelf)
            GC_GameManager.C_TalkObj.goFullBodyBase.SetActive(false);

        switch (strArrArg[0])
        {
            case "UpCol":
                ctrlTalk(8, true, false, false);
                break;
            case "BuddhaBreak":
                ctrlTalk(2, true, false, false);
                break;
            case "Water":
                // With item2 selected, the tap fills it. With nothing selected and no item4 yet,
                // the tap gives item4. Otherwise it plays talk 7. ctrlGetItem repeats the same
                // split.
                if (GC_ItemManager.chkTargetItemChoice("item2") || (!bItem4Get && !GC_GameManager.bItemSelect))
                    ctrlGetItem(new string[] { "item4" });
                else ctrlTalk(7, false, false, false);
                break;
            case "Door":
                ctrlTalk(5, true, false, false);
                break;
            case "SpidersWeb":
                AudioManager.instance._Play("boyoyon");
                twsSpidersWeb.ResetToBeginning();
                twsSpidersWeb.PlayForward();
                if (GC_ItemManager.chkTargetItemChoice("item1") && !bItem1Changed && bZmJyoroEveDone)
                    ctrlTalk(97, true, true, false);
                else ctrlTalk(6, true, false, false);
                break;
            case "Cage":
                // Selected items are checked before bCutRope, so holding water or item2 after the
                // rope is cut still takes a pouring branch rather than opening the cage.
                if (GC_ItemManager.chkTargetItemChoice("item4"))
                {
                    AudioManager.instance._Play("Water2");
                    // Lets item2 be picked up in room 2 and uses up the water.
                    bHandWaterUse = true;
                    GC_ItemManager.costItemCommon("item4");
                    iTween.ShakePosition(goCage, iTween.Hash("x", 0.01f));
                    ctrlTalk(5, true, true, false);
                }
                else if (GC_ItemManager.chkTargetItemChoice("item2") && bMokugyoWithWater)
                {
                    AudioManager.instance._Play("Water2");
                    setHeaderMaskActive(true); // アイコンをダークにする
                    if (!bFirstUseMokugyo)
                    {
                        iTween.ShakePosition(goCage, iTween.Hash("x", 0.01f));
                        bFirstUseMokugyo = true;
                        // The first pour empties item2 (icon back to plain) and deselects it, so
                        // it has to be refilled at the water before the second pour.
                        mokugyoIconCahange(false);
                        ctrlTalk(14, true, true, false);
                        iTmp = GC_ItemManager.chkTargetItemNum("item2");
                        GC_ItemManager.setItemChoiceOnOff(new string[] { iTmp.ToString() }, false);
                    }
                    else
                    {
                        iTween.ShakePosition(goCage, iTween.Hash("x", 0.01f));
                        // The second pour wets the rope, consumes item2 and sets bAshClear, which
                        // enables the rope collider and the cutting talk.
                        goBg.transform.FindChild("Rope/RopeWater").gameObject.SetActive(true);
                        mokugyoIconCahange(false);
                        GC_ItemManager.costItemCommon("item2");
                        setFooterShowActive(false);
                        bAshClear = true;
                        ctrlTalk(22, true, true, false);
                    }
                }
                else if (bCutRope)
                {
                    // Set before the coroutine so that a room rebuild during the 3.2 s animation
                    // already keeps the cage hidden.
                    bCageOpen = true;
                    StartCoroutine("sc_OpenCage");
                }
                else
                {
                    iTween.ShakePosition(goCage, iTween.Hash("x", 0.01f));
                    AudioManager.instance._Play("akanai");
                    ctrlTalk(1, true, true, false);
                }
                break;
            case "Rope":
                // Cutting needs item3 and bAshClear. The cut itself starts from setNextTalkOpt
                // "46".
                if (GC_ItemManager.chkTargetItemChoice("item3") && bAshClear)
                    ctrlTalk(45, true, true, false);
                else ctrlTalk(43, true, true, false);
                break;
            case "CageUnder":
                // After the cage event this tap does nothing.
                if (!bZmJyoroEveDone)
                    ctrlTalk(48, true, true, false);
                break;
            case "JyoroBody":
                ctrlTalk(144, true, true, false);
                break;
            case "Bee":
                // A hit needs the Yarn form of item1 (bItem1Changed) after the cage event. Holding
                // plain item1 gives talk 96, and holding anything else gives no response.
                if (GC_ItemManager.chkTargetItemChoice("item1") && bItem1Changed && bZmJyoroEveDone)
                {
                    AudioManager.instance._Play("torimoti");
                    // The counter rises on every qualifying hit, whatever bee number is passed;
                    // the 1–3 switch only hides the matching child.
                    ++iBeeDestroy;
                    switch (strArrArg[1])
                    {
                        case "1":
                            goBee.transform.FindChild("Bee1").gameObject.SetActive(false);
                            break;
                        case "2":
                            goBee.transform.FindChild("Bee2").gameObject.SetActive(false);
                            break;
                        case "3":
                            goBee.transform.FindChild("Bee3").gameObject.SetActive(false);
                            break;
                    }
                    if (iBeeDestroy < 3)
                        ctrlTalk(99, true, true, false);
                    else
                    {
                        // The third hit fades out the bee loop over 1 s, destroys the swarm,
                        // clears bBeeAct so room 5 no longer re-creates it, and consumes item1.
                        AudioManager.instance._StopEffect("bee", 1);
                        destroyObj(goBee);
                        bBeeAct = false;
                        GC_ItemManager.costItemCommon("item1");
                        ctrlTalk(100, true, true, false);
                    }
                }
                else if (GC_ItemManager.chkTargetItemChoice("item1"))
                    ctrlTalk(96, true, true, false);
            break;
        }
    }

    // アイテム入手処理
    protected override void ctrlGetItem(string[] strArrAtgs)
    {
        // Any leftover item icon objects are destroyed before a pickup.
        MyMethod.setDestroyTag("ItemIcon");
        switch (strArrAtgs[0])
        {
            case "item1":
				AudioManager.instance._Play("item");
                GC_ItemManager.setZmItem("item1");
                GC_ItemManager.getItemCommon("item1");
                goRod.SetActive(false);
                ctrlTalk(95, false, true, false);
                bItem1Get = true;
                break;

            case "item2":
                // item2 can only be taken after water has been poured on the cage; the zoom image
                // is built with its Water child hidden.
                if (bHandWaterUse)
                {
					AudioManager.instance._Play("item");
                    GC_ItemManager.setZmItem("item2");
                    GC_ItemManager.getItemCommon("item2");
                    goMokugyo.SetActive(false);
                    GC_ItemManager.goZmItem.transform.FindChild("Water").gameObject.SetActive(false);
                    ctrlTalk(10, false, true, false);
                    bItem2Get = true;
                }
                else ctrlTalk(145, true, true, false);
                break;

            case "item3":
                // Each tap counts. Taps 1 to 4 shake the stone with gasa1, and tap 5 (iTapStone >=
                // 5) gives item3.
                ++iTapStone;
                if (iTapStone >= 5)
                {
					AudioManager.instance._Play("item");
                    GC_ItemManager.setZmItem("item3");
                    GC_ItemManager.getItemCommon("item3");
                    goStoneKnife.SetActive(false);
                    ctrlTalk(44, false, true, false);
                    bItem3Get = true;
                }
                else
                {
					AudioManager.instance._Play("gasa1");
                    iTween.ShakePosition(goStoneKnife, iTween.Hash("x", 0.01f));
                }
                break;
            case "item4":
                if (GC_ItemManager.chkTargetItemChoice("item2"))
                {
                    // Filling an already full item2 returns early, so the header mask below is
                    // skipped. The fill only swaps the zoom child and icon and does not add an
                    // item.
                    if (!bMokugyoWithWater)
                    {
                        AudioManager.instance._Play("Water1");
						AudioManager.instance._Play("item");
                        GC_ItemManager.setZmItem("item2");
                        GC_ItemManager.goZmItem.transform.FindChild("Water").gameObject.SetActive(true);
                        mokugyoIconCahange(true);
                        ctrlTalk(11, false, true, false);
                    }
                    else return;
                }
                else if (!bItem4Get && !GC_GameManager.bItemSelect)
                {
                    AudioManager.instance._Play("Water1");
					AudioManager.instance._Play("item");
                    GC_ItemManager.setZmItem("item4");
                    GC_ItemManager.getItemCommon("item4");
                    ctrlTalk(4, false, true, false);
                    bItem4Get = true;
                }
                break;
        }
        // Runs after every branch except the early return above.
        setHeaderMaskActive(true); // アイコンをダークにする
    }

    // アイテム画面から会話が始まった時の処理
	protected override void setItemTalkCommon(string strItemName)
	{
        switch (strItemName)
        {
            case "item1":
                // Item talks depend on state: Yarn form 98 or plain 95 for item1, and full 12 or
                // empty 10 for item2. The tap layer is then hidden and the zoom cancel button
                // shown.
                if (bItem1Changed)
                    ctrlTalk(98, false, true, false);
                else
                    ctrlTalk(95, false, true, false);
                break;

            case "item2":
                if (bMokugyoWithWater)
                {
                    ctrlTalk(12, false, true, false);
                    Debug.Log("goZmItem: " + GC_ItemManager.goZmItem);
                }
                else ctrlTalk(10, false, true, false);
                break;

            case "item3":
                ctrlTalk(44, false, true, false);
                break;

            case "item4":
                ctrlTalk(4, false, true, false);
                break;

            default:
                break;
        }
        GC_GameManager.goTap.SetActive(false);
        GC_GameManager.goZmItemCancelBtn.SetActive(true);
	}
	
	// アイテム組合処理
	protected override void setItemGousei(string[] strArrArgs)
    {

    }

    // どのアイテムの拡大画像かの分岐
    protected override void ctrlItemChoiceZmOpt(string sItemName)
	{
        switch (sItemName)
        {
            // Keeps the zoom image's Yarn and Water children in step with bItem1Changed and
            // bMokugyoWithWater whenever an item is zoomed.
            case "item1":
                if (bItem1Changed)
                    GC_ItemManager.goZmItem.transform.FindChild("Yarn").gameObject.SetActive(true);
                else GC_ItemManager.goZmItem.transform.FindChild("Yarn").gameObject.SetActive(false);
                break;
            case "item2":
                if (bMokugyoWithWater)
                    GC_ItemManager.goZmItem.transform.FindChild("Water").gameObject.SetActive(true);
                else GC_ItemManager.goZmItem.transform.FindChild("Water").gameObject.SetActive(false);
                break;
        }
    }

    // ポップアップを閉じた時
    protected override void closePopUpOpt()
    {

    }

    // 拡大画像を消す時
    protected override void destroyZmItemOpt()
    {
        // Removes the cage-room still shown by end-of-talk "51" when the zoom is closed.
        if (goZmCageRoom)
            destroyObj(goZmCageRoom);
    }

    // 会話が進む時
    protected override void setNextTalkOpt(string[] strArrArgs)
    {
        // Starts coroutines when a talk advances past certain numbers; nothing runs after game
        // over.
        if (GC_GameManager.bGameOver) return;
        switch (strArrArgs[0])
        {
            case "46":
                // The skip button is hidden so the rope-cutting animation cannot be skipped.
                GC_GameManager.goSkip.SetActive(false);
                StartCoroutine("sc_CutRope");
                break;
            case "135":
                StartCoroutine("sc_KickBuddha");
                break;
            case "68":
                StartCoroutine("sc_Outside");
                break;
        }
    }
	
	// 会話終了後処理
	protected override void setEndTalkOption(string[] strArrArg)
	{
        // Both the talk action and the header button restore below are skipped after game over.
        if (GC_GameManager.bGameOver) return;
        switch (strArrArg[0])
        {
            case "23":
				// Starts the bee swarm: the loop sound, the bee object and bBeeAct, which makes
				// room 5 re-create it later. Input is held for 3 s by sc_AfterEndBeeScreen.
				AudioManager.instance._Play("bee");
                setBottomObj("Common/BeeObj", ref goBee);
                setFooterShowActive(false);
                setAllNotActive(true, 7000);
                bBeeAct = true;
                StartCoroutine("sc_AfterEndBeeScreen");
                goRope.GetComponent<BoxCollider>().enabled = true;
                break;
            case "51":
                // The first "51" runs the cage event. Later ones only fade in the cage-room still,
                // which destroyZmItemOpt removes.
                if (!bZmJyoroEveDone)
                {
					AudioManager.instance._Stop("bee");
                    StartCoroutine("sc_CageInEvent");
                }
                else
                {
					fadeInOut(true, 2, 0.0f, 5000, "Black");
					setBottomObj("still/bg05_zoom_ori", ref goZmCageRoom);
                }
                setFooterShowActive(false);
                break;
            case "94":
                GC_GameManager.goFogs.SetActive(true);
                break;
            case "144":
                GC_GameManager.goZmItemCancelBtn.SetActive(true);
                setFooterShowActive(false);
                break;	
			case "97":
				AudioManager.instance._Play("item");
                // Turns item1 into its Yarn form: the flag, the zoom child and the icon are all
                // switched, then talk 98 follows.
                bItem1Changed = true;
                GC_ItemManager.setZmItem("item1");
                GC_ItemManager.goZmItem.transform.FindChild("Yarn").gameObject.SetActive(true);
                // chkTargetItemNum returns a 1-based slot, so item1 in slot 1 uses
                // goArrItemIcon[0].
                GC_ItemManager.goArrItemIcon[GC_ItemManager.chkTargetItemNum("item1") - 1].GetComponent<UISprite>().spriteName = "itemicon_item1_1";
                ctrlTalk(98, true, true, false);
                break;
			case "143":
                StartCoroutine("scGoToResult");
                break;
            case "69":
                StartCoroutine("sc_Outside");
                break;
        }
        ctrlHeaderBtnShow(true); // ヘッダーメニューボタンを表示する
    }

    // 木魚にお水を入れる時のアイコン変更
    private void mokugyoIconCahange(bool bWaterIn)
    {
        // Stores the water state and swaps the item2 icon to match. If item2 sits in slot 2,
        // goArrItemIcon[1] is changed.
        bMokugyoWithWater = bWaterIn;
        if (bWaterIn)
            GC_ItemManager.goArrItemIcon[GC_ItemManager.chkTargetItemNum("item2") - 1].GetComponent<UISprite>().spriteName = "itemicon_item2_2";
        else GC_ItemManager.goArrItemIcon[GC_ItemManager.chkTargetItemNum("item2") - 1].GetComponent<UISprite>().spriteName = "itemicon_item2";
    }

    IEnumerator scGoToResult()
    {
        setFooterShowActive(false);
        // Fades out over 3.5 s with the mask on before loading.
        fadeInOut(false, 5, 0.0f, 5000, "Black");
        GC_GameManager.goMask.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        // Stores the challenged stage number only if it is higher, so ClearStgNum keeps the
        // maximum.
        if (PPManager.instance.iClearStgNum < AppManager.instance.iChallengeStgNum)
            PPManager.instance.setPP("ClearStgNum", AppManager.instance.iChallengeStgNum);
        upDateStringPrefs("StageCreared", 2, 7);
        // The Load scene is opened with strLoadScene naming the real target, Result.
        AppManager.instance.strLoadScene = "Result";
        AppManager.instance.setMoveScene("Load");
    }

    IEnumerator sc_AfterEndBeeScreen()
    {
        // Holds the screen for 3 s after the swarm appears, then shakes it and opens talk 25.
        yield return new WaitForSeconds(3);
        setAllNotActive(false, 7000);
        startVibe(0.02f, 0.5f);
        ctrlTalk(25, true, true, false);
    }

    IEnumerator sc_CutRope()
    {
        // Set before the wait so a room rebuild during the 2.5 s fade already swaps the rope for
        // CageUnderCol. item3 is consumed only after the rope is hidden.
        bCutRope = true;
		AudioManager.instance._Play("nawa");
        goRope.GetComponent<TweenAlpha>().enabled = true;
        yield return new WaitForSeconds(2.5f);
        goRope.SetActive(false);
        GC_ItemManager.costItemCommon("item3");
    }

    IEnumerator sc_OpenCage()
    {
        // Plays the cage's fade and move tweens for 3.2 s, then hides it and exposes the collider
        // beneath.
        setAllNotActive(true, 7000);
        AudioManager.instance._Play("ori");
        goCage.GetComponent<TweenAlpha>().enabled = true;
        goCage.GetComponent<TweenPosition>().enabled = true;
        yield return new WaitForSeconds(3.2f);
        goCage.SetActive(false);
        goCageUnderCol.SetActive(true);
        setAllNotActive(false, 7000);

    }

    IEnumerator sc_CageInEvent()
    {
        // Set at once so a repeated "51" takes the still-only branch. The bee loop was stopped by
        // the caller, and the fog is turned off here.
        bZmJyoroEveDone = true;
        setAllNotActive(true, 7000);
        setFooterShowActive(false);
        GC_GameManager.goFogs.SetActive(false);
        fadeInOut(true, 2, 0.0f, 5000, "Black");
        setBottomObj("still/bg05_zoom_ori", ref goZmCageRoom);
        yield return new WaitForSeconds(3);
        // The still is only hidden, not destroyed; sc_Outside destroys it together with the scroll
        // still.
        goZmCageRoom.SetActive(false);
        AudioManager.instance._Play("bgm_op");
        setBottomObj("still/ZmUpJyoroEvent", ref goZmScrollJyorouBody);
        yield return new WaitForSeconds(6);
        // Talk 53 opens 9 s after the event starts, and input is released after it.
        ctrlTalk(53, true, true, false);
        setAllNotActive(false, 7000);
    }

    IEnumerator sc_KickBuddha()
    {
        // Three kicks with vibration, 0.47 + 0.47 + 0.5 = 1.44 s, with input held throughout.
        setAllNotActive(true, 7000);
        AudioManager.instance._Play("kick");
        startVibe(0.02f, 0.3f);
        yield return new WaitForSeconds(0.47f);
        AudioManager.instance._Play("kick");
        startVibe(0.02f, 0.3f);
        yield return new WaitForSeconds(0.47f);    
        AudioManager.instance._Play("kick");
        startVibe(0.02f, 0.3f);
        yield return new WaitForSeconds(0.5f);
        setAllNotActive(false, 7000);
    }

    IEnumerator sc_Outside()
    {
        // Swaps the opening music back to the bee loop and hides the talk window during a 1.8 s
        // fade out.
        AudioManager.instance._StopEffect("bgm_op", 1.0f);
		AudioManager.instance._Play("bee");
        setAllNotActive(true, 7000);
        setFooterShowActive(false);
        yield return new WaitForSeconds(2);
        GC_GameManager.goTalkCommon.SetActive(false);
        fadeInOut(false, 2, 0.0f, 5000, "Black");
        yield return new WaitForSeconds(1.8f);
        // Both event stills are destroyed while the screen is dark, then it fades back in over 1.8
        // s.
        destroyObj(goZmCageRoom);
        destroyObj(goZmScrollJyorouBody);
        fadeInOut(true, 2, 0.0f, 5000, "Black");
        yield return new WaitForSeconds(1.8f);
        // The talk UI, tap layer and footer return about 5.6 s after the start, and talk 70
        // follows.
        GC_GameManager.goTalkCommon.SetActive(true);
        GC_GameManager.goTap.SetActive(true);
        setFooterShowActive(true);
        setAllNotActive(false, 7000);
        ctrlTalk(70, true, true);
    }
}
