/*
 * Tests framework pieces: key pulse, repeat and decided state in Canvas; loading resource
 * archives; keeping records as files; round trips through StreamUtil; and filling LT placeholders.
 * TouchDispatchTests draws a form that registers touch areas, then checks that taps reach that
 * form as type and value pairs or as key pulses, and that dragging inside a strip updates the
 * value.
 */
using System;
using System.IO;
using bririlin.unity.io;
using bririlin.unity.ui;
using bririlin.unity.util;
using form;
using java.io;
using Xunit;

public class FrameworkTests {

	[Fact]
	public void KeyPulseRepeatAndDecidedKeys() {
		Canvas c = new Canvas();
		// With a repeat interval of 3, a held key repeats on update 1 and again on update 5, but
		// not on update 2.
		c.SetKeyRepeatInterval(3);
		// Raw key code 19 is reported as KEY_DOWN.
		c.SetKeyState(19, true);
		c.UpdateKeys();
		Assert.True(c.CheckKeyPulse(Canvas.KEY_DOWN));
		Assert.True(c.CheckKeyRepeat(Canvas.KEY_DOWN));
		c.UpdateKeys();
		Assert.False(c.CheckKeyPulse(Canvas.KEY_DOWN));
		Assert.False(c.CheckKeyRepeat(Canvas.KEY_DOWN));
		Assert.True(c.CheckKeyState(Canvas.KEY_DOWN));
		c.UpdateKeys();
		c.UpdateKeys();
		c.UpdateKeys();
		Assert.True(c.CheckKeyRepeat(Canvas.KEY_DOWN));
		// DecideKeyState makes a key still held read as not pressed, so one press is not handled
		// twice.
		c.DecideKeyState();
		Assert.False(c.CheckKeyState(Canvas.KEY_DOWN));
		c.SetKeyState(19, false);
		c.UpdateKeys();
		// KeyClick queues a single press that shows as a pulse on the next UpdateKeys.
		c.KeyClick(Canvas.KEY_FIRE);
		c.UpdateKeys();
		Assert.True(c.CheckKeyPulse(Canvas.KEY_FIRE));
		Assert.False(c.CheckKeyState(Canvas.KEY_DOWN));
	}

	[Fact]
	public void ResourceArchivesReadImagesSpritesAndRefuseBrokenData() {
		ResourceManager rm = new ResourceManager(null, null, null, null, null, null, null);
		// Loads the common archive; the assertions pin image 88's width, one sprite value and one
		// sprite rectangle.
		rm.Load(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "res", "com.dat")), 3);
		Assert.Equal(240, rm.img[88].GetWidth());
		Assert.Equal(6, rm.seb[4].GetSprite(0, 0)[4]);
		Assert.Equal(new int[] { -4, -4, 8, 8 }, rm.seb[0].GetRect(1));
		ResourceManager broken = new ResourceManager(null, null, null, null, null, null, null);
		// An empty archive must throw instead of leaving half-loaded tables.
		Assert.ThrowsAny<Exception>(() => broken.Load(new byte[0], 3));
	}

	[Fact]
	public void RecordStoreKeepsRecordsAsFiles() {
		string dir = Path.Combine(Path.GetTempPath(), "pocket-rs-" + Guid.NewGuid().ToString("N"));
		// persistentDataPath reads POCKET_SAVE, so the record store is created in this fresh
		// directory.
		Environment.SetEnvironmentVariable("POCKET_SAVE", dir);
		// Opening a store before it has been created throws an IOException.
		Assert.ThrowsAny<IOException>(() => RecordStore.OpenRecordStore(0));
		RecordStore.CreateRecordStore();
		RecordStore rs = RecordStore.OpenRecordStore(0);
		// The first record added gets id 1. After SetRecord replaces its bytes, reopening the
		// store returns them.
		Assert.Equal(1, rs.AddRecord(16));
		rs.SetRecord(1, new byte[] { 1, 2, 3 });
		rs.CloseRecordStore();
		Assert.Equal(new byte[] { 1, 2, 3 }, RecordStore.OpenRecordStore(0).GetRecord(1));
	}

	[Fact]
	public void StreamUtilRoundTripsEveryType() {
		ByteArrayOutputStream os = new ByteArrayOutputStream();
		// Negative values, a long beyond int range, non-ASCII text and a null string are all
		// covered; null comes back as null, and reading past the end throws.
		StreamUtil.WriteByte(os, -3);
		StreamUtil.WriteShort(os, -300);
		StreamUtil.WriteInt(os, 123456789);
		StreamUtil.WriteLong(os, -9876543210L);
		StreamUtil.WriteString(os, "名門");
		StreamUtil.WriteString(os, null);
		InputStream var_is = new ByteArrayInputStream(os.ToByteArray());
		Assert.Equal(-3, StreamUtil.ReadByte(var_is));
		Assert.Equal(-300, StreamUtil.ReadShort(var_is));
		Assert.Equal(123456789, StreamUtil.ReadInt(var_is));
		Assert.Equal(-9876543210L, StreamUtil.ReadLong(var_is));
		Assert.Equal("名門", StreamUtil.ReadString(var_is));
		Assert.Null(StreamUtil.ReadString(var_is));
		Assert.ThrowsAny<Exception>(() => StreamUtil.ReadInt(var_is));
	}

	[Fact]
	public void LtFillsPlaceholders() {
		// <n> takes the nth tab-separated piece of a string or a single value; YEN(1200) gives
		// "1,200円".
		Assert.Equal("場所(3,4)", MyFormBase.LT("場所(<0>,<1>)", "3\t4"));
		Assert.Equal("5月", MyFormBase.LT("<0>月", 5));
		Assert.Equal("費用 1,200円", MyFormBase.LT("費用 <0>", MyFormBase.YEN(1200)));
	}
}

public class TouchDispatchTests {

	/// <summary>
	/// A form that only registers touch areas and records the last type and value passed to
	/// SetTouchValue.
	/// </summary>
	class AreaForm : bririlin.unity.form.FormBase {
		public int type_ = -1, value_ = -1;
		public AreaForm() : base(9) {}
		public override void Draw(Graphics g) {
			// With the origin moved to (0, 80), every area lies 80 pixels lower on screen; the
			// first one covers y 90 to 110, so the tap at (20, 95) hits it.
			g.SetOrigin(0, 80);
			// A tap here sets type 131072 and value 3 and also gives a FIRE pulse.
			surface.GameView.AddTouch(g, 11, 10, 10, 50, 20, 131072 | 3);
			// This area sets value 1 and gives a LEFT pulse.
			surface.GameView.AddTouch(g, 28, 100, 10, 20, 20, 131073, bririlin.unity.surface.TouchOption.Create(4).ExtendValues(65552));
			// A strip at x 200 to 210 and screen y 80 to 180: touching its bottom gives value 9
			// and dragging to its top gives 0.
			surface.GameView.AddTouch(g, 14, 200, 0, 10, 100, 262144, bririlin.unity.surface.TouchOption.Create(12, 3, 131072));
			// This area covers screen y 180 to 200 and gives a SOFT2 pulse.
			surface.GameView.AddTouch(g, 2, 10, 100, 50, 20, 5, bririlin.unity.surface.TouchOption.Create().Flag(64));
			// the whole screen, registered last, takes only the taps that miss the other areas
			surface.GameView.AddTouch(4, 22, bririlin.unity.surface.TouchOption.Create(2));
		}
		public override void SetTouchValue(int type, int value) {
			type_ = type;
			value_ = value;
		}
	}

	[Fact]
	public void TapsReachTheTopFormsAreasByComponent() {
		Canvas c = new Canvas();
		surface.GameView view = new surface.GameView(240, 400);
		FormManager fm = new FormManager();
		AreaForm f = new AreaForm();
		fm.Push(f);
		Graphics g = new Graphics(new SkiaSharp.SKBitmap(240, 400));
		fm.Draw(g);
		// Touch down and up followed by UpdateKeys, so pulses raised by the tap become visible.
		void Tap(int x, int y) { view.OnTouchDown(x, y); view.OnTouchUp(x, y); c.UpdateKeys(); }
		Tap(20, 95);
		Assert.Equal(131072, f.type_);
		Assert.Equal(3, f.value_);
		Assert.True(c.CheckKeyPulse(Canvas.KEY_FIRE));
		Tap(110, 95);
		Assert.Equal(1, f.value_);
		Assert.True(c.CheckKeyPulse(Canvas.KEY_LEFT));
		Tap(20, 185);
		Assert.True(c.CheckKeyPulse(Canvas.KEY_SOFT2));
		view.OnTouchDown(205, 80 + 99);
		Assert.Equal(262144, f.type_);
		Assert.Equal(9, f.value_);
		view.OnTouchMove(205, 80);
		Assert.Equal(0, f.value_);
		view.OnTouchUp(205, 80);
		c.UpdateKeys();
		// After a drag on the strip, releasing raises neither FIRE nor SOFT2.
		Assert.False(c.CheckKeyPulse(Canvas.KEY_FIRE | Canvas.KEY_SOFT2));
	}
}
