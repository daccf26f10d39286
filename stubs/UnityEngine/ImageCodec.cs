// The engine's stand-in: reading image sizes and writing PNG and baseline JPEG files for Texture2D.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	internal static class Crc32
	{
		static readonly uint[] s_Table = MakeTable();

		static uint[] MakeTable()
		{
			uint[] table = new uint[256];
			for (uint n = 0; n < 256; n++)
			{
				uint c = n;
				for (int k = 0; k < 8; k++)
					c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
				table[n] = c;
			}
			return table;
		}

		public static uint Compute(byte[] data, int offset, int count)
		{
			uint crc = 0xFFFFFFFFu;
			for (int i = offset; i < offset + count; i++)
				crc = s_Table[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
			return ~crc;
		}
	}

	// Texture rows run bottom-up; image files run top-down.
	internal static class ImageCodec
	{
		static readonly byte[] s_PngSignature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };

		public static bool IsPng(byte[] data)
		{
			if (data.Length < 24)
				return false;
			for (int i = 0; i < s_PngSignature.Length; i++)
				if (data[i] != s_PngSignature[i])
					return false;
			return true;
		}

		public static bool IsJpeg(byte[] data)
		{
			return data.Length > 4 && data[0] == 0xFF && data[1] == 0xD8;
		}

		public static bool ReadSize(byte[] data, out int width, out int height)
		{
			width = height = 0;
			if (IsPng(data))
			{
				width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
				return width > 0 && height > 0;
			}
			if (!IsJpeg(data))
				return false;
			int p = 2;
			while (p + 3 < data.Length)
			{
				if (data[p] != 0xFF)
					return false;
				byte marker = data[p + 1];
				if (marker == 0xFF)
				{
					p++;
					continue;
				}
				if (marker == 0x01 || (marker >= 0xD0 && marker <= 0xD9))
				{
					p += 2;
					continue;
				}
				int length = (data[p + 2] << 8) | data[p + 3];
				bool frame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
				if (frame && p + 8 < data.Length)
				{
					height = (data[p + 5] << 8) | data[p + 6];
					width = (data[p + 7] << 8) | data[p + 8];
					return width > 0 && height > 0;
				}
				p += 2 + length;
			}
			return false;
		}

		static byte ToByte(float f)
		{
			return (byte)Math.Round(Mathf.Clamp01(f) * 255f);
		}

		public static byte[] EncodePng(Color[] pixels, int width, int height)
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				byte[] row = new byte[1 + width * 4];
				for (int y = height - 1; y >= 0; y--)
				{
					for (int x = 0; x < width; x++)
					{
						Color c = pixels[y * width + x];
						row[1 + x * 4] = ToByte(c.r);
						row[2 + x * 4] = ToByte(c.g);
						row[3 + x * 4] = ToByte(c.b);
						row[4 + x * 4] = ToByte(c.a);
					}
					z.Write(row, 0, row.Length);
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(s_PngSignature, 0, s_PngSignature.Length);
			byte[] header = new byte[13];
			WriteBigEndian(header, 0, width);
			WriteBigEndian(header, 4, height);
			header[8] = 8;
			// Colour type 6 is 8-bit RGBA, so this stub always writes an alpha channel, while
			// Unity's EncodeToPNG leaves alpha out for RGB24 textures.
			header[9] = 6;
			WriteChunk(png, "IHDR", header);
			WriteChunk(png, "IDAT", raw.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteBigEndian(byte[] b, int offset, int value)
		{
			b[offset] = (byte)(value >> 24);
			b[offset + 1] = (byte)(value >> 16);
			b[offset + 2] = (byte)(value >> 8);
			b[offset + 3] = (byte)value;
		}

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] chunk = new byte[data.Length + 4];
			Encoding.ASCII.GetBytes(type, 0, 4, chunk, 0);
			Array.Copy(data, 0, chunk, 4, data.Length);
			byte[] num = new byte[4];
			WriteBigEndian(num, 0, data.Length);
			s.Write(num, 0, 4);
			s.Write(chunk, 0, chunk.Length);
			WriteBigEndian(num, 0, (int)Crc32.Compute(chunk, 0, chunk.Length));
			s.Write(num, 0, 4);
		}

		// Baseline JPEG, three components at full resolution. The quantisation tables are the JPEG standard's
		// example tables at quality 75, the engine's default; the Huffman tables are plain fixed-length codes that
		// every decoder reads.
		static readonly int[] s_LumaQuant = {
			16, 11, 10, 16, 24, 40, 51, 61,
			12, 12, 14, 19, 26, 58, 60, 55,
			14, 13, 16, 24, 40, 57, 69, 56,
			14, 17, 22, 29, 51, 87, 80, 62,
			18, 22, 37, 56, 68, 109, 103, 77,
			24, 35, 55, 64, 81, 104, 113, 92,
			49, 64, 78, 87, 103, 121, 120, 101,
			72, 92, 95, 98, 112, 100, 103, 99 };

		static readonly int[] s_ChromaQuant = {
			17, 18, 24, 47, 99, 99, 99, 99,
			18, 21, 26, 66, 99, 99, 99, 99,
			24, 26, 56, 99, 99, 99, 99, 99,
			47, 66, 99, 99, 99, 99, 99, 99,
			99, 99, 99, 99, 99, 99, 99, 99,
			99, 99, 99, 99, 99, 99, 99, 99,
			99, 99, 99, 99, 99, 99, 99, 99,
			99, 99, 99, 99, 99, 99, 99, 99 };

		static readonly int[] s_ZigZag = {
			0, 1, 8, 16, 9, 2, 3, 10, 17, 24, 32, 25, 18, 11, 4, 5,
			12, 19, 26, 33, 40, 48, 41, 34, 27, 20, 13, 6, 7, 14, 21, 28,
			35, 42, 49, 56, 57, 50, 43, 36, 29, 22, 15, 23, 30, 37, 44, 51,
			58, 59, 52, 45, 38, 31, 39, 46, 53, 60, 61, 54, 47, 55, 62, 63 };

		class BitWriter
		{
			public readonly MemoryStream Out = new MemoryStream();
			int m_Buffer;
			int m_Count;

			public void Write(int bits, int length)
			{
				for (int i = length - 1; i >= 0; i--)
				{
					m_Buffer = (m_Buffer << 1) | ((bits >> i) & 1);
					if (++m_Count == 8)
						Emit();
				}
			}

			void Emit()
			{
				Out.WriteByte((byte)m_Buffer);
				if (m_Buffer == 0xFF)
					Out.WriteByte(0);
				m_Buffer = 0;
				m_Count = 0;
			}

			public void Flush()
			{
				while (m_Count != 0)
					Write(1, 1);
			}
		}

		public static byte[] EncodeJpeg(Color[] pixels, int width, int height)
		{
			if (width <= 0 || height <= 0)
				return new byte[0];
			int[][] quant = { Scale(s_LumaQuant, 50), Scale(s_ChromaQuant, 50), Scale(s_ChromaQuant, 50) };

			// DC categories 0..11 get 4-bit codes; AC symbols (end of block, sixteen zeros, run/size pairs) 8-bit codes.
			byte[] dcSymbols = new byte[12];
			for (int i = 0; i < 12; i++)
				dcSymbols[i] = (byte)i;
			byte[] acSymbols = new byte[162];
			acSymbols[0] = 0x00;
			acSymbols[1] = 0xF0;
			int n = 2;
			for (int run = 0; run < 16; run++)
				for (int size = 1; size <= 10; size++)
					acSymbols[n++] = (byte)((run << 4) | size);
			int[] acCode = new int[256];
			for (int i = 0; i < acSymbols.Length; i++)
				acCode[acSymbols[i]] = i;

			MemoryStream jpg = new MemoryStream();
			jpg.WriteByte(0xFF);
			jpg.WriteByte(0xD8);
			WriteSegment(jpg, 0xE0, new byte[] { 0x4A, 0x46, 0x49, 0x46, 0, 1, 1, 0, 0, 1, 0, 1, 0, 0 });
			for (int t = 0; t < 2; t++)
			{
				byte[] dqt = new byte[65];
				dqt[0] = (byte)t;
				for (int k = 0; k < 64; k++)
					dqt[1 + k] = (byte)quant[t][s_ZigZag[k]];
				WriteSegment(jpg, 0xDB, dqt);
			}
			WriteSegment(jpg, 0xC0, new byte[] { 8, (byte)(height >> 8), (byte)height, (byte)(width >> 8), (byte)width, 3, 1, 0x11, 0, 2, 0x11, 1, 3, 0x11, 1 });
			byte[] dht = new byte[1 + 16 + dcSymbols.Length + 1 + 16 + acSymbols.Length];
			dht[0] = 0x00;
			dht[1 + 3] = (byte)dcSymbols.Length;
			Array.Copy(dcSymbols, 0, dht, 17, dcSymbols.Length);
			int ac = 17 + dcSymbols.Length;
			dht[ac] = 0x10;
			dht[ac + 1 + 7] = (byte)acSymbols.Length;
			Array.Copy(acSymbols, 0, dht, ac + 17, acSymbols.Length);
			WriteSegment(jpg, 0xC4, dht);
			WriteSegment(jpg, 0xDA, new byte[] { 3, 1, 0x00, 2, 0x00, 3, 0x00, 0, 63, 0 });

			BitWriter bits = new BitWriter();
			float[,] cos = new float[8, 8];
			for (int x = 0; x < 8; x++)
				for (int u = 0; u < 8; u++)
					cos[x, u] = (float)Math.Cos((2 * x + 1) * u * Math.PI / 16.0);
			int[] lastDc = new int[3];
			float[][] block = { new float[64], new float[64], new float[64] };
			float[] temp = new float[64];
			for (int by = 0; by < height; by += 8)
				for (int bx = 0; bx < width; bx += 8)
				{
					for (int y = 0; y < 8; y++)
						for (int x = 0; x < 8; x++)
						{
							int px = Math.Min(bx + x, width - 1);
							int py = height - 1 - Math.Min(by + y, height - 1);
							Color c = pixels[py * width + px];
							float r = ToByte(c.r), g = ToByte(c.g), b = ToByte(c.b);
							block[0][y * 8 + x] = 0.299f * r + 0.587f * g + 0.114f * b - 128f;
							block[1][y * 8 + x] = -0.168736f * r - 0.331264f * g + 0.5f * b;
							block[2][y * 8 + x] = 0.5f * r - 0.418688f * g - 0.081312f * b;
						}
					for (int comp = 0; comp < 3; comp++)
					{
						float[] f = block[comp];
						for (int y = 0; y < 8; y++)
							for (int u = 0; u < 8; u++)
							{
								float s = 0f;
								for (int x = 0; x < 8; x++)
									s += f[y * 8 + x] * cos[x, u];
								temp[y * 8 + u] = s * (u == 0 ? 0.70710678f : 1f) * 0.5f;
							}
						int[] coef = new int[64];
						for (int v = 0; v < 8; v++)
							for (int u = 0; u < 8; u++)
							{
								float s = 0f;
								for (int y = 0; y < 8; y++)
									s += temp[y * 8 + u] * cos[y, v];
								s *= (v == 0 ? 0.70710678f : 1f) * 0.5f;
								coef[v * 8 + u] = (int)Math.Round(s / quant[comp][v * 8 + u]);
							}
						int diff = coef[0] - lastDc[comp];
						lastDc[comp] = coef[0];
						int cat = Category(diff);
						bits.Write(cat, 4);
						WriteValue(bits, diff, cat);
						int zeros = 0;
						for (int k = 1; k < 64; k++)
						{
							int value = coef[s_ZigZag[k]];
							if (value == 0)
							{
								zeros++;
								continue;
							}
							while (zeros > 15)
							{
								bits.Write(acCode[0xF0], 8);
								zeros -= 16;
							}
							int size = Category(value);
							bits.Write(acCode[(zeros << 4) | size], 8);
							WriteValue(bits, value, size);
							zeros = 0;
						}
						if (zeros > 0)
							bits.Write(acCode[0x00], 8);
					}
				}
			bits.Flush();
			bits.Out.WriteTo(jpg);
			jpg.WriteByte(0xFF);
			jpg.WriteByte(0xD9);
			return jpg.ToArray();
		}

		static int[] Scale(int[] table, int scale)
		{
			int[] q = new int[64];
			for (int i = 0; i < 64; i++)
				q[i] = Mathf.Clamp((table[i] * scale + 50) / 100, 1, 255);
			return q;
		}

		static int Category(int value)
		{
			int a = Math.Abs(value);
			int c = 0;
			while (a > 0)
			{
				c++;
				a >>= 1;
			}
			return c;
		}

		// Negative values are written as value - 1 in their category's bit count.
		static void WriteValue(BitWriter bits, int value, int category)
		{
			if (category == 0)
				return;
			if (value < 0)
				value += (1 << category) - 1;
			bits.Write(value, category);
		}

		static void WriteSegment(Stream s, int marker, byte[] data)
		{
			s.WriteByte(0xFF);
			s.WriteByte((byte)marker);
			s.WriteByte((byte)((data.Length + 2) >> 8));
			s.WriteByte((byte)(data.Length + 2));
			s.Write(data, 0, data.Length);
		}
	}
}
