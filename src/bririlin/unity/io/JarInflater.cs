/*
 * Reads entries from an in-memory zip archive. GetData returns an entry's bytes by full name, or
 * null when it is absent. GetNames lists the names in archive order, and all reads must come
 * before Close disposes the archive.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace bririlin.unity.io {

	public class JarInflater {

		private ZipArchive zip_;

		public JarInflater(byte[] zip) {
			zip_ = new ZipArchive(new MemoryStream(zip), ZipArchiveMode.Read);
		}

		public byte[] GetData(string entry) {
			ZipArchiveEntry e = zip_.GetEntry(entry);
			if (e == null) {
				return null;
			}
			using (Stream s = e.Open()) {
				MemoryStream m = new MemoryStream();
				s.CopyTo(m);
				return m.ToArray();
			}
		}

		internal string[] GetNames() {
			string[] names = new string[zip_.Entries.Count];
			for (int i = 0; i < names.Length; i++) {
				names[i] = zip_.Entries[i].FullName;
			}
			return names;
		}

		public void Close() {
			zip_.Dispose();
		}
	}
}
