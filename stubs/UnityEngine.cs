// Stand-in for the Unity engine: the few UnityEngine members the program uses (input count, logging, application, audio source without a sound device).
using System;
using System.IO;

namespace UnityEngine {

	public class Input {

		public static int touchCount { get; set; }
	}

	public class Debug {

		public static void LogWarning(object message) {
			object[] a = message as object[];
			Console.Error.WriteLine(a != null ? string.Join(" ", a) : message);
		}
	}

	public class Application {

		public static bool quitRequested;

		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("POCKET_SAVE");
				if (string.IsNullOrEmpty(path)) {
					path = Path.Combine(Environment.CurrentDirectory, "save");
				}
				return path;
			}
		}

		public static void OpenURL(string url) {
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit() {
			quitRequested = true;
		}
	}

	public class AudioSource {

		public bool loop;
		public float volume = 1f;
		public bool mute;

		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = loop;
		}

		public void Stop() {
			isPlaying = false;
		}
	}
}
