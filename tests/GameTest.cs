using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MagicTemple.Tests {
	// Base of every test: a fresh empty data folder, a reset engine, the host's scenes registered, the console captured.
	public abstract class GameTest : IDisposable {
		readonly string data = Path.Combine(Path.GetTempPath(), "magictemple-test-" + Guid.NewGuid().ToString("N"));
		readonly TextWriter console = Console.Out;
		readonly StringWriter output = new StringWriter();

		protected GameTest() {
			Directory.CreateDirectory(data);
			Environment.SetEnvironmentVariable("MAGICTEMPLE_DATA", data);
			Console.SetOut(output);
			Game.Register();
			Engine.Reset();
			// Each test is a fresh start of the app: the Games SDK's static state too.
			typeof(GamesSDKNamespace.GamesSDK).GetField("isInitialized", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
		}

		// What the host printed so far: game logs, "scene: NAME" lines, command errors.
		protected string Output => output.ToString();

		protected static void Run(params string[] commands) {
			foreach (string command in commands) Commands.Run(command);
		}

		protected static string Show() => Commands.Show();

		public void Dispose() {
			Console.SetOut(console);
			Directory.Delete(data, true);
		}
	}
}
