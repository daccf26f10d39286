// The engine's stand-in: textures that keep their size, pixels and loaded image bytes.
using System;

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	public class Texture : Object
	{
		protected int m_Width;
		protected int m_Height;

		public int width { get { return m_Width; } }
		public int height { get { return m_Height; } }
	}

	public class RenderTexture : Texture
	{
	}

	public class Texture2D : Texture
	{
		Color[] m_Pixels;
		byte[] m_Image;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			Reset(width, height);
		}

		void Reset(int width, int height)
		{
			m_Width = Math.Max(0, width);
			m_Height = Math.Max(0, height);
			m_Pixels = new Color[m_Width * m_Height];
			m_Image = null;
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= m_Width || y >= m_Height)
				return;
			m_Pixels[y * m_Width + x] = color;
			m_Image = null;
		}

		public Color[] GetPixels()
		{
			return (Color[])m_Pixels.Clone();
		}

		public void SetPixels(Color[] colors)
		{
			SetPixels(0, 0, m_Width, m_Height, colors);
		}

		// The block must lie inside the texture and the colours must fill it exactly.
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			CheckBlock(x, y, blockWidth, blockHeight);
			if (colors == null || colors.Length != blockWidth * blockHeight)
				throw new ArgumentException("Array size must be at least width*height");
			for (int row = 0; row < blockHeight; row++)
				Array.Copy(colors, row * blockWidth, m_Pixels, (y + row) * m_Width + x, blockWidth);
			m_Image = null;
		}

		void CheckBlock(int x, int y, int blockWidth, int blockHeight)
		{
			if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > m_Width || y + blockHeight > m_Height)
				throw new ArgumentException(string.Format("Texture rectangle is out of bounds ({0}, {1}, {2}, {3}) for a {4}x{5} texture", x, y, blockWidth, blockHeight, m_Width, m_Height));
		}

		// Nothing is drawn, so the screen reads back as opaque black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			int w = Math.Min((int)source.width, m_Width - destX);
			int h = Math.Min((int)source.height, m_Height - destY);
			for (int row = 0; row < h; row++)
				for (int col = 0; col < w; col++)
					m_Pixels[(destY + row) * m_Width + destX + col] = Color.black;
			m_Image = null;
		}

		// Uploading to the graphics card: nothing to do here.
		public void Apply()
		{
		}

		public void Compress(bool highQuality)
		{
		}

		// Keeps a PNG or JPEG file's bytes and takes its size from the header; false for anything else.
		public bool LoadImage(byte[] data)
		{
			int w, h;
			if (data == null || !ImageCodec.ReadSize(data, out w, out h))
				return false;
			Reset(w, h);
			m_Image = (byte[])data.Clone();
			return true;
		}

		public byte[] EncodeToPNG()
		{
			if (m_Image != null && ImageCodec.IsPng(m_Image))
				return (byte[])m_Image.Clone();
			return ImageCodec.EncodePng(m_Pixels, m_Width, m_Height);
		}

		public byte[] EncodeToJPG()
		{
			if (m_Image != null && ImageCodec.IsJpeg(m_Image))
				return (byte[])m_Image.Clone();
			return ImageCodec.EncodeJpeg(m_Pixels, m_Width, m_Height);
		}
	}
}
