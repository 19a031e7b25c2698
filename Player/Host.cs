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
			Persistent("SocialManager", "SocialManager", "SocialManager");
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

		static void Look()
		{
			foreach (GameObject go in Engine.AllObjects())
			{
				UILabel label = go.GetComponent<UILabel>();
				if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
				{
					Engine.Out.WriteLine("label " + go.name + ": " + label.text.Replace("\n", "@"));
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
					Named("QuizTest", "UISprite", "BtnMng").tag = "QuizTest";
					SceneObject(new[] { "TitleManager" }, null, null);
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
					break;
				case "Result":
					SceneObject(new[] { "ResultManager" }, null, null);
					break;
				case "GameOver":
					SceneObject(new[] { "GameOver" }, null, null);
					Hide("goGameOverLogo", "goBadEndLogo1", "goBadEndLogo2", "goBadEndLogo3", "goGoTitleBtn");
					break;
				case "ChangeClothes":
					// Linked to ttTypingText, which the first tap on the outfit already reads: the code
					// never shows it before, so it starts shown for its Start to run.
					Typer("TyperManagerAfter", "TypingTextAfter").SetActive(true);
					Dictionary<string, string> clothLinks = TalkLinks("TyperManagerAfter");
					clothLinks.Add("ttTypingText", "TyperManagerAfter");
					SceneObject(new[] { "ChangeClothesManager" }, clothLinks, new Dictionary<string, int> { { "uiaBodyAtlas", 9 } });
					// The first outfit's body button plays its first talk, as the later outfits' do.
					GameObject goBody = Linked("goBody");
					MyLib.MyMethod.setBm(ref goBody, "setNextTalk", MyLib.MyDT.EnumBtnTarget.SceneManager, new[] { "1" });
					break;
				case "CompButterfly":
					SceneObject(new[] { "CompButterflyManager" }, null, new Dictionary<string, int> { { "goButterfrys", 14 } });
					// Hidden until the butterfly is collected.
					Hide(Enumerable.Range(0, 14).Select(i => "goButterfrys" + i).ToArray());
					break;
				case "AfterStory":
					Typer("TyperManager", "TypingTextAfter");
					SceneObject(new[] { "AfterStoryManager" }, TalkLinks("TyperManager"), null);
					break;
				case "Profile":
					Typer("TyperManager", "TypingTextProfile");
					SceneObject(new[] { "ProfileMananer" }, TalkLinks("TyperManager"), null);
					break;
				// Gallery, NormalEnd1, NormalEnd2, BadEnd: no script in the code, blank scenes.
			}
		}

		// The talk window as every talk scene links it: the typewriter, and the tap button inside the
		// window (so it hides with the window).
		static Dictionary<string, string> TalkLinks(string strTyper)
		{
			return new Dictionary<string, string> { { "goTyperText", strTyper }, { "goTalkCommon", "goTalkCommon" }, { "goTap", "goTalkCommon/Tap" }, { "uisTap", "goTalkCommon/Tap" } };
		}

		// Scene objects that the scene holds hidden until the code shows them.
		static void Hide(params string[] names)
		{
			foreach (string strName in names)
			{
				Engine.AllObjects().First(o => o.name == strName).SetActive(false);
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
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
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

		// path → tag, then the scripts on the root; "-child" names a child that starts hidden.
		static readonly Dictionary<string, string[]> PrefabScripts = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
		{
			{ "still/StaffRoll", new[] { "StaffRoll", "StaffRollManager" } },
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
					Engine.CreatePlaceholder(c.Substring(1), go).SetActive(false);
				}
				else
				{
					FillFields(go.AddComponent(ComponentType(c)), go, null, null);
				}
			}
		}
	}
}
