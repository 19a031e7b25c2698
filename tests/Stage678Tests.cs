/*
 * Plays stages 6, 7 and 8 from the title and checks the scene, clear record or ending flag each
 * route leaves. Stage saves the requested flags, starts the stage, waits through its opening and
 * zeroes the StgBase quiz chance. Go then runs each step in order, sending "talk" to Play.Talk and
 * everything else to Play.Do. Stage7ToQuestion and Stage8ToQuestion play the shared route up to
 * the final question. Each branch test builds a new Play through them and differs only in the
 * answer tapped and what follows it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	// Stages 6 to 8 played from the title with the talk button ("talk" presses it until the window closes).
	public class Stage678Tests
	{
		/// <summary>
		/// Unlike the ';' scripts in the stage 3 to 5 tests, each entry is one whole step with no
		/// repeat syntax; the same Play is returned for chaining.
		/// </summary>
		static Play Go(Play p, params string[] steps)
		{
			foreach (string strStep in steps)
			{
				if (strStep == "talk")
				{
					p.Talk();
				}
				else
				{
					p.Do(strStep);
				}
			}
			return p;
		}

		// Into stage N past its opening, with no surprise quiz on the way.
		static Play Stage(int iStage, params string[] clearedKeys)
		{
			Play p = new Play();
			foreach (string strKey in clearedKeys)
			{
				// Flags are saved before the start tap, so they are already in place when the
				// stage loads.
				PlayerPrefs.SetInt(strKey, 1);
			}
			p.Do("tap startStg " + iStage, "wait 12");
			// Zeroed only after the full 12 seconds; FindWithTag has to find the object tagged
			// SceneManager by then.
			GameObject.FindWithTag("SceneManager").GetComponent<StgBase>().fHappenQuizEvent = 0;
			return p;
		}

		// Stage 7 from the wall panel to the question in bg16.
		static Play Stage7ToQuestion()
		{
			Play p = Stage(7);
			// Steps are kept in played order: the hourinKeyTouch taps run two Left, four Right,
			// then six Left. Each ctrlItemChoice names a slot number along with the item expected
			// there, so reordering pickups changes which item a slot holds.
			return Go(p, "tap moveView 13", "tap setBgCollider WallPanelTouch", "tap setBgCollider WallPanelTouch", "tap setBgCollider WallPanelTouch",
				"tap setBgCollider WallPanelTouch", "tap setBgCollider WallPanelTouch", "wait 1", "talk", "tap ctrlGetItem item19", "talk",
				"tap moveView 9", "tap ctrlGetItem item21", "talk", "tap moveView 15", "tap ctrlItemChoice 2 item21", "tap setBgCollider WallPanelYarn", "talk",
				"tap moveView 1", "tap setBgCollider Prong", "talk", "tap ctrlItemChoice 1 item19", "tap setBgCollider ProngBase", "talk",
				"tap hourinKeyTouch Left", "tap hourinKeyTouch Left", "tap hourinKeyTouch Right", "tap hourinKeyTouch Right", "tap hourinKeyTouch Right",
				"tap hourinKeyTouch Right", "tap hourinKeyTouch Left", "tap hourinKeyTouch Left", "tap hourinKeyTouch Left", "tap hourinKeyTouch Left",
				"tap hourinKeyTouch Left", "tap hourinKeyTouch Left", "wait 7", "talk", "tap closeBgZoom", "tap ctrlGetItem item20", "talk",
				"tap ctrlItemChoice 1 item20", "tap ctrlItemChoice 1 item20", "tap item20DetailEvent", "wait 4", "talk", "tap destroyZmItem",
				"tap setBgCollider WallHole", "talk", "tap moveView 15", "tap setBgCollider WallInBg15", "wait 3", "talk",
				"tap setBgCollider WallDoorOpen", "wait 3", "tap setBgCollider NextBg16", "wait 3", "tap setBgCollider MagicSquare", "talk");
		}

		// Stage 8 from the collapse to the last question in bg7.
		static Play Stage8ToQuestion(params string[] clearedKeys)
		{
			Play p = Stage(8, clearedKeys);
			return Go(p, "talk", "tap moveView 13", "talk", "wait 4", "talk", "wait 3", "talk", "tap moveView 10", "tap ctrlGetItem item23", "talk",
				"tap moveView 13", "tap ctrlItemChoice 1 item23", "tap setBgCollider SpiderGirl", "talk", "tap moveView 5", "wait 5", "talk", "wait 3", "talk",
				"tap moveView 7", "tap setBgCollider LastEscape", "talk");
		}

		static bool AnswerThreeShown
		{
			// True only while the third answer object under LastQuestions(Clone) is shown.
			get { return Play.Shown("MiddleObj/LastQuestions(Clone)/3"); }
		}

		[Fact]
		public void Stage6FishingForTheEelThenTheMagicSquareClearsTheStage()
		{
			Play p = Stage(6);
			// The fishing rod is put together twice, once with item15 and once with item17. Each
			// time item16 is chosen twice in slot 2 and the other item in slot 3 before
			// changeFishingRod.
			Go(p, "tap moveView 7", "tap ctrlGetItem item12", "talk", "tap moveView 10", "tap setBgCollider BuddhaBox", "tap setBgCollider OpenBuddhaBoxDoor",
				"tap setBgCollider OpenBuddhaBoxDoor", "tap ctrlGetItem item13", "talk", "tap closeBgZoom",
				"tap moveView 9", "tap ctrlItemChoice 2 item13", "tap setBgCollider Light", "talk", "tap destroyZmItem",
				"tap moveView 11", "tap ctrlItemChoice 2 item13", "tap setBgCollider BuddhaNoHead", "talk", "tap ctrlItemChoice 1 item12",
				"tap setBgCollider BuddhaNoHead", "wait 2", "talk", "tap ctrlGetItem item14", "talk",
				"tap ctrlItemChoice 1 item14", "tap ctrlItemChoice 1 item14", "tap item14DetailEvent", "wait 3", "talk",
				"tap moveView 10", "tap setBgCollider Puddle", "tap setBgCollider Unagi", "talk", "wait 5", "talk", "tap closeBgZoom", "talk",
				"tap moveView 11", "tap ctrlGetItem item16", "talk", "tap moveView 6", "tap ctrlGetItem item15", "talk",
				"tap ctrlItemChoice 2 item16", "tap ctrlItemChoice 2 item16", "tap ctrlItemChoice 3 item15", "tap changeFishingRod", "talk",
				"tap moveView 3", "tap ctrlGetItem item17", "talk",
				"tap ctrlItemChoice 2 item16", "tap ctrlItemChoice 2 item16", "tap ctrlItemChoice 3 item17", "tap changeFishingRod", "talk", "tap destroyZmItem",
				"tap moveView 10", "tap setBgCollider Puddle", "tap ctrlItemChoice 2 item16", "tap setBgCollider Unagi", "talk", "wait 6", "talk", "wait 2", "talk",
				"wait 4", "talk", "wait 1", "tap destroyZmItem", "talk", "wait 6", "talk", "wait 2", "talk", "wait 8", "talk", "wait 1", "tap destroyZmItem", "talk",
				"wait 1", "talk", "tap destroyZmItem", "tap closeBgZoom",
				"tap ctrlItemChoice 2 item18", "tap setBgCollider SpiderGirl", "talk", "tap moveView 9", "tap moveView 12", "wait 2",
				"tap setBgCollider BigDoor", "talk", "wait 6", "talk", "tap moveView 13", "tap moveView 14", "wait 1",
				"tap ctrlItemChoice 1 item14", "tap setBgCollider MagicSquare", "wait 15", "talk", "wait 5");
			Assert.Equal("Result", p.Scene);
			Assert.Equal(6, PPManager.instance.iClearStgNum);
			// One character per stage from index 0; of the seven, only index 5, stage 6, reads
			// '1'.
			Assert.Equal("0000010", PlayerPrefs.GetString("StageCreared"));
		}

		[Fact]
		public void Stage7AnswerThreeTiesTheRopeAndClearsTheStage()
		{
			Play p = Go(Stage7ToQuestion(), "tap answerQuestion 3", "wait 6", "tap ctrlItemChoice 1 item20", "tap setBgCollider MagicSquare", "wait 10",
				"tap setBgCollider Rope", "talk", "tap setBgCollider Rope", "wait 12", "talk", "wait 5");
			Assert.Equal("Result", p.Scene);
			Assert.Equal(7, PPManager.instance.iClearStgNum);
		}

		[Fact]
		public void Stage7AnswerOneIsBadEnd1()
		{
			// The trailing waits give the ending time to reach the GameOver scene.
			Play p = Go(Stage7ToQuestion(), "tap answerQuestion 1", "wait 6", "talk", "tap setBgCollider Rope", "talk", "tap ctrlItemChoice 2 item22",
				"tap setBgCollider SpiderGirl", "talk", "tap ctrlItemChoice 1 item20", "tap setBgCollider MagicSquare", "wait 14", "talk",
				"tap moveView 6", "tap setBgCollider SpidersWeb", "talk", "wait 11", "talk", "wait 6", "wait 2.5");
			Assert.Equal("GameOver", p.Scene);
			Assert.Equal(1, PlayerPrefs.GetInt("ClearBadEnd1"));
			Assert.True(Play.Shown("goBadEndLogo1"));
		}

		[Fact]
		public void Stage7AnswerTwoIsBadEnd2()
		{
			Play p = Go(Stage7ToQuestion(), "tap answerQuestion 2", "wait 6", "talk", "tap setBgCollider SpiderGirl", "talk", "tap moveView 12", "wait 3", "talk",
				"tap moveView 1", "wait 3", "tap setBgCollider UpCol", "talk", "tap moveView 6", "tap setBgCollider SpidersWeb", "talk", "wait 9", "wait 2.5");
			Assert.Equal("GameOver", p.Scene);
			Assert.Equal(1, PlayerPrefs.GetInt("ClearBadEnd2"));
			Assert.True(Play.Shown("goBadEndLogo2"));
		}

		[Fact]
		public void Stage8AnswerOneIsBadEnd3WithoutTheThirdAnswer()
		{
			Play p = Stage8ToQuestion();
			// Without the ending flags saved beforehand, the third answer is not offered.
			Assert.False(AnswerThreeShown);
			Go(p, "tap answerQuestion 1", "wait 6", "talk", "wait 2", "talk", "wait 6", "wait 2.5");
			Assert.Equal("GameOver", p.Scene);
			Assert.Equal(1, PlayerPrefs.GetInt("ClearBadEnd3"));
			Assert.True(Play.Shown("goBadEndLogo3"));
		}

		[Fact]
		public void Stage8AnswerTwoIsTheNormalEndThenTitle()
		{
			// The normal end sets ClearNormalEnd to 1, and goToTitle returns to Title after six
			// seconds.
			Play p = Go(Stage8ToQuestion(), "tap answerQuestion 2", "wait 6", "talk", "wait 27", "talk", "wait 4", "talk", "wait 5");
			Assert.Contains("show still/NormalEnd", p.Lines);
			Assert.Equal(1, PlayerPrefs.GetInt("ClearNormalEnd"));
			p.Do("tap goToTitle", "wait 6");
			Assert.Equal("Title", p.Scene);
		}

		[Fact]
		public void Stage8AnswerThreeAfterEveryOtherEndRunsTheCredits()
		{
			// All four earlier ending flags are saved before the stage starts, and with them the
			// third answer is shown.
			Play p = Stage8ToQuestion("ClearBadEnd1", "ClearBadEnd2", "ClearBadEnd3", "ClearNormalEnd");
			Assert.True(AnswerThreeShown);
			Go(p, "tap answerQuestion 3", "wait 6", "talk", "wait 3", "talk", "wait 8", "talk", "wait 5");
			GameObject roll = GameObject.FindWithTag("StaffRoll");
			// The backgrounds and logos come in one by one as the credits roll.
			Assert.Equal(new[] { "goBg1" }, new[] { "goBg1", "goBg2", "goBg3", "goBg4" }.Where(b => roll.transform.FindChild(b).gameObject.activeSelf));
			Assert.False(Play.Shown("MiddleObj/TrueEndLogo") || Play.Shown("MiddleObj/TELVOVOLogo"));
			Assert.Equal(1, PlayerPrefs.GetInt("ClearTrueEnd"));
			Assert.Equal(1, PlayerPrefs.GetInt("FirstTrueEnd"));
			// Clear comes before each credits step, so the Contains checks see only what that step
			// produced.
			p.Clear().Do("tap StaffRoll(Clone):screenComp", "wait 95");
			Assert.Contains("show common/comped", p.Lines);
			Assert.True(Play.Shown("MiddleObj/TrueEndLogo"));
			Assert.False(Play.Shown("MiddleObj/TELVOVOLogo"));
			// actBgTweenPos is tapped directly on the StaffRoll instance and given 43 seconds,
			// after which the Review popup and the title button are expected.
			p.Clear().Do("tap StaffRoll(Clone):actBgTweenPos", "wait 43");
			Assert.Contains("sound kawa", p.Lines);
			Assert.Contains("show common/Review", p.Lines);
			Assert.True(roll.transform.FindChild("goTitleBtn").gameObject.activeSelf);
			p.Do("tap goToTitle", "wait 6");
			Assert.Equal("Title", p.Scene);
		}
	}
}
