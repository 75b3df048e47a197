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
		c.SetKeyRepeatInterval(3);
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
		c.DecideKeyState();
		Assert.False(c.CheckKeyState(Canvas.KEY_DOWN));
		c.SetKeyState(19, false);
		c.UpdateKeys();
		c.KeyClick(Canvas.KEY_FIRE);
		c.UpdateKeys();
		Assert.True(c.CheckKeyPulse(Canvas.KEY_FIRE));
		Assert.False(c.CheckKeyState(Canvas.KEY_DOWN));
	}

	[Fact]
	public void ResourceArchivesReadImagesSpritesAndRefuseBrokenData() {
		ResourceManager rm = new ResourceManager(null, null, null, null, null, null, null);
		rm.Load(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "res", "com.dat")), 3);
		Assert.Equal(240, rm.img[88].GetWidth());
		Assert.Equal(6, rm.seb[4].GetSprite(0, 0)[4]);
		Assert.Equal(new int[] { -4, -4, 8, 8 }, rm.seb[0].GetRect(1));
		ResourceManager broken = new ResourceManager(null, null, null, null, null, null, null);
		Assert.ThrowsAny<Exception>(() => broken.Load(new byte[0], 3));
	}

	[Fact]
	public void RecordStoreKeepsRecordsAsFiles() {
		string dir = Path.Combine(Path.GetTempPath(), "pocket-rs-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("POCKET_SAVE", dir);
		Assert.ThrowsAny<IOException>(() => RecordStore.OpenRecordStore(0));
		RecordStore.CreateRecordStore();
		RecordStore rs = RecordStore.OpenRecordStore(0);
		Assert.Equal(1, rs.AddRecord(16));
		rs.SetRecord(1, new byte[] { 1, 2, 3 });
		rs.CloseRecordStore();
		Assert.Equal(new byte[] { 1, 2, 3 }, RecordStore.OpenRecordStore(0).GetRecord(1));
	}

	[Fact]
	public void StreamUtilRoundTripsEveryType() {
		ByteArrayOutputStream os = new ByteArrayOutputStream();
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
		Assert.Equal("場所(3,4)", MyFormBase.LT("場所(<0>,<1>)", "3\t4"));
		Assert.Equal("5月", MyFormBase.LT("<0>月", 5));
		Assert.Equal("費用 1,200円", MyFormBase.LT("費用 <0>", MyFormBase.YEN(1200)));
	}
}
