/*
 * Reads a whole resource file from the directory named by an environment variable, or from "res"
 * under the application base directory, and throws FileNotFoundException when the file is absent.
 */
using System;
using System.IO;

namespace bririlin.unity.io {

	public class Storage {

		public static byte[] Read(int type, bool b, string name) {
			string dir = Environment.GetEnvironmentVariable("POCKET_RES");
			if (string.IsNullOrEmpty(dir)) {
				dir = Path.Combine(AppContext.BaseDirectory, "res");
			}
			string path = Path.Combine(dir, name);
			if (!File.Exists(path)) {
				throw new FileNotFoundException("resource not found: " + path, path);
			}
			return File.ReadAllBytes(path);
		}
	}
}
