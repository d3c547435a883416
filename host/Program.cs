using System;
using System.IO;
using UnityEngine;

namespace Host {
	// The start: builds presplash, then plays one typed command a line (standard input, or the file named as argument).
	public static class Program {
		public static void Main(string[] args) {
			TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
			Game.Boot();
			string line;
			while (!Engine.QuitRequested && (line = input.ReadLine()) != null) {
				if (!Commands.Run(line)) break;
			}
			Commands.Run("quit");	// the end of input too
			Game.Stop();
		}
	}
}
