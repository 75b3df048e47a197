using System;
using System.IO;
using UnityEngine;

namespace bririlin.unity.io {

	public class RecordStore {

		private string dir_;

		private RecordStore(string dir) {
			dir_ = dir;
		}

		public static void CreateRecordStore() {
			Directory.CreateDirectory(Application.persistentDataPath);
		}

		/// <summary>
		/// Stores numbered records as files "id.rec" in a folder "rsN" under Unity's persistent
		/// data path. CreateRecordStore must run first, or this throws IOException. Each call opens
		/// and closes its file itself, so CloseRecordStore has nothing to do.
		/// </summary>
		public static RecordStore OpenRecordStore(int n) {
			string baseDir = Application.persistentDataPath;
			if (!Directory.Exists(baseDir)) {
				throw new IOException("record store not created: " + baseDir);
			}
			string dir = Path.Combine(baseDir, "rs" + n);
			Directory.CreateDirectory(dir);
			return new RecordStore(dir);
		}

		private string FileOf(int id) {
			return Path.Combine(dir_, id + ".rec");
		}

		public int AddRecord(int size) {
			return AddRecord(new byte[size]);
		}

		public int AddRecord(byte[] data) {
			// The search starts at the file count plus one and moves past taken ids, so the first
			// id is 1. With 1.rec and 3.rec present, it tries 3 and writes 4.rec.
			int id = GetNumRecords() + 1;
			while (File.Exists(FileOf(id))) {
				id++;
			}
			File.WriteAllBytes(FileOf(id), data);
			return id;
		}

		public int GetNumRecords() {
			return Directory.GetFiles(dir_, "*.rec").Length;
		}

		public byte[] GetRecord(int id) {
			// Reading an id that has no file throws, because File.ReadAllBytes requires the file
			// to exist.
			return File.ReadAllBytes(FileOf(id));
		}

		public void SetRecord(int id, byte[] data) {
			// Creates the file or overwrites it, so setting an id that was never added also
			// creates it.
			File.WriteAllBytes(FileOf(id), data);
		}

		public void CloseRecordStore() {
		}
	}
}
