// The host's part: the program that plays the engine. It loads "Splash", then reads one command
// a line from standard input, echoing each; the end of input quits.
using System;

namespace Example
{
	static class Program
	{
		static void Main(string[] args)
		{
			string data = "save";
			for (int i = 0; i + 1 < args.Length; i++)
				if (args[i] == "--data") data = args[i + 1];
			Session session = Session.Start(data);
			string line;
			while (!session.Quit && (line = Console.ReadLine()) != null) session.Run(line);
			if (!session.Quit) session.Run("quit");
		}
	}
}
