// dotnet run --project host -- [--star] [--lang Spanish] [--prefs FILE] [--seed N]
// Starts the game at its start-up scene and reads the commands from standard input, one a line.
using System;

namespace Host {

public static class Program {
	public static int Main (string[] args) {
		bool star = false;
		string lang = "English", prefs = null;
		int? seed = null;
		for (int i = 0; i < args.Length; i++) {
			switch (args[i]) {
				case "--star": star = true; break;
				case "--lang": lang = args[++i]; break;
				case "--prefs": prefs = args[++i]; break;
				case "--seed": seed = int.Parse(args[++i]); break;
				default: Console.Error.WriteLine("usage: host [--star] [--lang Spanish] [--prefs FILE] [--seed N]"); return 2;
			}
		}
		Game.Start(star, lang, prefs, seed);
		string line;
		while ((line = Console.ReadLine()) != null) Game.Command(line);
		return 0;
	}
}
}
