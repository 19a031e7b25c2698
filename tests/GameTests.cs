/*
 * Plays the game through Play's typed taps and simulated waits, and checks what the scenes show
 * and store. The tests cover stage openings and talks, stage 2's checkpoints, typing and paced
 * talk rows, the skip button, moving and power, the menu, game over, and the Result and GameOver
 * screens. Each test boots a new Play with its own save folder. The helpers find objects by name
 * in Engine.AllObjects and read the talk window through its FullLabel.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class GameTests
	{
		// From the title's stage select into stage N, past the opening.
		static Play Stage(int iStage, float fOpening = 14f)
		{
			// The 2.5-second wait follows the tap and comes before the opening wait. For example,
			// Stage(2, 12.7f) stops 15.2 seconds after tapping the stage.
			return new Play().Do("tap startStg " + iStage, "wait 2.5", "wait " + fOpening);
		}

		static T Comp<T>(string strName) where T : Component
		{
			// First throws if no object has the name. GetComponent on a placeholder object adds
			// the component instead of giving null.
			return Engine.AllObjects().First(o => o.name == strName).GetComponent<T>();
		}

		static string TalkText
		{
			get { return Comp<UILabel>("FullLabel").text; }
		}

		[Fact]
		public void Stage1OpeningTalkClearsTheStage()
		{
			Play p = Stage(1, 0f);
			// With no opening wait, only 2.5 seconds have passed, so the talk window is not up
			// yet. Eight seconds later it shows the first line.
			Assert.False(Play.Shown("goTalkCommon"));
			p.Do("wait 8");
			Assert.Equal("Stg1 1", TalkText);
			p.Talk().Do("wait 6");
			Assert.Equal("Result", p.Scene);
			Assert.Equal(1, PlayerPrefs.GetInt("ClearStgNum"));
			Assert.Equal("1000000", PlayerPrefs.GetString("StageCreared"));
		}

		[Fact]
		public void Stage2CheckPointsInAnyOrderThenTheBuddha()
		{
			Play p = Stage(2, 0f).TapAsTalkOpens().Talk();
			// After each tap, the test waits one second and then reads through any talk the tap
			// opened, before the next checkpoint.
			foreach (string strCheck in new[] { "moveView 5", "setBgCollider Buddha", "setBgCollider Cage", "moveView 6", "setBgCollider SpidersWeb",
				"moveView 1", "setBgCollider UpCol", "moveView 3", "setBgCollider Water", "moveView 4", "setBgCollider Door", "moveView 5" })
			{
				p.Do("tap " + strCheck, "wait 1").Talk();
			}
			// The Buddha and then the Cage, tapped once every checkpoint above is done, end the
			// stage in Result.
			p.Do("tap setBgCollider Buddha", "wait 3").Talk().Do("tap setBgCollider Cage", "wait 1").Talk().Do("wait 6");
			Assert.Equal("Result", p.Scene);
			Assert.Equal(2, PPManager.instance.iClearStgNum);
		}

		[Fact]
		public void TalkTypesTapFinishesItAndEndClosesTheWindow()
		{
			Play p = Stage(2, 12.7f);
			string strPart = TalkText;
			// The argument order means the full line "Stg2 1" must start with the label's text. At
			// 12.7 seconds the typer has typed only part of the line.
			Assert.StartsWith(strPart, "Stg2 1");
			Assert.NotEqual("Stg2 1", strPart);
			p.Do("tap Tap:OnClick", "wait 0.3");
			Assert.Equal("Stg2 1", TalkText);
			p.Do("wait 1", "tap Tap:OnClick", "wait 1");
			Assert.Equal("Stg2 2", TalkText);
			// Once the talk closes, a look prints no FullLabel line at all.
			Assert.DoesNotContain(p.Talk().Clear().Do("look").Lines, l => l.StartsWith("label FullLabel"));
		}

		[Fact]
		public void AutoRowWaitsWithItsTextHiddenThenShowsIt()
		{
			Play p = Stage(2);
			StgBase stg = Comp<StgBase>("SceneManager");
			// These cells set talk row 2 to 1 and 0.5 in columns 9 and 10. The asserts below show
			// the effect: the typer is still hidden 0.5 seconds after the tap and shows "Stg2 2"
			// by 2.5 seconds.
			stg.strStgLoadText[2, 9] = "1";
			stg.strStgLoadText[2, 10] = "0.5";
			p.Do("tap Tap:OnClick", "wait 0.5");
			Assert.False(Play.Shown("TyperManager"));
			p.Do("wait 2");
			Assert.True(Play.Shown("TyperManager"));
			Assert.Equal("Stg2 2", TalkText);
		}

		[Fact]
		public void SkipButtonOnlyForSkipBuyers()
		{
			Play p = Stage(1, 9f);
			Assert.False(Play.Shown("goSkip"));
			// The flag only counts after a reboot. So the next Play boots again on the same save
			// folder, and the skip button shows 11 seconds after the stage tap.
			PlayerPrefs.SetString("skipactive", "1");
			p = new Play(strDataPath: p.DataPath).Do("tap startStg 1", "wait 11");
			Assert.True(Play.Shown("goSkip"));
			p.Do("tap ctrlSkip", "wait 6");
			Assert.Equal("Result", p.Scene);
		}

		[Fact]
		public void MovingChangesTheBackgroundDrainsPowerAndRebindsTheFooter()
		{
			Play p = Stage(2).Talk();
			UISprite gauge = Comp<UISprite>("uisHpGauge");
			p.Clear().Do("tap moveView 2", "wait 1");
			Assert.Contains("show Bg/2", p.Lines);
			// One move leaves the power gauge at 0.998, compared to four decimal places.
			Assert.Equal(0.998f, gauge.fillAmount, 4);
			BtnMng left = Comp<BtnMng>("Left");
			BtnMng right = Comp<BtnMng>("Right");
			// From view 2, the footer's Left and Right buttons are rebound to move to views 1 and
			// 3. Tapping Right therefore shows background 3.
			Assert.Equal(new[] { "moveView", "1", "moveView", "3" }, new[] { left.strFuncName, left.strArrArg[0], right.strFuncName, right.strArrArg[0] });
			p.Clear().Do("tap Right:OnClick", "wait 1");
			Assert.Contains("show Bg/3", p.Lines);
		}

		[Fact]
		public void MenuHelpAndBackToTitleFromAStage()
		{
			Play p = Stage(2).Talk();
			p.Clear().Do("tap setMenuPopUp", "tap showHelp");
			Assert.Contains("show Common/menuPopUp", p.Lines);
			Assert.Contains("show Common/Help", p.Lines);
			p.Do("tap closeHelp", "tap closeMenuPopUp");
			Assert.False(Play.Shown("goOverRay"));
			p.Do("tap goToTitleFromMenu", "wait 2.5");
			Assert.Equal("Title", p.Scene);
		}

		[Fact]
		public void PowerAtZeroGivesTheGameOverTalkThenGameOver()
		{
			Play p = Stage(2).Talk();
			// Each setDownPower takes off 0.5 (see ShopAdsSocialTests), so two taps from a full
			// gauge reach zero.
			p.Clear().Do("tap setDownPower", "tap setDownPower", "wait 3");
			Assert.Contains("show Effect/JyoroStand", p.Lines);
			Assert.Equal("common 13", TalkText);
			p.Talk().Do("wait 4");
			Assert.Contains("show Effect/KilledBySpider", p.Lines);
			Assert.Equal("GameOver", p.Scene);
			Assert.True(Play.Shown("goGameOverLogo"));
		}

		[Theory]
		[InlineData(2, "Game")]
		[InlineData(8, "Title")]
		public void ResultGoesToTheNextStageOrBackToTitleAfterStage8(int iStage, string strScene)
		{
			Play p = new Play();
			// Result reads this stage number. Stage 2 goes on to Game, while stage 8 returns to
			// Title, and the number goes up by one in both cases.
			AppManager.instance.iChallengeStgNum = iStage;
			p.Do("tap AppManager:setMoveScene Result", "wait 3");
			Assert.True(Play.Shown("goClearLogo"));
			Assert.False(Play.Shown("goBtn"));
			p.Do("wait 2", "tap touchAvailable", "tap nextStage Game", "wait 4");
			Assert.Equal(strScene, p.Scene);
			Assert.Equal(iStage + 1, AppManager.instance.iChallengeStgNum);
		}

		[Fact]
		public void GameOverShowsTheLogoOfItsEndAndGoesBackToTitle()
		{
			Play p = new Play();
			// Ending 2 shows its own logo instead of the plain game-over logo, and the number is
			// reset to 0 once the scene has read it.
			AppManager.instance.iGameOverNo = 2;
			p.Do("tap AppManager:setMoveScene GameOver", "wait 2.5");
			Assert.True(Play.Shown("goBadEndLogo2"));
			Assert.False(Play.Shown("goGameOverLogo"));
			Assert.Equal(0, AppManager.instance.iGameOverNo);
			p.Do("tap goToTitle", "wait 4");
			Assert.Equal("Title", p.Scene);
		}
	}
}
