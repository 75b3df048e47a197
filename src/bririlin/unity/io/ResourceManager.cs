/*
 * Loads a packed archive into three arrays indexed by the numeric base names of its entries, so
 * "5.png" lands in img[5]. Load sizes each array from the largest index for that extension and
 * fills the slots that have entries. DrawSeb draws a sprite sequence against the shared img array,
 * and Dispose releases the images and stops the sounds.
 */
using System;
using System.IO;
using bririlin.unity.ui;

namespace bririlin.unity.io {

	public class ResourceManager {

		public Image[] img;
		public Seb[] seb;
		public Sound[] sound;

		public ResourceManager(object a, object b, object c, object d, object e, object f, object g) {
		}

		public void Load(string fileName, int mode) {
			Load(Storage.Read(3, false, fileName), mode);
		}

		public void Load(byte[] data, int mode) {
			if (data == null || data.Length == 0) {
				throw new IOException("empty resource data");
			}
			JarInflater jar = new JarInflater(data);
			try {
				string[] names = jar.GetNames();
				// With the names "0.png" and "5.png", img gets length 6 and slots 1 to 4 stay
				// null; with no .png entry MaxIndex gives -1 and the array is empty.
				img = new Image[MaxIndex(names, ".png") + 1];
				seb = new Seb[MaxIndex(names, ".seb") + 1];
				sound = new Sound[MaxIndex(names, ".wav") + 1];
				foreach (string name in names) {
					int n = Index(name);
					// Entries whose base name is not a non-negative integer are skipped.
					if (n < 0) {
						continue;
					}
					if (name.EndsWith(".png")) {
						img[n] = Image.Load(jar.GetData(name), Image.Format.Default, Image.Filter.Default);
					} else if (name.EndsWith(".seb")) {
						seb[n] = new Seb(jar.GetData(name));
					} else if (name.EndsWith(".wav")) {
						sound[n] = new Sound();
					}
				}
			} finally {
				// This runs even when a decode throws, and in that case the arrays are left partly
				// filled.
				jar.Close();
			}
		}

		private static int Index(string name) {
			int n;
			// The n >= 0 test stops a name like "-1.png" from taking a slot.
			if (int.TryParse(Path.GetFileNameWithoutExtension(name), out n) && n >= 0) {
				return n;
			}
			return -1;
		}

		private static int MaxIndex(string[] names, string ext) {
			int max = -1;
			foreach (string name in names) {
				if (name.EndsWith(ext)) {
					max = Math.Max(max, Index(name));
				}
			}
			return max;
		}

		public void DrawSeb(Graphics g, float x, float y, int sebIndex, int frame) {
			// Coordinates are truncated toward zero, and the image indexes inside the sequence
			// refer to img.
			seb[sebIndex].DrawFrame(g, (int)x, (int)y, img, frame, -1);
		}

		public void Dispose() {
			if (img != null) {
				foreach (Image i in img) {
					if (i != null) {
						i.Dispose();
					}
				}
			}
			if (sound != null) {
				foreach (Sound s in sound) {
					if (s != null) {
						s.Stop();
					}
				}
			}
		}
	}
}
