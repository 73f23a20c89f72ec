// Stand-in for the Unity engine's Texture and Texture2D: a pixel buffer (rows bottom to top) with a real PNG encoder.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat { RGBA32 = 4 }

	public abstract class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color32[] pixels;

		/// <summary>A blank 1x1 placeholder (Resources).</summary>
		Texture2D() : this(1, 1) { }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		/// <summary>
		/// The format and mipChain arguments are ignored in this stub, which always keeps one
		/// RGBA32 level; Unity allocates the given format and mip levels.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) {
			this.width = width;
			this.height = height;
			pixels = new Color32[width * height];
		}

		public Color32[] GetPixels32() => (Color32[])pixels.Clone();
		public void SetPixels32(Color32[] colors) {
			if (colors.Length != pixels.Length) throw new ArgumentException("SetPixels32: wrong number of pixels");
			Array.Copy(colors, pixels, pixels.Length);
		}
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which uploads pixel changes to the GPU; here
		/// SetPixels32 already writes the buffer.
		/// </summary>
		public void Apply() { }

		/// <summary>An 8-bit RGBA PNG (top row first, so pixel row height-1 comes first).</summary>
		public byte[] EncodeToPNG() {
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true)) {
				var row = new byte[1 + width * 4];
				for (int y = height - 1; y >= 0; y--) {
					for (int x = 0; x < width; x++) {
						var c = pixels[y * width + x];
						int o = 1 + x * 4;
						row[o] = c.r; row[o + 1] = c.g; row[o + 2] = c.b; row[o + 3] = c.a;
					}
					z.Write(row, 0, row.Length);
				}
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var ihdr = new byte[13];
			BE(ihdr, 0, (uint)width); BE(ihdr, 4, (uint)height);
			ihdr[8] = 8; ihdr[9] = 6; // 8 bits, RGBA; compression, filter, interlace 0
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BE(byte[] b, int o, uint v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }

		static void Chunk(Stream s, string type, byte[] data) {
			var b = new byte[12 + data.Length];
			BE(b, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
			data.CopyTo(b, 8);
			BE(b, 8 + data.Length, Crc(b, 4, 4 + data.Length));
			s.Write(b);
		}

		static uint[] crcTable;
		static uint Crc(byte[] b, int start, int count) {
			if (crcTable == null) {
				var t = new uint[256];
				for (uint n = 0; n < 256; n++) {
					uint c = n;
					for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					t[n] = c;
				}
				crcTable = t;
			}
			uint crc = 0xFFFFFFFFu;
			for (int i = start; i < start + count; i++) crc = crcTable[(crc ^ b[i]) & 0xFF] ^ (crc >> 8);
			return crc ^ 0xFFFFFFFFu;
		}
	}
}
