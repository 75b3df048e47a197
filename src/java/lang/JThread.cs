/*
 * Wraps a runnable or a delegate and runs it on a new background thread when Start is called.
 * Background threads do not keep the process alive. Sleep casts its milliseconds to int.
 */
using System;
using System.Threading;

namespace java.lang {

	public class JThread {

		private Action run_;
		private Thread thread_;

		public JThread(JRunnable r) {
			run_ = r.Run;
		}

		public JThread(Action run) {
			run_ = run;
		}

		public void Start() {
			thread_ = new Thread(new ThreadStart(run_));
			thread_.IsBackground = true;
			thread_.Start();
		}

		public static void Sleep(long ms) {
			Thread.Sleep((int)ms);
		}
	}
}
