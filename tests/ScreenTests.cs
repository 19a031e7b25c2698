/*
 * Tests the gallery scenes: outfit changing with its epilogue, the progress screen, the
 * after-story and the profile. WithProgress writes butterflies, quiz answers and cleared endings
 * into the prefs, then boots the scene again on that save folder, so the scene reads them as it
 * loads. Table builds a talk table in the scene's CSV layout. Tests put it into a manager's
 * strStgLoadText before the talk starts, to drive typing and paced rows directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ScreenTests
	{
		// Boots the scene on a save with that many butterflies and quiz answers and those endings.
		static Play WithProgress(string strScene, string strButterfry, string strQuiz, params string[] ends)
		{
			// This first Play exists only to get a booted save folder. The prefs are written into
			// it, and only the Play returned below sees them at load.
			Play p = new Play();
			PlayerPrefs.SetString("Butterfry", strButterfry);
			PlayerPrefs.SetString("CompQuiz", strQuiz);
			foreach (string strEnd in ends)
			{
				PlayerPrefs.SetInt(strEnd, 1);
			}
			return new Play(strScene, p.DataPath);
		}

		static GameObject Obj(string strName)
		{
			// First throws when no object has the name, which fails the test.
			return Engine.AllObjects().First(o => o.name == strName);
		}

		static string Text(string strName)
		{
			return Obj(strName).GetComponent<UILabel>().text;
		}

		static string Outfit()
		{
			return Obj("goBody").GetComponent<UISprite>().spriteName;
		}

		[Fact]
		public void ChangeClothesShowsOutfitTwoThenTheEpilogueAndThanksCard()
		{
			// All 14 butterflies, all 19 quiz answers and five cleared endings open outfit 2 and
			// the after-story button.
			Play p = WithProgress("ChangeClothes", new string('1', 14), new string('1', 19),
				"ClearBadEnd1", "ClearBadEnd2", "ClearBadEnd3", "ClearNormalEnd", "ClearTrueEnd");
			p.Do("tap changeCharaBody", "tap goBody:OnClick", "wait 2");
			Assert.Equal("chara2", Outfit());
			Assert.True(Obj("goAfterStoryBtn").activeSelf);
			Assert.Equal("Gallery 6", Text("FullLabel"));
			p.Talk().Do("tap goToAfterStory", "wait 7");
			Assert.True(Play.Shown("goAfterStoryBg/AfterStoryTitle"));
			p.Do("wait 3");
			Assert.Equal("Gallery 47", Text("FullLabel"));
			p.Talk().Do("wait 3");
			Assert.Equal("Gallery 63", Text("FullLabel"));
			Assert.True(Play.Shown("goAfterStoryBg/ThanksCard"));
			p.Do("tap cardBcAct", "tap goToTitle", "wait 4");
			Assert.Equal("Title", p.Scene);
		}

		[Fact]
		public void CompButterflyShowsTheSavedPercentagesAndButterflies()
		{
			Play p = WithProgress("CompButterfly", "10100000000001", "11" + new string('0', 17), "ClearBadEnd1");
			// Each percentage comes from the save. For example, three ones out of 14 butterflies
			// is 21.4%, shown as "21%". Two of 19 quiz answers is 10.5%, shown as "10%". One of
			// the five endings used above is "20%".
			Assert.Equal(new[] { "20%", "10%", "21%", "55%" }, new[] { "uilEndComp", "uilQuizComp", "uilButterfryComp", "uilClothsComp" }.Select(Text));
			// Only the butterflies whose character in the saved string is '1' are active:
			// positions 0, 2 and 13.
			Assert.Equal(new[] { 0, 2, 13 }, Enumerable.Range(0, 14).Where(i => Obj("goButterfrys" + i).activeSelf));
			p.Do("tap goToTitle", "wait 4");
			Assert.Equal("Title", p.Scene);
		}

		[Fact]
		public void AfterStoryTypesItsTalkThenGoesToTheGallery()
		{
			// A tap as the first line opens, before it types, goes on to the next.
			Play p = new Play("AfterStory").TapAsTalkOpens().Do("wait 2");
			Assert.Equal("AfterStory4 2", Text("FullLabel"));
			p.Talk().Do("wait 8");
			Assert.Contains("show still/event_gojitu", p.Lines);
			Assert.Equal("Gallery", p.Scene);
		}

		[Fact]
		public void ProfileShowsItsBackgroundAndTalkThenTheGallery()
		{
			Play p = new Play("Profile").TapAsTalkOpens().Do("wait 2");
			Assert.Contains("show Bg/ProfileBg1", p.Lines);
			Assert.Equal("Profile1 2", Text("FullLabel"));
			p.Talk().Do("wait 3");
			Assert.Equal("Gallery", p.Scene);
		}

		// A talk table as the scene loads it, with the kankaku wait column after the flag.
		static string[,] Table(params string[] rows)
		{
			// The header row takes the place of the table's first line, and every row ends in
			// CRLF. Kankaku is column 12 and wait is column 13.
			return MyLib.MyCSV.SplitCsvGrid("text,chara,face,hand,mode,next,jump,still,x8,chara2,face2,hand2,kankaku,wait,x\r\n" + string.Join("\r\n", rows) + "\r\n");
		}

		[Fact]
		public void AfterStoryPauseRowShowsItsTextAgainAfterTheWait()
		{
			Play p = new Play("AfterStory");
			// Row a2 has kankaku 1 and wait 0.5. After tapping past a1, the typer stays hidden and
			// then shows a2 within three seconds.
			Obj("SceneManager").GetComponent<AfterStoryManager>().strStgLoadText = Table("a1,,,,,Next,,,,,,,,,x", "a2,,,,,Next,,,,,,,1,0.5,x", "a3,,,,,End,,,,,,,,,x");
			p.TapAsTalkOpens();
			Assert.False(Play.Shown("TyperManager"));
			p.Do("wait 3");
			Assert.True(Play.Shown("TyperManager"));
			Assert.Equal("a2", Text("FullLabel"));
		}

		[Fact]
		public void ProfileNamesTheFirstOfTwoSpeakersAndAPauseRowItsSpeakerAfterTheWait()
		{
			Play p = new Play("Profile");
			// Rows p1 and p2 each have a second speaker (3 and 4), but the name label shows only
			// the first one. Pause row p3 shows its speaker only after its 0.5-second wait.
			Obj("SceneManager").GetComponent<ProfileMananer>().strStgLoadText = Table("p1,1,,,1,Next,,,,3,,,,,x", "p2,3,,,2,Next,,,,4,,,,,x",
				"p3,4,,,1,Next,,,,,,,1,0.5,x", "p4,,,,,End,,,,,,,,,x");
			p.Do("wait 6");
			Assert.Equal("内海 千夏", Text("NameLabel"));
			p.Do("tap Tap:OnClick", "wait 1");
			Assert.Equal("取巻 泰子", Text("NameLabel"));
			p.Do("tap Tap:OnClick", "wait 0.5");
			// During the pause row's wait, the name label is blank and the typer is hidden.
			Assert.Equal("", Text("NameLabel"));
			Assert.False(Play.Shown("TyperManager"));
			p.Do("wait 2.5");
			Assert.Equal("霧島 小枝", Text("NameLabel"));
			Assert.True(Play.Shown("TyperManager"));
			Assert.Equal("p3", Text("FullLabel"));
		}

		[Fact]
		public void OutfitsUnlockByProgressAndEachRepeatsItsFiveTalks()
		{
			// Some of each: outfits 5, 8 and 9 open; 2, 4, 6 and 7 need all of one kind.
			Play p = WithProgress("ChangeClothes", "1" + new string('0', 13), "1" + new string('0', 18), "ClearBadEnd1");
			p.Do("tap goBody:OnClick", "wait 2");
			Assert.Equal("Gallery 1", Text("FullLabel"));
			p.Do("tap Tap:OnClick");
			List<string> outfits = new List<string>();
			for (int i = 0; i < 5; i++)
			{
				p.Do("tap changeCharaBody");
				outfits.Add(Outfit());
				Assert.False(Play.Shown("goAfterStoryBtn"));
			}
			// Five taps on the outfit button cycle through the open outfits and come back to
			// chara1.
			Assert.Equal(new[] { "chara3", "chara5", "chara8", "chara9", "chara1" }, outfits);
			List<string> talks = new List<string>();
			for (int i = 0; i < 6; i++)
			{
				p.Do("tap goBody:OnClick", "wait 2");
				talks.Add(Text("FullLabel"));
				p.Do("tap Tap:OnClick");
			}
			// Each tap on the body gives the next of five talks. The sixth tap starts over at
			// "Gallery 1".
			Assert.Equal(new[] { "Gallery 1", "Gallery 2", "Gallery 3", "Gallery 4", "Gallery 5", "Gallery 1" }, talks);
		}
	}
}
