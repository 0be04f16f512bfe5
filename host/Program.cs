// The start: `dotnet run --project host -- [--save FILE] [--seed N]`, then one command a line on
// standard input (README.md lists them).
using System;
using System.Globalization;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Reads the options, starts the game, then runs one command a line until input ends, a quit
	/// command arrives, or the game asks to quit.
	/// </summary>
	static class Program
	{
		static int Main(string[] args)
		{
			string save = "save.prefs";
			int seed = 1;
			// Options are read in pairs, so a lone trailing flag is ignored and unknown flags are
			// skipped. The value for --seed must parse as an int.
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--save") save = args[i + 1];
				else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
			}
			GameHost game = new GameHost(save, seed);
			Console.WriteLine("started: level " + game.Level);
			string line;
			// QuitRequested is checked before each read, so a quit from the game stops reading at
			// once.
			while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			{
				// The line is split into at most three words, so the text for "type" keeps its
				// spaces: "type Name hello world" gives w[2] = "hello world".
				string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
				if (w.Length == 0 || w[0].StartsWith("#")) continue;
				try
				{
					switch (w[0])
					{
						case "wait": game.Wait(Num(w[1])); break;
						case "tap": game.Tap(Num(w[1]), Num(w[2])); break;
						case "hold":
							// "hold" needs four words, so the line is split again without a limit.
							string[] h = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
							game.Hold(Num(h[1]), Num(h[2]), Num(h[3]));
							break;
						case "key": game.Key(w[1]); break;
						case "press":
							// A limit of four keeps any spaces in the message argument of "press".
							string[] p = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
							game.Press(p[1], p[2], p.Length > 3 ? p[3] : null);
							break;
						case "type": game.Type(w[1], w.Length > 2 ? w[2] : ""); break;
						case "show": Console.Write(game.Show()); break;
						case "prefs": Console.Write(game.Prefs()); break;
						case "quit": return 0;
						default: Console.WriteLine("unknown command: " + w[0]); break;
					}
				}
				catch (IndexOutOfRangeException) { Console.WriteLine("missing argument: " + line); }
				catch (FormatException) { Console.WriteLine("not a number: " + line); }
				Console.Out.Flush();
			}
			if (Engine.QuitRequested) Console.WriteLine("the game quit");
			return 0;
		}

		/// <summary>
		/// Parsed in the invariant culture, so "1.5" works whatever the system locale.
		/// </summary>
		static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	}
}
