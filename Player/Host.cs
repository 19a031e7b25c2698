// The engine's host part: boots the objects that live on, builds each scene's objects from the
// table below, runs the frames and hands the player's typed taps to the game's own buttons.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
	public class Host
	{
		static readonly Assembly GameAssembly = typeof(AppManager).Assembly;

		public Host(TextWriter output, string strDataPath, int iSeed)
		{
			Engine.Out = output;
			Engine.PersistentDataPath = strDataPath;
			Engine.SceneBuilder = BuildScene;
			Engine.PrefabSetup = SetupPrefab;
			Engine.PlaceholderSetup = SetupPlaceholder;
			Engine.Reset();
			UnityEngine.Random.InitState(iSeed);
		}

		// The objects of the first scene that live on, then the first scene itself.
		public void Boot(string strScene)
		{
			Persistent("AppManager", "AppManager", "AppManager");
			SocialManager social = Persistent("SocialManager", "SocialManager", "SocialManager").GetComponent<SocialManager>();
			// The developer pages, set in the inspector.
			social.AndroidDev_URL = "https://app.example/developer/android";
			social.iOSDev_URL = "https://app.example/developer/ios";
			Persistent("AudioManager", null, "AudioManager");
			Persistent("TimeManager", null, "TimeManager");
			Persistent("PPManager", null, "PPManager");
			Persistent("AdsManager", null, "AdsManager");
			UnityEngine.Object.DontDestroyOnLoad(Persistent("PurchaseM", null, "CompleteProject.PurchaseM"));
			Engine.LoadSceneNow(strScene);
			Engine.Step();
		}

		static GameObject Persistent(string strName, string strTag, string strType)
		{
			GameObject go = new GameObject(strName);
			if (strTag != null)
			{
				go.tag = strTag;
			}
			go.AddComponent(ComponentType(strType));
			return go;
		}

		// One command: tap [Target:]handler [args…] | wait SECONDS | look
		public void Execute(string strLine)
		{
			string[] words = strLine.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
			{
				return;
			}
			try
			{
				switch (words[0])
				{
					case "tap":
						Engine.RunStarts();
						Tap(words[1], words.Skip(2).ToArray());
						Engine.Step();
						break;
					case "wait":
						Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
						break;
					case "look":
						Look();
						break;
					default:
						Engine.Out.WriteLine("? " + strLine);
						break;
				}
			}
			catch (Exception e)
			{
				Engine.Report(e);
			}
		}

		// A button with that target gets OnClick, as NGUI delivers it.
		static void Tap(string strHandler, string[] args)
		{
			MyLib.MyDT.EnumBtnTarget target = MyLib.MyDT.EnumBtnTarget.SceneManager;
			string strOther = null;
			int iColon = strHandler.IndexOf(':');
			if (iColon > 0)
			{
				string strTarget = strHandler.Substring(0, iColon);
				strHandler = strHandler.Substring(iColon + 1);
				if (!Enum.TryParse(strTarget, out target) || target == MyLib.MyDT.EnumBtnTarget.Other)
				{
					target = MyLib.MyDT.EnumBtnTarget.Other;
					strOther = strTarget;
				}
			}
			GameObject go = new GameObject("tap");
			BtnMng bm = go.AddComponent<BtnMng>();
			bm.BtnTarget = target;
			bm.strTOName = strOther;
			bm.strFuncName = strHandler;
			bm.strArrArg = args;
			go.SendMessage("OnClick");
			UnityEngine.Object.Destroy(go);
		}

		// What is shown: the text of each label, and each sprite with the sprite it draws.
		static void Look()
		{
			foreach (GameObject go in Engine.AllObjects().Where(o => o.activeInHierarchy))
			{
				UILabel label = go.FindComponent<UILabel>();
				if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
				{
					Engine.Out.WriteLine("label " + go.name + ": " + label.text.Replace("\n", "@"));
				}
				UISprite sprite = go.FindComponent<UISprite>();
				if (sprite != null && sprite.enabled)
				{
					Engine.Out.WriteLine("sprite " + go.name + (string.IsNullOrEmpty(sprite.spriteName) ? "" : ": " + sprite.spriteName));
				}
			}
		}

		// ---- scenes ---------------------------------------------------------------------------

		void BuildScene(string strScene)
		{
			switch (strScene)
			{
				case "Title":
					Named("resetAll", "TweenAlpha");
					Named("setComp", "TweenAlpha");
					// The quiz test button turns test mode on; each press sets the next one's argument.
					GameObject goQuizTest = Named("QuizTest", "UISprite", "BtnMng");
					goQuizTest.tag = "QuizTest";
					MyLib.MyMethod.setBm(ref goQuizTest, "ctrlQuizTestMode", MyLib.MyDT.EnumBtnTarget.AppManager, new[] { "2" });
					// The stage buttons sit in the stage select, each with its lock shown.
					Dictionary<string, string> titleLinks = new Dictionary<string, string> { { "goStgSelectPopUp", "goStgSelectPopUp" } };
					for (int i = 1; i <= 8; i++)
					{
						titleLinks.Add("goStg" + i + "Btn", "goStgSelectPopUp/goStg" + i + "Btn");
						Linked("goStgSelectPopUp/goStg" + i + "Btn/Lock" + i).AddComponent<UISprite>();
					}
					SceneObject(new[] { "TitleManager" }, titleLinks, null);
					Hide("goMenuPopUp", "goStgSelectPopUp", "goScreenFlame", "goOverlay", "goWhiteFadeInOut", "goFadeIn", "goAllNonActive");
					break;
				case "Load":
					SceneObject(new[] { "LoadManager" }, null, null);
					break;
				case "Game":
					Typer("TyperManager", "TypingText");
					Named("BottomObj");
					Named("MiddleObj");
					Named("TopObj");
					Named("Camera");
					Named("AdfurikunMovieRewardUtility", "AdfurikunMovieRewardUtility");
					Dictionary<string, string> links = TalkLinks("TyperManager");
					links.Add("goBottomObj", "BottomObj");
					links.Add("goMiddleObj", "MiddleObj");
					links.Add("goTopObj", "TopObj");
					SceneObject(new[] { "GameManager", "ItemManager", StageClass(AppManager.instance.iChallengeStgNum) }, links,
						new Dictionary<string, int> { { "goArrItemSelectBg", 10 }, { "goArrItemIcon", 10 } });
					Hide("goTalkCommon", "goTalkCommon/FullBodyBase", "goTalkCommon/FaceIconBase", "goMask", "goHeaderMask", "goHeader/PowerPinchFrame", "goOverRay",
						"goBtnBlock", "goHpGaugeTika", "goZmItemCancelBtn", "goBgTitle", "goStgTitle", "goFade", "goFadeIn");
					break;
				case "Result":
					SceneObject(new[] { "ResultManager" }, null, null);
					Hide("goClearLogo", "goBtn", "goWhiteFadeInOut", "goFadeIn", "goAllNonActive");
					break;
				case "GameOver":
					SceneObject(new[] { "GameOver" }, null, null);
					Hide("goGameOverLogo", "goBadEndLogo1", "goBadEndLogo2", "goBadEndLogo3", "goGoTitleBtn", "goFadeIn", "goFade", "goMask");
					break;
				case "ChangeClothes":
					// Linked to ttTypingText, which the first tap on the outfit already reads: the code
					// never shows it before, so it starts shown for its Start to run.
					Typer("TyperManagerAfter", "TypingTextAfter").SetActive(true);
					Dictionary<string, string> clothLinks = TalkLinks("TyperManagerAfter");
					clothLinks.Add("ttTypingText", "TyperManagerAfter");
					clothLinks.Add("goBody", "goCharaBase/goBody");
					clothLinks.Add("uisFace", "goCharaBase/goBody/Face");
					clothLinks.Add("uisFaceIconFace", "goFaceIconBase/Face");
					clothLinks.Add("uisFullBodyFace", "goFullBodyBase/Face");
					clothLinks.Add("uisFullBodyArm", "goFullBodyBase/Arm");
					SceneObject(new[] { "ChangeClothesManager" }, clothLinks, new Dictionary<string, int> { { "uiaBodyAtlas", 9 } });
					// The first outfit's body button plays its first talk, as the later outfits' do.
					GameObject goBody = Linked("goCharaBase/goBody");
					MyLib.MyMethod.setBm(ref goBody, "setNextTalk", MyLib.MyDT.EnumBtnTarget.SceneManager, new[] { "1" });
					// The epilogue button is drawn as a sprite.
					Linked("goAfterStoryBtn").AddComponent<UISprite>();
					Hide("goTalkCommon", "goAfterStoryBg", "goAfterStoryBg/AfterStoryTitle", "goAfterStoryBtn", "goFaceIconBase", "goFullBodyBase", "goFade", "goAllNonActive");
					break;
				case "CompButterfly":
					SceneObject(new[] { "CompButterflyManager" }, null, new Dictionary<string, int> { { "goButterfrys", 14 } });
					// Each butterfly is a sprite, hidden until it is collected.
					foreach (string strButterfly in Enumerable.Range(0, 14).Select(i => "goButterfrys" + i))
					{
						Linked(strButterfly).AddComponent<UISprite>();
						Hide(strButterfly);
					}
					Hide("goFade", "goAllNonActive");
					break;
				case "AfterStory":
					Typer("TyperManager", "TypingTextAfter");
					SceneObject(new[] { "AfterStoryManager" }, TalkLinks("TyperManager"), null);
					Hide(TalkSceneHidden);
					break;
				case "Profile":
					Typer("TyperManager", "TypingTextProfile");
					SceneObject(new[] { "ProfileMananer" }, TalkLinks("TyperManager"), null);
					Hide(TalkSceneHidden);
					break;
				// Gallery, NormalEnd1, NormalEnd2, BadEnd: no script in the code, blank scenes.
			}
		}

		// The talk window as every talk scene links it: the typewriter, and the tap button and the
		// labels inside the window (so they hide with the window).
		static Dictionary<string, string> TalkLinks(string strTyper)
		{
			return new Dictionary<string, string> { { "goTyperText", strTyper }, { "goTalkCommon", "goTalkCommon" }, { "goTap", "goTalkCommon/Tap" },
				{ "uilFullLabel", "goTalkCommon/FullLabel" }, { "UilNameRabel", "goTalkCommon/NameLabel" } };
		}

		// What the after story and the profile show when it comes into play.
		static readonly string[] TalkSceneHidden = { "goTalkCommon", "goFullBody", "goFaceFullIcon", "goMask", "goTitleLogo", "goBtn", "goWhiteFadeInOut", "goFadeIn", "goAllNonActive" };

		// Scene objects ("name" or "name/child/…") that the scene holds hidden until the code shows them.
		static void Hide(params string[] paths)
		{
			foreach (string strPath in paths)
			{
				Linked(strPath).SetActive(false);
			}
		}

		// The typewriter object, hidden until a talk shows it, with the speeds its inspector sets.
		static GameObject Typer(string strName, string strType)
		{
			GameObject go = Named(strName);
			go.SetActive(false);
			Component typer = go.AddComponent(ComponentType(strType));
			foreach (string strField in new[] { "fNormalSpeedText", "fIntervalQ" })
			{
				typer.GetType().GetField(strField).SetValue(typer, 0.05f);
			}
			typer.GetType().GetField("fFastSpeedText").SetValue(typer, 0.01f);
			// Unity loads a serialized string as "".
			foreach (FieldInfo f in typer.GetType().GetFields().Where(f => f.FieldType == typeof(string)))
			{
				f.SetValue(typer, "");
			}
			return go;
		}

		static string StageClass(int iStage)
		{
			return "Stg" + iStage;
		}

		static GameObject Named(string strName, params string[] components)
		{
			GameObject go = new GameObject(strName);
			foreach (string c in components)
			{
				go.AddComponent(ComponentType(c));
			}
			return go;
		}

		static Type ComponentType(string strName)
		{
			return GameAssembly.GetType(strName) ?? typeof(GameObject).Assembly.GetType(strName) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + strName, true);
		}

		// The object named and tagged SceneManager with the scene's scripts. Its inspector fields
		// get the named objects linked to them, or blank placeholders named after the field, before
		// Awake runs.
		static GameObject SceneObject(string[] components, Dictionary<string, string> links, Dictionary<string, int> arrays)
		{
			GameObject go = new GameObject("SceneManager");
			go.tag = "SceneManager";
			go.SetActive(false);
			foreach (string c in components)
			{
				FillFields(go.AddComponent(ComponentType(c)), null, links, arrays);
			}
			go.SetActive(true);
			return go;
		}

		static bool IsSceneValue(Type t)
		{
			return t == typeof(GameObject) || typeof(UIRect).IsAssignableFrom(t) || typeof(UITweener).IsAssignableFrom(t)
				|| typeof(UIAtlas).IsAssignableFrom(t) || typeof(UISpriteAnimation).IsAssignableFrom(t) || typeof(Collider).IsAssignableFrom(t);
		}

		static void FillFields(Component c, GameObject parent, Dictionary<string, string> links, Dictionary<string, int> arrays)
		{
			for (Type t = c.GetType(); t != null && t.Assembly == GameAssembly; t = t.BaseType)
			{
				if (t.Name == "StgBase" || t.BaseType?.Name == "StgBase")
				{
					continue;
				}
				// Objects first, so that a widget uisX or uilX can sit on its object goX.
				BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				foreach (FieldInfo f in t.GetFields(flags).OrderBy(f => f.FieldType != typeof(GameObject)))
				{
					bool bSerialized = (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsDefined(typeof(HideInInspector));
					if (!bSerialized || f.GetValue(c) != null)
					{
						continue;
					}
					if (links != null && links.TryGetValue(f.Name, out string strLinked))
					{
						GameObject linked = Linked(strLinked);
						f.SetValue(c, f.FieldType == typeof(GameObject) ? linked : (object)linked.GetComponent(f.FieldType));
					}
					else if (typeof(UIRect).IsAssignableFrom(f.FieldType) && f.Name.StartsWith("ui") && t.GetField("go" + f.Name.Substring(3), flags)?.GetValue(c) is GameObject goPair)
					{
						f.SetValue(c, goPair.GetComponent(f.FieldType));
					}
					else if (IsSceneValue(f.FieldType))
					{
						f.SetValue(c, Placeholder(f.Name, f.FieldType, parent));
					}
					else if (f.FieldType.IsArray && IsSceneValue(f.FieldType.GetElementType()) && arrays != null && arrays.TryGetValue(f.Name, out int iCount))
					{
						Array arr = Array.CreateInstance(f.FieldType.GetElementType(), iCount);
						for (int i = 0; i < iCount; i++)
						{
							arr.SetValue(Placeholder(f.Name + i, f.FieldType.GetElementType(), parent), i);
						}
						f.SetValue(c, arr);
					}
				}
			}
		}

		// "name" or "name/child/…": a named object of the scene, or a blank placeholder made for it.
		static GameObject Linked(string strPath)
		{
			string[] parts = strPath.Split('/', 2);
			GameObject root = Engine.AllObjects().FirstOrDefault(o => o.name == parts[0] && o.transform.parent == null) ?? Engine.CreatePlaceholder(parts[0]);
			return parts.Length == 1 ? root : root.transform.FindChild(parts[1]).gameObject;
		}

		static object Placeholder(string strName, Type type, GameObject parent)
		{
			GameObject go = Engine.CreatePlaceholder(strName, parent);
			return type == typeof(GameObject) ? go : (object)go.GetComponent(type);
		}

		// The butterflies in the backgrounds carry the tag the game looks them up by; the talk's
		// skip button starts hidden (only a skip purchase shows it).
		static void SetupPlaceholder(GameObject go)
		{
			if (go.name.StartsWith("Butterfly_"))
			{
				go.tag = "Butterfly";
			}
			if (go.name == "goSkip")
			{
				go.SetActive(false);
			}
		}

		// ---- prefabs that must carry one of the game's own scripts -----------------------------

		// path → tag, then the scripts on the root; "-child" or "-child/…" names a child that starts hidden.
		static readonly Dictionary<string, string[]> PrefabScripts = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
		{
			{ "still/StaffRoll", new[] { "StaffRoll", "StaffRollManager", "-goBg1", "-goBg2", "-goBg3", "-goBg4", "-goBg4/TrueEndLogo", "-goBg4/TELVOVOLogo" } },
			{ "Bg/ProfileBg1", new[] { null, "-read/monsyou" } },
			{ "Effect/KilledBySpider", new[] { null, "KilledBySpider" } },
			{ "Story/LastQuestions", new[] { null, "-3" } },
			{ "Common/kakinMenu", new[] { null, "-kakinbuttonkabuse1", "-kakinbuttonkabuse2", "-kakinbuttonkabuse3" } },
		};

		static void SetupPrefab(string strPath, GameObject go)
		{
			if (!PrefabScripts.TryGetValue(strPath, out string[] def))
			{
				return;
			}
			if (def[0] != null)
			{
				go.tag = def[0];
			}
			foreach (string c in def.Skip(1))
			{
				if (c.StartsWith("-"))
				{
					go.transform.FindChild(c.Substring(1)).gameObject.SetActive(false);
				}
				else
				{
					FillFields(go.AddComponent(ComponentType(c)), go, null, null);
				}
			}
		}
	}
}
