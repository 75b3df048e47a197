/*
 * Tests the lineup list reached from the game menu, the site button whose URL comes from a server,
 * the debug print form and money editor, and the parsing of lineup lines. URL opening is checked
 * in the captured output, where opened addresses appear after "OpenURL". Field reads private
 * fields through reflection so that the tests can see form state without public accessors.
 */
using System;
using System.Net;
using System.Reflection;
using bririlin.common.cfg;
using form;
using Xunit;

public class AppsTests {

	/// <summary>
	/// Looks up a public or non-public instance field by name; a wrong name makes GetField return
	/// null, and the call then throws.
	/// </summary>
	static T Field<T>(object o, string name) {
		return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
	}

	[Fact]
	public void OtherAppsButtonOpensTheListAndItsSites() {
		using (Play p = new Play().NewGame()) {
			p.Key(Play.SOFT2);
			p.Frames(4);
			// Once soft key 2 has opened the menu and four frames have passed, this tap lands on
			// the button that opens the lineup.
			p.Tap(210, 90);
			LineupForm l = Assert.IsType<LineupForm>(p.Top);
			// Focus starts on item 1. Moving UP and pressing FIRE leaves state_ at 0, while DOWN
			// and FIRE enter state_ 1, where a further FIRE opens the site.
			Assert.Equal(1, l.focus_);
			p.Key(Play.UP);
			p.Key(Play.FIRE);
			Assert.Equal(0, Field<int>(l, "state_"));
			p.Key(Play.DOWN);
			p.Key(Play.FIRE);
			Assert.Equal(1, Field<int>(l, "state_"));
			p.Key(Play.FIRE);
			Assert.Contains("OpenURL " + GameDefines.URL_SITE, p.Out.ToString());
			// SOFT2 steps back one state; the two SOFT2 presses at the end first return to state_
			// 0 and then leave the lineup.
			p.Key(Play.SOFT2);
			p.Key(Play.DOWN);
			p.Key(Play.FIRE);
			p.Key(Play.FIRE);
			Assert.Contains("OpenURL http://phobos.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=1150&mt=8", p.Out.ToString());
			p.Key(Play.SOFT2);
			Assert.Equal(0, Field<int>(l, "state_"));
			p.Key(Play.SOFT2);
			Assert.IsType<SubForm>(p.Top);
		}
	}

	[Fact]
	public void SiteButtonOpensTheFetchedSite() {
		// Config.SERVER_URL is static and is restored in finally so that later tests see the
		// original value.
		string old = Config.SERVER_URL;
		HttpListener server = Play.ServeOnce("1~1~http://127.0.0.1/self");
		// It is cleared so that UntilTimed waits for this server's reply, not a value left over
		// from an earlier test.
		GameDefines.ButtonsURL_SeltSite = null;
		try {
			using (Play p = new Play().NewGame()) {
				p.UntilTimed(() => GameDefines.ButtonsURL_SeltSite != null);
				p.Key(Play.SOFT2);
				p.Frames(4);
				p.Tap(210, 140);
				Assert.Contains("OpenURL http://127.0.0.1/self", p.Out.ToString());
			}
		} finally {
			Config.SERVER_URL = old;
			server.Stop();
		}
	}

	[Fact]
	public void DebugModeDrawsThePrintFormAndOpensTheMoneyEditor() {
		// Debug is a static switch, so finally turns it off even when an assertion fails.
		Config.DEBUG = true;
		try {
			using (Play p = new Play()) {
				p.ToTitle();
				// Two presses of key 0 turn the pixel at (238, 258) from white to black, which
				// shows the print form changing its drawing.
				Assert.Equal(SkiaSharp.SKColors.White, p.App.GetScreen().GetPixel(238, 258));
				p.Key(0);
				p.Key(0);
				Assert.Equal(SkiaSharp.SKColors.Black, p.App.GetScreen().GetPixel(238, 258));
				p.NewGame();
				long money = GameForm.Shikin;
				// In debug mode key 9 opens the money editor. RIGHT then SOFT2 closes it and adds
				// 10000 to the money.
				p.Key(9);
				Assert.IsType<DebugForm>(p.Top);
				p.Key(Play.RIGHT);
				p.Key(Play.SOFT2);
				Assert.IsType<GameForm>(p.Top);
				Assert.Equal(money + 10000, GameForm.Shikin);
			}
		} finally {
			Config.DEBUG = false;
		}
		// Without debug, key 9 leaves the game form on top.
		using (Play p = new Play().NewGame()) {
			p.Key(9);
			Assert.IsType<GameForm>(p.Top);
		}
	}

	[Fact]
	public void LineupLinesWithoutTextOrUrl() {
		// LineupObj is a private nested type built from one tab-separated line.
		Type t = typeof(LineupForm).GetNestedType("LineupObj", BindingFlags.NonPublic);
		// The first field becomes icon_, the third gameId_ (77) and the fourth explain_, and <pid>
		// in the URL is replaced by Config.PID.
		object full = Activator.CreateInstance(t, "2\t1\t77\t説明\thttp://example.invalid/?pid=<pid>");
		Assert.Equal("http://example.invalid/?pid=" + Config.PID, Field<string>(full, "url_"));
		Assert.Equal(77, Field<int>(full, "gameId_"));
		// A line with only three fields still parses, and explain_ and url_ become empty strings
		// rather than null.
		object bare = Activator.CreateInstance(t, "3\t0\t0");
		Assert.Equal(3, Field<int>(bare, "icon_"));
		Assert.Equal("", Field<string>(bare, "explain_"));
		Assert.Equal("", Field<string>(bare, "url_"));
	}
}
