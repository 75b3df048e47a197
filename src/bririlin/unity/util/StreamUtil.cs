/*
 * Reads and writes big-endian integers and length-prefixed UTF-8 strings on Java-style streams;
 * each reader matches the writer of the same width.
 */
using System;
using System.IO;
using System.Text;
using java.io;

namespace bririlin.unity.util {

	public class StreamUtil {

		private static int Next(InputStream s) {
			int b = s.Read();
			// A negative read marks the end of the stream and becomes EndOfStreamException, so a
			// partial value is never returned.
			if (b < 0) {
				throw new EndOfStreamException();
			}
			return b;
		}

		public static sbyte ReadByte(InputStream s) {
			return (sbyte)Next(s);
		}

		public static short ReadShort(InputStream s) {
			// Operands are evaluated left to right, so the first byte becomes the high byte: 0x12
			// then 0x34 gives 0x1234.
			return (short)((Next(s) << 8) | Next(s));
		}

		public static int ReadInt(InputStream s) {
			int v = 0;
			for (int i = 0; i < 4; i++) {
				// The bytes FF FF FF FF give -1 because the last shift reaches the sign bit.
				v = (v << 8) | Next(s);
			}
			return v;
		}

		public static long ReadLong(InputStream s) {
			long v = 0;
			for (int i = 0; i < 8; i++) {
				v = (v << 8) | (long)Next(s);
			}
			return v;
		}

		public static string ReadString(InputStream s) {
			int len = ReadInt(s);
			// A length of -1, which WriteString writes for null, reads back as null, and so does
			// any other negative length.
			if (len < 0) {
				return null;
			}
			byte[] data = new byte[len];
			for (int i = 0; i < len; i++) {
				data[i] = (byte)Next(s);
			}
			return Encoding.UTF8.GetString(data);
		}

		public static void WriteByte(OutputStream s, int v) {
			s.Write(v & 0xff);
		}

		public static void WriteShort(OutputStream s, int v) {
			s.Write((v >> 8) & 0xff);
			s.Write(v & 0xff);
		}

		public static void WriteInt(OutputStream s, int v) {
			for (int i = 24; i >= 0; i -= 8) {
				// 0x01020304 is written as 1, 2, 3, 4.
				s.Write((v >> i) & 0xff);
			}
		}

		public static void WriteLong(OutputStream s, long v) {
			for (int i = 56; i >= 0; i -= 8) {
				s.Write((int)((v >> i) & 0xff));
			}
		}

		public static void WriteString(OutputStream s, string v) {
			if (v == null) {
				WriteInt(s, -1);
				return;
			}
			byte[] data = Encoding.UTF8.GetBytes(v);
			WriteInt(s, data.Length);
			for (int i = 0; i < data.Length; i++) {
				s.Write(data[i]);
			}
		}
	}
}
