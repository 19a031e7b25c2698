/*
 * Tests in-app purchases, ads and social sharing by reading the lines the host prints ("ad ...",
 * "url ...", "share ..."), the purchase keys in the prefs and AppManager's flags.
 * StandInStore.ApprovePurchase plays the store's approval of a product. Owning saves purchase keys
 * and boots again on the same folder with a chosen seed. The first group tests the flows the
 * player sees, and the second tests the rules they rest on: which product unlocks what, and when
 * an interstitial ad may show.
 */
using System.IO;
using System.Linq;
using CompleteProject;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
	public class ShopAdsSocialTests
	{
		/// <summary>
		/// The store product ids: AllItems for the bundle, then the skip button alone and ad
		/// removal alone.
		/// </summary>
		const string AllItems = "jyubaku_skipbutton_noad", SkipItem = "jyubaku_activeskipbutton", NoAdItem = "jyubaku_noad";

		static GameObject Find(string strName)
		{
			return Engine.AllObjects().First(o => o.name == strName);
		}

		static bool[] Covers()
		{
			// The shop menu must be open, or First throws. The method reads each cover's own
			// active flag, not whether it is active in the hierarchy.
			Transform menu = Find("kakinMenu(Clone)").transform;
			return new[] { 1, 2, 3 }.Select(i => menu.FindChild("kakinbuttonkabuse" + i).gameObject.activeSelf).ToArray();
		}

		// No purchase is granted: the keys unsaved, no ad-free or skip flag, no shop cover.
		static void NothingGranted()
		{
			// HasKey is false for all three keys, so not even an empty value has been saved.
			Assert.All(new[] { "allactive", "skipactive", "noadactive" }, k => Assert.False(PlayerPrefs.HasKey(k)));
			Assert.False(AppManager.instance.bkakinNoAd || AppManager.instance.bkakinSkipBtn);
			Assert.Equal(new[] { false, false, false }, Covers());
		}

		static Play Owning(int iSeed, params string[] keys)
		{
			Play p = new Play();
			foreach (string key in keys)
			{
				// The keys are written on the first boot. The Play returned below boots again on
				// the same folder, so it starts as an owner.
				PPManager.instance.setPPPurchase(key);
			}
			return new Play(strDataPath: p.DataPath, iSeed: iSeed);
		}

		static GameManager Stage(Play p, int iStage)
		{
			// Taps touchAvailable before picking the stage, then waits 14 seconds so the stage
			// opening has passed.
			p.Do("tap touchAvailable", "tap startStg " + iStage, "wait 14");
			return Find("SceneManager").GetComponent<GameManager>();
		}

		// ---- the jobs ---------------------------------------------------------------------------

		[Fact]
		public void ShopShowsPricesTheStoreDeclinesAndAnApprovedPurchaseIsSaved()
		{
			Play p = new Play();
			p.Do("tap touchAvailable", "tap showKakinMenu");
			// Each button shows its own product's price from the store's catalogue.
			Transform menu = Find("kakinMenu(Clone)").transform;
			// The three buttons show the prices the store's catalogue gives for their products.
			Assert.Equal(new[] { "¥480", "¥240", "¥360" }, new[] { 1, 2, 3 }.Select(i => menu.FindChild("kakinbutton" + i + "/price/kakakuLabel").GetComponent<UILabel>().text));
			NothingGranted();
			// Neither a buy the store has not approved nor a restore grants anything.
			p.Do("tap PurchaseM:buyProduct " + NoAdItem);
			NothingGranted();
			p.Do("tap PurchaseM:RestorePurchases");
			NothingGranted();
			p.Clear();
			// Approving the bundle saves all three keys, turns banners 2 and 1 off in that order,
			// stops ad viewing and covers every shop button.
			StandInStore.ApprovePurchase(AllItems);
			Assert.All(new[] { "allactive", "skipactive", "noadactive" }, k => Assert.Equal("1", PPManager.instance.getPPPurchase(k)));
			Assert.Equal(new[] { "ad banner 2 off", "ad banner 1 off" }, p.Lines.Where(l => l.StartsWith("ad")));
			Assert.False(AdsManager.instance.Get_AdsView());
			Assert.Equal(new[] { true, true, true }, Covers());
		}

		[Fact]
		public void OwnedPurchasesTurnOffTheAds()
		{
			// The 61-second wait is longer than the 60 quiet seconds that would otherwise bring an
			// interstitial, so owners see no ad lines at all.
			Play p = Owning(18, "skipactive", "noadactive");
			p.Do("tap touchAvailable", "wait 61");
			Assert.DoesNotContain(p.Lines, l => l.StartsWith("ad banner") || l == "ad interstitial" || l == "show Common/kakinCM");
		}

		[Fact]
		public void TitleRewardedVideoShowsPowerRecovery()
		{
			Play p = new Play();
			p.Do("tap touchAvailable", "tap viewMovieAd");
			// The rewarded video line is followed directly by the PowerRecovery screen.
			Assert.Equal(new[] { "ad rewarded video", "show PowerRecovery" }, p.Lines.SkipWhile(l => l != "ad rewarded video").Take(2));
		}

		[Fact]
		public void StageAdVideoAndRecoveryRefillThePower()
		{
			Play p = new Play();
			GameManager gm = Stage(p, 2);
			// Power runs 1.0, down 0.5 to 0.5, then the video adds 0.2 to reach 0.7. Another drop
			// gives 0.2, and recovery fills it gradually to 0.4: still between 0.21 and 0.39 after
			// 0.05 seconds, done by 0.25 seconds.
			p.Do("tap setDownPower", "tap callUnityAdVideo", "wait 1");
			Assert.Contains("ad rewarded video", p.Lines);
			Assert.Equal(0.7f, gm.uisHpGauge.fillAmount, 3);
			p.Do("wait 3", "tap setDownPower").Clear().Do("tap setPowerRecovery", "wait 0.05");
			Assert.InRange(gm.uisHpGauge.fillAmount, 0.21f, 0.39f);
			p.Do("wait 0.2");
			Assert.Equal(0.4f, gm.uisHpGauge.fillAmount, 3);
			p.Do("wait 3.5");
			Assert.Contains("ad interstitial", p.Lines);
		}

		[Fact]
		public void OneInterstitialAfterSixtySecondsWithoutATap()
		{
			Play p = new Play();
			// Nothing shows at 58 quiet seconds, and one interstitial shows at 60. Single proves
			// that 61 further quiet seconds add no second one.
			p.Do("tap touchAvailable", "wait 58");
			Assert.DoesNotContain("ad interstitial", p.Lines);
			p.Do("wait 2", "wait 61");
			Assert.Single(p.Lines, "ad interstitial");
		}

		[Fact]
		public void SocialButtonsOpenTheirPages()
		{
			Play p = new Play();
			// Each call prints its own URL line, in call order. The mail call's subject is
			// URI-escaped.
			p.Clear().Do("tap SocialManager:call_ReviewURL", "tap SocialManager:call_DevURL", "tap SocialManager:call_KiyakuURL",
				"tap SocialManager:call_SyoutorihikiURL", "tap SocialManager:Call_Mall");
			Assert.Equal(new[] { "url https://review.example/android", "url https://app.example/developer/android", "url https://app.example/smartphone_app/RulesOnUse.html",
				"url https://app.example/smartphone_app/DispBaseOnSpeTrade.html", "url mailto:?subject=" + System.Uri.EscapeDataString("[問い合わせ:Game [1.0] (Android)]") + "&body=" },
				p.Lines.Where(l => l.StartsWith("url")));
		}

		[Fact]
		public void ScreenshotShareSendsTextStoreLinkAndHashtags()
		{
			Play p = new Play();
			// A one-line text and hashtag make the expected share line easy to predict. The
			// 0.2-second wait lets the screenshot be saved as PicSNSimg.png in the save folder
			// before sharing.
			SocialManager.Instance.PushText[0] = "text";
			SocialManager.Instance.HashTag[0] = "#tag";
			p.Do("tap SocialManager:call_SNS_SS_Default", "wait 0.2");
			string strShot = Path.Combine(p.DataPath, "PicSNSimg.png");
			Assert.Contains("share text\t [Android]https://review.example/android #tag  [" + strShot + "]", p.Lines);
		}

		[Fact]
		public void UnreadableBundledPictureReleasesTheShareLock()
		{
			Play p = new Play();
			// When the bundled picture cannot be read, nothing is shared and SNSshareFlg is true.
			// A later screenshot share still goes through.
			p.Do("tap SocialManager:call_SNS_Default", "wait 0.2");
			Assert.DoesNotContain(p.Lines, l => l.StartsWith("share"));
			Assert.True(SocialManager.Instance.SNSshareFlg);
			p.Do("tap SocialManager:call_SNS_SS_Default", "wait 0.2");
			Assert.Contains(p.Lines, l => l.StartsWith("share"));
		}

		// ---- the rules they rest on -------------------------------------------------------------

		[Theory]
		[InlineData(SkipItem, "skipactive", false, true, false)]
		[InlineData(NoAdItem, "noadactive", true, false, true)]
		public void EachProductUnlocksItsOwnPart(string strItem, string strKey, bool bNoAd, bool bCover2, bool bCover3)
		{
			Play p = new Play();
			p.Do("tap showKakinMenu").Clear();
			StandInStore.ApprovePurchase(strItem);
			Assert.Equal("1", PPManager.instance.getPPPurchase(strKey));
			Assert.Single(new[] { "allactive", "skipactive", "noadactive" }, k => PPManager.instance.getPPPurchase(k) == "1");
			Assert.Equal(bNoAd, AppManager.instance.bkakinNoAd);
			Assert.Equal(!bNoAd, AppManager.instance.bkakinSkipBtn);
			Assert.Equal(bNoAd, p.Lines.Contains("ad banner 1 off"));
			Assert.Equal(new[] { false, bCover2, bCover3 }, Covers());
		}

		[Theory]
		[InlineData("skipactive", false, true, false)]
		[InlineData("noadactive", false, false, true)]
		[InlineData("allactive", true, true, true)]
		public void ShopCoversWhatIsAlreadyOwned(string strKey, bool b1, bool b2, bool b3)
		{
			// Covers follow the saved keys. Only allactive covers all three buttons.
			Play p = Owning(1, strKey);
			p.Do("tap showKakinMenu");
			Assert.Equal(new[] { b1, b2, b3 }, Covers());
		}

		[Fact]
		public void InterstitialWaitsForSixtyQuietSecondsAndSkipsTheCredits()
		{
			Play p = new Play();
			// The closePopUp tap at 50 seconds restarts the quiet count, so 30 seconds later no ad
			// shows.
			p.Do("tap touchAvailable", "wait 50", "tap closePopUp", "wait 30");
			Assert.DoesNotContain("ad interstitial", p.Lines);
			// A new object joins the world at once, so it can be found by tag. With it present, 70
			// quiet seconds still bring no interstitial.
			GameObject goCredits = new GameObject("StaffRoll");
			goCredits.tag = "StaffRoll";
			p.Do("wait 40");
			Assert.DoesNotContain("ad interstitial", p.Lines);
		}

		[Fact]
		public void StageVideoAndRecoveryRefusals()
		{
			Play p = new Play();
			GameManager gm = Stage(p, 2);
			Stg2 stg = Find("SceneManager").GetComponent<Stg2>();
			p.Do("tap setDownPower");
			// With a quiz event running, recovery is refused and power stays at 0.5. Once the quiz
			// ends, recovery clears bGameOver.
			stg.bQuizEvent = true;
			gm.bGameOver = true;
			p.Do("tap setPowerRecovery", "wait 1");
			Assert.Equal(0.5f, gm.uisHpGauge.fillAmount, 3);
			stg.bQuizEvent = false;
			p.Do("tap setPowerRecovery", "wait 1");
			Assert.False(gm.bGameOver);
			// With the no-ad flag set, a stage video prints no ad lines.
			AppManager.instance.bkakinNoAd = true;
			p.Do("wait 4").Clear().Do("tap callUnityAdVideo", "wait 1");
			Assert.DoesNotContain(p.Lines, l => l.StartsWith("ad"));
		}
	}
}
