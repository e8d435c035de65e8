// Stand-in for the Unity engine: the PNG decoding behind Texture2D.LoadImage (8-bit, non-interlaced).
using System;
using System.IO;
using System.IO.Compression;
namespace UnityEngine
{
	static class ImageDecoder
	{
		internal static (int w, int h, Color[] px)? Decode(byte[] d)
		{
			// Data without the PNG signature gives null here, so JPG data, which Unity's LoadImage
			// also reads, is not decoded by this stub.
			if (d == null || d.Length < 33 || d[0] != 0x89 || d[1] != 'P') return null;
			int w = 0, h = 0, depth = 0, type = 0, lace = 0; byte[] pal = null, trns = null; var idat = new MemoryStream();
			for (int p = 8; p + 8 <= d.Length;)
			{
				int len = Int(d, p);
				string t = System.Text.Encoding.ASCII.GetString(d, p + 4, 4); int q = p + 8;
				if (t == "IHDR") { w = Int(d, q); h = Int(d, q + 4); depth = d[q + 8]; type = d[q + 9]; lace = d[q + 12]; }
				else if (t == "PLTE") pal = d[q..(q + len)];
				else if (t == "tRNS") trns = d[q..(q + len)];
				else if (t == "IDAT") idat.Write(d, q, len);
				else if (t == "IEND") break;
				p = q + len + 4;
			}
			int ch = type switch { 0 => 1, 2 => 3, 3 => 1, 4 => 2, 6 => 4, _ => 0 };
			if (depth != 8 || lace != 0 || ch == 0 || w <= 0 || h <= 0 || type == 3 && pal == null) return null;
			var raw = new MemoryStream();
			idat.Position = 0;
			using (var z = new ZLibStream(idat, CompressionMode.Decompress)) z.CopyTo(raw);
			byte[] b = raw.ToArray(); int stride = w * ch;
			if (b.Length < h * (stride + 1)) return null;
			var px = new Color[w * h]; var prev = new byte[stride]; var cur = new byte[stride];
			for (int y = 0; y < h; y++)
			{
				int f = b[y * (stride + 1)];
				for (int i = 0; i < stride; i++)
				{
					int x = b[y * (stride + 1) + 1 + i], a = i >= ch ? cur[i - ch] : 0, up = prev[i], c = i >= ch ? prev[i - ch] : 0;
					int pa = Math.Abs(up - c), pb = Math.Abs(a - c), pc = Math.Abs(a + up - 2 * c);
					cur[i] = (byte)(x + f switch { 1 => a, 2 => up, 3 => (a + up) / 2, 4 => pa <= pb && pa <= pc ? a : pb <= pc ? up : c, _ => 0 });
				}
				for (int x = 0; x < w; x++)
				{
					int o = x * ch; float F(int v) => v / 255f;
					px[(h - 1 - y) * w + x] = type switch
					{
						0 => new Color(F(cur[o]), F(cur[o]), F(cur[o])),
						2 => new Color(F(cur[o]), F(cur[o + 1]), F(cur[o + 2])),
						3 => new Color(F(pal[cur[o] * 3]), F(pal[cur[o] * 3 + 1]), F(pal[cur[o] * 3 + 2]), trns != null && cur[o] < trns.Length ? F(trns[cur[o]]) : 1),
						4 => new Color(F(cur[o]), F(cur[o]), F(cur[o]), F(cur[o + 1])),
						_ => new Color(F(cur[o]), F(cur[o + 1]), F(cur[o + 2]), F(cur[o + 3])),
					};
				}
				(prev, cur) = (cur, prev);
			}
			return (w, h, px);
		}
		static int Int(byte[] d, int p) => d[p] << 24 | d[p + 1] << 16 | d[p + 2] << 8 | d[p + 3];
	}
}
