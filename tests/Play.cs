// Runs the game the way the start does: a fresh save folder, boot, typed commands, and the
// printed lines to read back. A script that throws fails the test.
using System;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public sealed class Play
	{
		readonly StringWriter output = new StringWriter();
		readonly Host host;
		public readonly string DataPath;

		public Play(string strScene = "Title", string strDataPath = null, int iSeed = 1)
		{
			DataPath = strDataPath ?? Directory.CreateTempSubdirectory("play").FullName;
			// A fresh program run: the store controller PurchaseM keeps in a static goes too.
			typeof(CompleteProject.PurchaseM).GetField("m_StoreController", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
			host = new Host(output, DataPath, iSeed);
			host.Boot(strScene);
			NoErrors();
		}

		public Play Do(params string[] lines)
		{
			foreach (string line in lines)
			{
				host.Execute(line);
				NoErrors();
			}
			return this;
		}

		public string Output
		{
			get { return output.ToString(); }
		}

		public string[] Lines
		{
			get { return Output.Split('\n').Select(l => l.TrimEnd('\r')).ToArray(); }
		}

		public string Scene
		{
			get { return Engine.SceneName; }
		}

		public Play Clear()
		{
			output.GetStringBuilder().Clear();
			return this;
		}

		// Taps the talk's button a second apart, as a player reads, until the talk window closes (a
		// tap while typing only speeds up).
		public Play Talk(int iMaxTaps = 400)
		{
			for (int i = 0; i < iMaxTaps && Shown("goTalkCommon/Tap"); i++)
			{
				Do("wait 1", "tap Tap:OnClick");
			}
			return Do("wait 1");
		}

		// Waits frame by frame until the talk window shows, then taps it at once.
		public Play TapAsTalkOpens()
		{
			for (int i = 0; i < 900 && !Shown("goTalkCommon/Tap"); i++)
			{
				Do("wait 0.03");
			}
			return Do("tap Tap:OnClick");
		}

		// Whether the scene object at that path ("name" or "name/child") is active in the hierarchy.
		public static bool Shown(string strPath)
		{
			string[] parts = strPath.Split('/', 2);
			GameObject go = Engine.AllObjects().FirstOrDefault(o => o.name == parts[0] && o.transform.parent == null);
			if (go != null && parts.Length == 2)
			{
				Transform t = go.transform.FindChild(parts[1]);
				go = t == null ? null : t.gameObject;
			}
			return go != null && go.activeInHierarchy;
		}

		static void NoErrors()
		{
			Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
		}
	}
}
