// Stand-in for the Unity engine: Texture, Texture2D (placeholder pixels) and Sprite.
namespace UnityEngine
{
	public class Texture : Object
	{
		internal int w, h;

		public int width {
			get { return w; }
		}

		public int height {
			get { return h; }
		}
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height)
		{
			w = width;
			h = height;
			pixels = new Color[width * height];
		}

		public Color GetPixel(int x, int y)
		{
			x = Mathf.Clamp(x, 0, w - 1);
			y = Mathf.Clamp(y, 0, h - 1);
			return pixels[y * w + x];
		}

		public void SetPixels(Color[] colors)
		{
			colors.CopyTo(pixels, 0);
		}

		// Takes the size from the PNG header; the pixels become opaque white.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G')
				return false;
			w = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			h = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			pixels = new Color[w * h];
			for (int i = 0; i < pixels.Length; i++)
				pixels[i] = Color.white;
			return true;
		}
	}

	public sealed class Sprite : Object
	{
		Texture2D tex;
		Rect area;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			Sprite s = new Sprite();
			s.tex = texture;
			s.area = rect;
			s.name = texture.name;
			return s;
		}

		public Texture2D texture {
			get { return tex; }
		}

		// At Unity's default of 100 pixels a unit.
		public Bounds bounds {
			get { return new Bounds(new Vector3(area.width / 100f, area.height / 100f, 0f)); }
		}
	}
}
