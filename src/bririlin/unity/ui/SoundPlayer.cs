/*
 * Holds the shared volume (0..255, default 255) and mute settings for sound types 0 and 1; any
 * other type throws IndexOutOfRangeException.
 */
using System;

namespace bririlin.unity.ui {

	public class SoundPlayer {

		private static readonly SoundPlayer instance_ = new SoundPlayer();

		private int[] volume_ = {255, 255};
		private bool[] mute_ = {false, false};

		public static SoundPlayer GetInstance() {
			return instance_;
		}

		public void SetVolume(int type, int vol) {
			volume_[type] = vol;
		}

		public int GetVolume(int type) {
			return volume_[type];
		}

		public void SetMute(int type, bool mute) {
			mute_[type] = mute;
		}

		public bool IsMute(int type) {
			return mute_[type];
		}
	}
}
