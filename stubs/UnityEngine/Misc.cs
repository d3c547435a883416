// Stands in for small UnityEngine types: Screen (a 720x1280 phone), Texture/Texture2D (size only, no pixels),
// MissingReferenceException.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public class MissingReferenceException : SystemException
	{
		public MissingReferenceException() { }
		public MissingReferenceException(string message) : base(message) { }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		// Takes the size from a PNG header; any other data keeps the current size.
		public bool LoadImage(byte[] data)
		{
			if (data != null && data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = BigEndian(data, 16);
				height = BigEndian(data, 20);
			}
			return true;
		}

		public void Apply() { }

		// A valid PNG of the texture's size, every pixel transparent.
		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			PutBigEndian(header, 0, width);
			PutBigEndian(header, 4, height);
			header[8] = 8;  // bit depth
			header[9] = 6;  // RGBA
			Chunk(png, "IHDR", header);
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
			{
				byte[] row = new byte[1 + 4 * width];
				for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
			}
			Chunk(png, "IDAT", pixels.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(MemoryStream png, string type, byte[] data)
		{
			byte[] b = new byte[12 + data.Length];
			PutBigEndian(b, 0, data.Length);
			for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
			Array.Copy(data, 0, b, 8, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			PutBigEndian(b, 8 + data.Length, (int)~crc);
			png.Write(b, 0, b.Length);
		}

		static int BigEndian(byte[] b, int i) { return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3]; }

		static void PutBigEndian(byte[] b, int i, int v)
		{
			b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v;
		}
	}
}
