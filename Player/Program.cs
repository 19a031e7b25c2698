// The start: `dotnet run --project Player [-- SceneName]` (default Title). Reads one command a line
// from standard input (tap [Target:]handler [args…], wait SECONDS, look) and prints what a person
// would see or hear change. Progress is saved under PLAYER_DATA_DIR (default: a folder in the
// user's local application data).
using System;
using System.IO;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string strScene = args.Length > 0 ? args[0] : "Title";
			string strData = Environment.GetEnvironmentVariable("PLAYER_DATA_DIR");
			if (string.IsNullOrEmpty(strData))
			{
				strData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "GamePlayer");
			}
			Host host = new Host(Console.Out, strData, Environment.TickCount);
			host.Boot(strScene);
			string strLine;
			while ((strLine = Console.ReadLine()) != null)
			{
				host.Execute(strLine);
			}
			return 0;
		}
	}
}
