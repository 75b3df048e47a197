// The example host: it plays Unity's part for main.MainApp. It makes the start class, calls it once a frame (30 fps),
// turns an input script into key presses, taps, drags and pinches, and writes the screen to PNG where the script says.
// Script: steps separated by ';' or new lines, each "FRAME COMMAND ARGS":
//   key NAME|CODE (press for one frame)   down CODE / up CODE (hold, release)   tap X Y   drag X1 Y1 X2 Y2
//   pinch X Y AMOUNT   back   shot FILE.png   end (stop at that frame; the program also stops when no form is left)
// Key names: LEFT UP RIGHT DOWN FIRE SOFT1 SOFT2, digits 0-9, # (11).
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using SkiaSharp;
using bririlin.unity.ui;
using main;
using surface;

public static class Host {

	static readonly Dictionary<string, int> KEYS = new Dictionary<string, int> {
		{ "LEFT", 16 }, { "UP", 17 }, { "RIGHT", 18 }, { "DOWN", 19 }, { "FIRE", 20 }, { "SOFT1", 21 }, { "SOFT2", 22 }, { "#", 11 },
	};

	public static int Main(string[] args) {
		// With no argument the run covers frames 0 to 300, unless the program stops earlier.
		string script = args.Length > 0 ? args[0] : "end 300";
		// The argument is read as a script file path if that file exists, and as the script text
		// otherwise.
		if (File.Exists(script)) {
			script = File.ReadAllText(script);
		}
		var steps = new List<string[]>();
		foreach (string s in script.Split(new[] { ';', '\n' }, StringSplitOptions.RemoveEmptyEntries)) {
			if (s.Trim().Length > 0) {
				// Trim also removes the '\r' of CRLF lines.
				steps.Add(s.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
		}
		MainApp app = new MainApp(240, 400);
		app.Start();
		Canvas canvas = Canvas.GetInstance();
		GameView view = GameView.GetInstance();
		var later = new List<(int frame, Action act)>();
		int end = int.MaxValue;
		foreach (string[] st in steps) {
			// Both "end N" and "N end" set the last frame. A later end step overrides an earlier
			// one.
			if (st[0] == "end") {
				end = int.Parse(st[1]);
			} else if (st[1] == "end") {
				end = int.Parse(st[0]);
			}
		}
		// The end frame is inclusive and still runs.
		for (int frame = 0; frame <= end; frame++) {
			long start = Environment.TickCount64;
			foreach (string[] st in steps) {
				if (st[0] != "end" && int.Parse(st[0]) == frame) {
					Run(st, frame, app, canvas, view, later);
				}
			}
			// Deferred actions run after the frame's script steps and before Update, so a release
			// always lands at least one Update after its press.
			foreach (var l in later.FindAll(l => l.frame == frame)) {
				l.act();
			}
			if (!app.Update()) {
				Console.WriteLine("program ended at frame " + frame);
				return 0;
			}
			// Paces the loop to about 30 fps: 33 ms minus the frame's own work, never negative.
			Thread.Sleep((int)Math.Max(0, 33 - (Environment.TickCount64 - start)));
		}
		return 0;
	}

	static void Run(string[] st, int frame, MainApp app, Canvas canvas, GameView view, List<(int, Action)> later) {
		// Non-numeric arguments become 0, so "tap 10 x" taps (10, 0).
		int[] n = Array.ConvertAll(st[2..], a => int.TryParse(a, out int v) ? v : 0);
		switch (st[1]) {
		case "key":
			// KeyClick takes a bit mask (FIRE becomes 1 << 20). SetKeyState below takes the plain
			// code.
			canvas.KeyClick(1 << (KEYS.ContainsKey(st[2]) ? KEYS[st[2]] : int.Parse(st[2])));
			break;
		case "down":
		case "up":
			canvas.SetKeyState(KEYS.ContainsKey(st[2]) ? KEYS[st[2]] : int.Parse(st[2]), st[1] == "down");
			break;
		case "tap":
			view.OnTouchDown(n[0], n[1]);
			later.Add((frame + 1, () => view.OnTouchUp(n[0], n[1])));
			break;
		case "drag":
			view.OnTouchDown(n[0], n[1]);
			for (int i = 1; i <= 5; i++) {
				// Five evenly spaced moves on the following frames. A drag from 0 to 100 gives 20,
				// 40, 60, 80, 100. x and y are new on each pass, so each closure keeps its own
				// point.
				int x = n[0] + (n[2] - n[0]) * i / 5, y = n[1] + (n[3] - n[1]) * i / 5;
				later.Add((frame + i, () => view.OnTouchMove(x, y)));
			}
			later.Add((frame + 6, () => view.OnTouchUp(n[2], n[3])));
			break;
		case "pinch":
			// touchCount stays 2 until the release on the next frame.
			UnityEngine.Input.touchCount = 2;
			view.OnTouchDown(n[0], n[1]);
			view.OnPinch(n[2]);
			later.Add((frame + 1, () => { view.OnTouchUp(n[0], n[1]); UnityEngine.Input.touchCount = 0; }));
			break;
		case "back":
			app.OnBackKey();
			break;
		case "shot":
			using (var f = File.Create(st[2])) {
				app.GetScreen().Encode(f, SKEncodedImageFormat.Png, 100);
			}
			Console.WriteLine("shot " + st[2] + " at frame " + frame);
			break;
		}
	}
}
