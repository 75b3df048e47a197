using System;
using System.IO;
using System.Net;
using System.Threading;
using bririlin.common.cfg;
using bririlin.unity.form;
using bririlin.unity.ui;
using form;
using main;
using surface;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs main.MainApp frame by frame as the host does, with the saves in a folder of its own.
public sealed class Play : IDisposable {

	public readonly string Dir;
	public readonly MainApp App;
	public readonly StringWriter Out = new StringWriter();
	private readonly TextWriter stdout_ = Console.Out;
	public bool Running = true;

	public Play(string dir = null, string res = null) {
		Dir = dir ?? Path.Combine(Path.GetTempPath(), "pocket-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("POCKET_SAVE", Dir);
		Environment.SetEnvironmentVariable("POCKET_RES", res);
		Console.SetOut(Out);
		App = new MainApp(240, 400);
		App.Start();
	}

	public FormBase Top => FormManager.GetInstance().GetTopForm();

	public void Frames(int n) {
		// Once Update returns false, no further frames run.
		for (int i = 0; i < n && Running; i++) {
			Running = App.Update();
		}
	}

	public void Until(Func<bool> done, int maxFrames = 400) {
		for (int i = 0; i < maxFrames && Running && !done(); i++) {
			Running = App.Update();
		}
		// The check is repeated after the loop, so hitting the frame limit or the app stopping
		// both fail here, naming the top form.
		Assert.True(done(), "condition not reached; top form: " + Top);
	}

	// Frames at the game's 30 fps for up to seconds: a wait for another thread, such as a server's answer.
	public void UntilTimed(Func<bool> done, int seconds = 5) {
		// The sleep is 1000 / 30 = 33 ms in integer division, so the default 5 s allows 150
		// frames.
		for (int i = 0; i < seconds * 30 && Running && !done(); i++) {
			Running = App.Update();
			Thread.Sleep(1000 / 30);
		}
		Assert.True(done(), "condition not reached in " + seconds + " s; top form: " + Top);
	}

	public Play ToTitle() {
		Until(() => Top is TitleForm);
		Frames(2);
		return this;
	}

	// スタート, the slot (LEFT/RIGHT), the empty slot's map select, the field: a new game on the field screen.
	public Play NewGame(int field = 0, int slot = 0) {
		ToTitle();
		Key(FIRE);
		// Only one RIGHT press is made, so the target slot must be one step right of the current
		// selection.
		if (TitleForm.selectSave_ != slot) {
			Key(RIGHT);
		}
		Key(FIRE);
		Until(() => GameForm.ModeForm == 33);
		for (int i = 0; i < field; i++) {
			Key(DOWN);
		}
		Key(FIRE);
		Until(() => Top is GameForm);
		Frames(2);
		return this;
	}

	public void Key(int code) {
		// Key codes are bit positions in the mask, so FIRE (20) sends 1 << 20 = 1048576.
		Canvas.GetInstance().KeyClick(1 << code);
		Frames(1);
	}

	public void Tap(int x, int y) {
		GameView.GetInstance().OnTouchDown(x, y);
		Frames(1);
		GameView.GetInstance().OnTouchUp(x, y);
		Frames(2);
	}

	public void Dispose() {
		Console.SetOut(stdout_);
		Environment.SetEnvironmentVariable("POCKET_RES", null);
	}

	// A local HTTP server answering one request with body; the server setting points at it.
	public static HttpListener ServeOnce(string body) {
		HttpListener server = new HttpListener();
		// Ports fall in 20000 to 39999.
		int port = 20000 + new Random().Next(20000);
		server.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.Start();
		new Thread(() => {
			try {
				HttpListenerContext c = server.GetContext();
				byte[] data = System.Text.Encoding.UTF8.GetBytes(body);
				c.Response.OutputStream.Write(data, 0, data.Length);
				c.Response.Close();
			} catch (HttpListenerException) {
			}
		}).Start();
		Config.SERVER_URL = "http://127.0.0.1:" + port + "/";
		return server;
	}

	public const int LEFT = 16, UP = 17, RIGHT = 18, DOWN = 19, FIRE = 20, SOFT1 = 21, SOFT2 = 22, SHARP = 11;
}
