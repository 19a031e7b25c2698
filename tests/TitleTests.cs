/*
 * Checks the title scene: its start state, continue and stage select, popups, scene-changing
 * buttons, gallery notices, debug progress tools and saved progress. Several tests rebuild Play
 * with strDataPath set to the previous run's DataPath, so the new run starts from the prefs the
 * earlier one wrote.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class TitleTests
	{
		[Fact]
		public void StartShowsTheTitleWithMusicAndBanners()
		{
			Play p = new Play();
			Assert.Equal("Title", p.Scene);
			Assert.Contains("sound bgm2", p.Lines);
			Assert.Contains("ad banner 1 on", p.Lines);
			Assert.False(AppManager.instance.bkakinNoAd);
			Assert.False(AppManager.instance.bkakinSkipBtn);
		}

		[Fact]
		public void ContinueGoesThroughLoadToTheNextStage()
		{
			Play p = new Play();
			// With two stages cleared, continuing goes through the Load scene to stage 3.
			PPManager.instance.setPP("ClearStgNum", 2);
			p.Do("tap startGame Game", "wait 2.5");
			Assert.Contains("scene Load", p.Lines);
			Assert.Equal("Game", p.Scene);
			Assert.Equal(3, AppManager.instance.iChallengeStgNum);
		}

		[Fact]
		public void StageSelectSwapsMusicShowsLocksAndStartsTheStage()
		{
			Play p = new Play();
			PPManager.instance.setPP("ClearStgNum", 2);
			p.Clear().Do("tap setStgSelectPopUp", "look");
			Assert.Contains("sound stagebgm", p.Lines);
			// Keeps the stage numbers 1 to 8 whose lock sprite was reported; with two cleared,
			// stage 3 is open and 4 to 8 stay locked.
			Assert.Equal(new[] { 4, 5, 6, 7, 8 }, Enumerable.Range(1, 8).Where(i => p.Lines.Contains("sprite Lock" + i)));
			p.Clear().Do("tap closeStgSelectPopUp");
			Assert.Contains("sound bgm2", p.Lines);
			p.Do("tap setStgSelectPopUp", "tap startStg 3", "wait 2.5");
			Assert.Equal("Game", p.Scene);
			Assert.Equal(3, AppManager.instance.iChallengeStgNum);
		}

		[Fact]
		public void MenuHelpAndUpsellOpenAndClose()
		{
			// With seed 18, the kakinCM upsell and its overlay are expected to be up after 1.5
			// seconds.
			Play p = new Play(iSeed: 18);
			p.Do("wait 1.5");
			Assert.Contains("show Common/kakinCM", p.Lines);
			Assert.True(Play.Shown("goOverlay"));
			p.Do("tap closeKakinCM");
			Assert.False(Play.Shown("goOverlay"));
			// Closing removes the popup's clone entirely, not just its overlay.
			Assert.DoesNotContain(Engine.AllObjects(), o => o.name == "kakinCM(Clone)");
			GameObject menu = Engine.AllObjects().First(o => o.name == "goMenuPopUp");
			p.Do("tap setMenuPopUp");
			Assert.True(menu.activeSelf);
			p.Do("tap closePopUp");
			Assert.False(menu.activeSelf);
			p.Clear().Do("tap showHelp");
			Assert.Contains("show Common/Help", p.Lines);
			p.Do("tap closeHelp");
			Assert.DoesNotContain(Engine.AllObjects(), o => o.name == "Help(Clone)");
		}

		[Theory]
		[InlineData("gotoClothChange", "ChangeClothes")]
		[InlineData("gotoCompConfirm", "CompButterfly")]
		public void OutfitAndCompletionButtonsChangeScene(string strHandler, string strScene)
		{
			Play p = new Play();
			p.Do("tap " + strHandler, "wait 2.5");
			Assert.Equal(strScene, p.Scene);
		}

		[Fact]
		public void GalleryNoticesFollowTheSavedProgress()
		{
			Play p = new Play();
			p.Clear().Do("tap touchAvailable");
			Assert.DoesNotContain("show Common/GalleryOpen", p.Lines);
			// Nineteen characters with only the first one '1': the new run on the same DataPath
			// shows GalleryOpen and records QuizCompView 1. All nineteen set to '1' then shows
			// AllCompleted and records 2.
			PlayerPrefs.SetString("CompQuiz", "1" + new string('0', 18));
			p = new Play(strDataPath: p.DataPath);
			p.Clear().Do("tap touchAvailable", "wait 3");
			Assert.Contains("show Common/GalleryOpen", p.Lines);
			Assert.DoesNotContain("show Common/AllCompleted", p.Lines);
			Assert.Equal(1, PlayerPrefs.GetInt("QuizCompView"));
			PlayerPrefs.SetString("CompQuiz", new string('1', 19));
			p = new Play(strDataPath: p.DataPath);
			p.Clear().Do("tap touchAvailable", "wait 3");
			Assert.Contains("show Common/AllCompleted", p.Lines);
			Assert.Equal(2, PlayerPrefs.GetInt("QuizCompView"));
		}

		[Fact]
		public void DebugToolsSetAndResetProgress()
		{
			Play p = new Play();
			p.Do("tap QuizTest:OnClick");
			Assert.True(AppManager.instance.bDebugQuizMode);
			p.Do("tap QuizTest:OnClick");
			Assert.False(AppManager.instance.bDebugQuizMode);
			// debugSetComp marks stage 7 cleared, both ends and the allactive purchase. resetKakin
			// empties the purchase, and debugResetAll zeroes progress and deletes the
			// ClearNormalEnd key.
			p.Do("tap debugSetComp");
			Assert.Equal(7, PPManager.instance.iClearStgNum);
			Assert.Equal(1, PlayerPrefs.GetInt("ClearNormalEnd"));
			Assert.Equal(1, PlayerPrefs.GetInt("ClearTrueEnd"));
			Assert.Equal("1", PPManager.instance.getPPPurchase("allactive"));
			p.Do("tap resetKakin");
			Assert.Equal("", PPManager.instance.getPPPurchase("allactive"));
			p.Do("tap debugResetAll");
			Assert.Equal(0, PPManager.instance.iClearStgNum);
			Assert.False(PlayerPrefs.HasKey("ClearNormalEnd"));
			p.Do("tap debugSetNormalEndClear");
			Assert.Equal(7, PlayerPrefs.GetInt("ClearStgNum"));
			Assert.Equal(1, PlayerPrefs.GetInt("ClearNormalEnd"));
		}

		[Theory]
		[InlineData("1", "NormalEnd1")]
		[InlineData("2", "NormalEnd2")]
		[InlineData("3", "BadEnd")]
		public void DebugEndingsLoadTheirScenes(string strNo, string strScene)
		{
			Play p = new Play();
			// Each debug end number loads its own scene within three seconds.
			p.Do("tap debugNormalEnd " + strNo, "wait 3");
			Assert.Equal(strScene, p.Scene);
		}

		[Fact]
		public void ProgressLastsBetweenRuns()
		{
			Play p = new Play();
			p.Do("tap debugSetNormalEndClear");
			// The next run on the same DataPath reads back stage 7 as cleared, so continuing goes
			// to stage 8.
			p = new Play(strDataPath: p.DataPath);
			Assert.Equal(7, PPManager.instance.iClearStgNum);
			p.Do("tap startGame Game", "wait 2.5");
			Assert.Equal(8, AppManager.instance.iChallengeStgNum);
		}
	}
}
