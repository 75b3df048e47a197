/*
 * Wraps an audio source whose loop, volume and mute settings come from its own fields and from the
 * shared SoundPlayer at the moment Play is called.
 */
using System;
using bririlin.unity.ui;
using UnityEngine;

namespace bririlin.unity.io {

	public class Sound {

		private AudioSource source_ = new AudioSource();
		private int loop_;
		private int type_;

		public void SetLoop(int n) {
			loop_ = n;
		}

		public void SetSoundType(int t) {
			type_ = t;
		}

		public int GetState() {
			// Returns 2 while playing and 0 otherwise.
			return source_.isPlaying ? 2 : 0;
		}

		public void Play() {
			SoundPlayer player = SoundPlayer.GetInstance();
			// A negative loop count means loop forever; volume 0..255 is mapped to 0..1, so later
			// SoundPlayer changes take effect only on the next Play.
			source_.loop = loop_ < 0;
			source_.volume = player.GetVolume(type_) / 255f;
			source_.mute = player.IsMute(type_);
			source_.Play();
		}

		public void Stop() {
			source_.Stop();
		}
	}
}
