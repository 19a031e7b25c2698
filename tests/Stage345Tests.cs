/*
 * Plays stages 3 to 5 through the Play harness and checks the scene, saved PlayerPrefs, talk label
 * and inventory state that result. Stage starts a stage from the title and sets the StgBase quiz
 * chance between its two waits. Run turns a compact ';'-separated step language into Play.Do
 * calls, reading live components to choose what to tap. AssertCleared checks the Result scene and
 * the saved clear records. Comp finds components by object name on every call, so each lookup sees
 * the scene as it is at that moment.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class Stage345Tests
	{
		// From the title's stage select into stage N, past the stage title; quizzes only when asked,
		// an int pref (e.g. ClearNormalEnd, which brings the butterflies) saved as 1 first.
		static Play Stage(int iStage, float fQuiz = 0f, string strPref = null)
		{
			Play p = new Play();
			if (strPref != null)
			{
				// Written before the start tap, so the value is already saved when the stage
				// begins.
				PlayerPrefs.SetInt(strPref, 1);
			}
			p.Do("tap startStg " + iStage, "wait 2.5");
			// Set between the two waits: First throws if no object named SceneManager exists yet,
			// and the value is in place before the remaining 12 seconds run.
			Comp<StgBase>("SceneManager").fHappenQuizEvent = fQuiz;
			return p.Do("wait 12");
		}

		static T Comp<T>(string strName) where T : Component
		{
			return Engine.AllObjects().First(o => o.name == strName).GetComponent<T>();
		}

		static string TalkText
		{
			get { return Comp<UILabel>("FullLabel").text; }
		}

		// Steps, ';' between: "talk" presses the talk button until the window closes (waiting while
		// a mask lies over it; the button's resting depth is 102, as setEndTalk leaves it), "mv a b…" moves by the footer arrows (typed for links the prefabs
		// hold), "sel n" presses the icon of inventory slot n, "get item", "bg collider [arg]" and
		// other words are typed as taps; "wait s"; "×n" after a step repeats it.
		static Play Run(Play p, string strSteps)
		{
			foreach (string strRaw in strSteps.Split(';').Select(s => s.Trim()))
			{
				// A '×' suffix repeats the step: "get item3×5" splits into "get item3" and "5", so
				// the pickup runs five times; int.Parse throws on a count that is not a number.
				string[] parts = strRaw.Split('×');
				for (int n = parts.Length > 1 ? int.Parse(parts[1]) : 1; n > 0; n--)
				{
					// At most two parts, the first word and all the rest: "bg Bee 1" gives "bg"
					// and "Bee 1", which becomes "tap setBgCollider Bee 1".
					string[] w = parts[0].Trim().Split(' ', 2);
					switch (w[0])
					{
						case "talk":
							GameManager gm = Comp<GameManager>("SceneManager");
							// Each pass waits at least one second, and the 400-pass cap ends the
							// loop even if the button never goes away.
							for (int i = 0; i < 400 && Play.Shown("goTalkCommon/Tap"); i++)
							{
								// Worked case: mask depth 110 and button depth 90 give 110 >
								// max(90, 102) = 102, so the step only waits; a mask depth of 100
								// is not above 102, so the button is tapped.
								bool bMasked = gm.goMask.activeInHierarchy && gm.uisMask.depth > System.Math.Max(gm.uisTap.depth, 102);
								p.Do(bMasked ? "wait 0.5" : "tap Tap:OnClick", "wait 1");
							}
							break;
						case "mv":
							foreach (string strBg in w[1].Split(' '))
							{
								// Left is tried before Right; a footer button is used only when it
								// is shown and its first argument names the target, otherwise
								// moveView is tapped with the target; "mv 4 5" moves to 4, then to
								// 5.
								string strBtn = new[] { "Left", "Right" }.FirstOrDefault(b => Play.Shown("goFooterBtn/" + b) && Comp<BtnMng>(b).strArrArg[0] == strBg);
								p.Do(strBtn != null ? "tap " + strBtn + ":OnClick" : "tap moveView " + strBg, "wait 1");
							}
							break;
						case "sel":
							// Slots are counted from 1 in the steps but icons from 0: "sel 2" taps
							// goArrItemIcon1.
							p.Do("tap goArrItemIcon" + (int.Parse(w[1]) - 1) + ":OnClick", "wait 1");
							break;
						case "get":
							p.Do("tap ctrlGetItem " + w[1], "wait 1");
							break;
						case "bg":
							p.Do("tap setBgCollider " + w[1], "wait 1");
							break;
						case "wait":
							p.Do(parts[0]);
							break;
						default:
							p.Do("tap " + parts[0], "wait 1");
							break;
					}
				}
			}
			return p;
		}

		static void AssertCleared(Play p, int iStage)
		{
			Assert.Equal("Result", p.Scene);
			Assert.Equal(iStage, PPManager.instance.iClearStgNum);
			// StageCreared holds one character per stage, indexed from 0: stage 3 is checked at
			// index 2.
			Assert.Equal('1', PlayerPrefs.GetString("StageCreared")[iStage - 1]);
		}

		[Fact]
		public void Stage3RodWaterBowlBeesKnifeRopeCageWebBeesToResult()
		{
			Play p = Run(Stage(3), "talk; mv 4; get item1; talk; mv 3; bg Water; talk; mv 4 5; sel 2; bg Cage; talk;"
				+ "mv 4 3 2; get item2; talk; mv 3; sel 2; bg Water; talk; mv 4 5; sel 2; bg Cage; talk;"
				+ "mv 4 3; sel 2; bg Water; talk; mv 4 5; sel 2; bg Cage; talk; wait 4; talk;"
				+ "mv 6 1; get item3×5; talk; mv 6 5; sel 2; bg Rope; talk; wait 3; bg Cage; wait 4;"
				+ "bg CageUnder; talk; wait 10; talk; wait 7; talk; mv 6; sel 1; bg SpidersWeb; talk;"
				+ "mv 5; sel 1; bg Bee 1; talk; sel 1; bg Bee 2; talk; sel 1; bg Bee 3; talk; wait 6");
			AssertCleared(p, 3);
		}

		[Fact]
		public void Stage4WebMatchLakeStoryBridgeStonesGoldBarMagicSquareToResult()
		{
			Play p = Run(Stage(4), "talk; mv 6; bg SpidersWeb; talk; mv 5; bg BuddhaBreak; talk; mv 6; sel 1; bg SpidersWeb; talk; wait 4;"
				+ "bg UndergroundLake; talk; wait 1; bg Story1; talk; wait 8; mv 6; get item6; talk; mv 7 8 1; sel 1; bg Plate; talk;"
				+ "mv 8 7; sel 1; bg SandBank; wait 2; talk; bg SandBank; changeStoneBtn 1; changeStoneBtn 2; changeStoneBtn 4; changeStoneBtn 6;"
				+ "closeBgZoom; bg GoldBar; talk; sel 1; sel 1; item8DetailEvent; wait 3; talk;"
				+ "mv 8; bg DarkShadow; talk; wait 4; sel 1; bg MagicSquare; talk; wait 13; talk; wait 6");
			AssertCleared(p, 4);
		}

		[Fact]
		public void Stage5ChipsRopeMemoDoorKeyGoldBarMagicSquareToResult()
		{
			Play p = Run(Stage(5), "talk; mv 1 2; get item9; talk; sel 1; sel 1; item9DetailEvent; talk; wait 6; talk;"
				+ "mv 3 4; bg Door; talk; wait 5; talk; get item10; talk; bg Door;"
				+ "doorKeyTouch 0 Right; doorKeyTouch 1 Left; doorKeyTouch 2 Left; doorKeyTouch 3 Right; doorKeyTouch 4 Right; closeBgZoom;"
				+ "bg Door; wait 2; talk; moveNext:OnClick; talk; wait 2; talk; wait 9; talk;"
				+ "mv 10; bg Panel×5; talk; bg BuddhaBox; talk; bg OpenBuddhaBoxDoor×2; get item11; talk; closeBgZoom;"
				+ "sel 2; sel 2; item11DetailEvent; wait 3; talk; mv 9 4 3; sel 2; bg MagicSquare; talk; wait 15; talk; wait 6");
			AssertCleared(p, 5);
		}

		[Fact]
		public void ItemsPickUpSelectSelectAnotherZoomCloseUseAndFillTheBowl()
		{
			Play p = Run(Stage(3), "talk; mv 4").Clear();
			ItemManager im = Comp<ItemManager>("SceneManager");
			Run(p, "get item1");
			Assert.Contains("show ItemZm/item1", p.Lines);
			Assert.Equal("Stg3 95", TalkText);
			Assert.Equal("itemicon_item1", Comp<UISprite>("goArrItemIcon0").spriteName);
			Run(p, "talk; mv 3; bg Water; talk; sel 1");
			Assert.True(Play.Shown("goArrItemSelectBg0"));
			Run(p, "sel 2");
			Assert.False(Play.Shown("goArrItemSelectBg0"));
			Assert.True(Play.Shown("goArrItemSelectBg1"));
			// A second press on the slot that is already selected zooms its item: the zoomed name
			// becomes item4 and the talk button is hidden.
			Run(p, "sel 2");
			Assert.Equal("item4", im.sCorrentZmUpItem);
			Assert.True(im.goZmItem);
			Assert.Equal("Stg3 4", TalkText);
			Assert.False(Play.Shown("goTalkCommon/Tap"));
			Run(p, "destroyZmItem");
			Assert.False(im.goZmItem);
			Assert.False(Comp<GameManager>("SceneManager").bZmItem);
			Run(p, "mv 4 5; sel 2; bg Cage");
			Assert.Equal("Stg3 5", TalkText);
			Assert.False(im.chkTargetItemHave("item4"));
			Assert.False(Play.Shown("goArrItemIcon1"));
			Run(p, "talk; mv 4 3 2; get item2; talk; mv 3; sel 2; bg Water");
			Assert.Equal("Stg3 11", TalkText);
			Assert.Equal("itemicon_item2_2", Comp<UISprite>("goArrItemIcon1").spriteName);
		}

		[Fact]
		public void QuizLabelsFromTheTableRightEndsItWrongCostsPowerNumberCyclesAndIsSaved()
		{
			Play p = Stage(4, 1f);
			// Written after the stage has started; once the quiz has shown, the saved number reads
			// 1, going round from 19.
			PlayerPrefs.SetInt("NowQuizNo", 19);
			Run(p, "talk; mv 6; wait 7");
			Assert.Equal("question 1", TalkText);
			Run(p, "talk");
			Transform tButtons = Engine.AllObjects().First(o => o.name == "QuizEvent(Clone)").transform.FindChild("QuizSelectScene");
			Assert.True(tButtons.gameObject.activeInHierarchy);
			Assert.Equal("question 4", tButtons.FindChild("1/Label").GetComponent<UILabel>().text);
			Assert.Equal("question 9", tButtons.FindChild("2/Label").GetComponent<UILabel>().text);
			Assert.Equal(1, PlayerPrefs.GetInt("NowQuizNo"));
			p.Clear();
			Run(p, "selectAnswer 1; wait 2");
			Assert.Equal("question 5", TalkText);
			Run(p, "talk; wait 3");
			Assert.Contains("show Common/GalleryOpen", p.Lines);
			UISprite gauge = Comp<UISprite>("uisHpGauge");
			// Both gauge checks compare fillAmount to four decimal places; this one follows a
			// right answer, the later one a wrong answer.
			Assert.Equal(0.998f, gauge.fillAmount, 4);
			Run(p, "mv 5; wait 7; talk");
			Assert.Equal("question 12", TalkText);
			Run(p, "talk; selectAnswer 2; wait 2");
			Assert.Equal("question 21", TalkText);
			Run(p, "talk; wait 4");
			Assert.Equal(0.55f, gauge.fillAmount, 4);
			Assert.Equal(2, PlayerPrefs.GetInt("NowQuizNo"));
			// CompQuiz holds 19 characters; after the two quizzes the first two are '1'.
			Assert.Equal("1100000000000000000", PlayerPrefs.GetString("CompQuiz"));
			Assert.True(Play.Shown("goFooterBtn"));
		}

		[Fact]
		public void ButterflySavedGalleryTalkHiddenNoticeOnlyWhenDue()
		{
			Play p = Run(Stage(3, 0f, "ClearNormalEnd"), "talk; mv 6");
			GameObject goButterfly = Engine.AllObjects().First(o => o.name == "Butterfly_3");
			Assert.True(goButterfly.activeInHierarchy);
			Run(p, "ctrlGetButterfly 3");
			// Butterfry holds 14 characters, one per butterfly counted from 0: butterfly 3 sets
			// index 2, and butterfly 4 below sets index 3.
			Assert.Equal("00100000000000", PlayerPrefs.GetString("Butterfry"));
			Assert.Equal("Gallery 67", TalkText);
			Run(p, "talk; wait 3");
			Assert.False(goButterfly.activeInHierarchy);
			Assert.Contains("show Common/GalleryOpen", p.Lines);
			Assert.Equal(1, PlayerPrefs.GetInt("ButterfryCompView"));
			Run(p, "mv 1 2; ctrlGetButterfly 4").Clear();
			Run(p, "talk; wait 3");
			Assert.Equal("00110000000000", PlayerPrefs.GetString("Butterfry"));
			Assert.DoesNotContain("show Common/GalleryOpen", p.Lines);
			Assert.False(Engine.AllObjects().First(o => o.name == "Butterfly_4").activeInHierarchy);
		}

		[Fact]
		public void DoorKeyTurnedBackMidwayStopsOnTheMiddleSlot()
		{
			// Built from a bare GameObject rather than a stage; the waits between rightMove and
			// leftMove turn the key back while it is still moving.
			Play p = new Play();
			GameObject goKey = new GameObject("Key");
			goKey.AddComponent<TweenPosition>();
			DoorKeyMoveManager key = goKey.AddComponent<DoorKeyMoveManager>();
			p.Do("wait 1.1");
			key.rightMove();
			p.Do("wait 0.3");
			key.leftMove();
			p.Do("wait 1.5");
			Assert.Equal(0f, goKey.transform.localPosition.x, 3);
		}

		[Fact]
		public void UsingAnItemShiftsTheLaterSlotsAndTheirSelection()
		{
			Play p = Run(Stage(3), "talk");
			ItemManager im = Comp<ItemManager>("SceneManager");
			// Slots fill in pickup order, item1, item4, item2, so "sel 3" selects item2.
			im.getItemCommon("item1");
			im.getItemCommon("item4");
			im.getItemCommon("item2");
			Run(p, "sel 3");
			// Removing item1 shifts the later slots down one: item2 moves to icon index 1,
			// reported as slot 2 by chkTargetItemNum (0 for an item not held), and its selection
			// background moves with it.
			im.costItemCommon("item1");
			Assert.Equal(2, im.chkTargetItemNum("item2"));
			Assert.Equal(0, im.chkTargetItemNum("item1"));
			Assert.Equal("itemicon_item2", Comp<UISprite>("goArrItemIcon1").spriteName);
			Assert.False(Play.Shown("goArrItemIcon2"));
			Assert.True(Play.Shown("goArrItemSelectBg1"));
			Assert.False(Play.Shown("goArrItemSelectBg2"));
			Assert.True(im.chkTargetItemChoice("item2"));
			Run(p, "sel 2");
			Assert.Equal("item2", im.sCorrentZmUpItem);
			Assert.Equal("Stg3 10", TalkText);
		}
	}
}
