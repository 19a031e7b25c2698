// Runs the game the way the start does: a fresh save folder, boot, typed commands, and the
// printed lines to read back.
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
			host = new Host(output, DataPath, iSeed);
			host.Boot(strScene);
		}

		public Play Do(params string[] lines)
		{
			foreach (string line in lines)
			{
				host.Execute(line);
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

		public void NoErrors()
		{
			Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
		}
	}
}
