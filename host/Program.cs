using System;

namespace Host
{
	/// <summary>`dotnet run --project host [-- SCENE [SEED]]`: starts the game, then reads a command a line.</summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			var session = new Session(args.Length > 0 ? args[0] : Scenes.First, args.Length > 1 ? int.Parse(args[1]) : (int?)null);
			Console.Write(session.Screen());
			string line;
			while (!session.Quit && (line = Console.ReadLine()) != null)
			{
				if (line.Trim().Length == 0) continue;
				Console.WriteLine("> " + line.Trim());
				Console.Write(session.Do(line));
			}
			if (!session.Quit) Console.Write(session.Do("quit"));
			return 0;
		}
	}
}
