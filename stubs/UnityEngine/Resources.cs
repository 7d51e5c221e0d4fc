// Plain stand-in for Unity's engine API: Resources, TextAsset, textures, materials, shaders and WWW for local files.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[] m_Bytes = new byte[0];

		public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }

		public override string ToString() { return text; }
	}

	public class AsyncOperation : YieldInstruction
	{
	}

	public sealed class Resources
	{
		static readonly string[] s_TextExtensions = { ".txt", ".xml", ".bytes", ".json", ".csv", ".html", ".htm", ".yaml", ".fnt" };
		static Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		// A file under ResourcesPath: .txt/.xml/.bytes (and Unity's other text kinds) give a TextAsset, .png a Texture2D.
		// Art and sound are not shipped, so with no file: an AudioClip placeholder when an AudioClip is asked for or the
		// path starts with "VO/", null when a TextAsset is asked for, otherwise a blank Texture2D placeholder.
		// Each placeholder is named after the path's last part; the same path gives the same object again.
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object loaded;
			if (s_Loaded.TryGetValue(path, out loaded) && loaded != null && systemTypeInstance.IsInstanceOfType(loaded))
				return loaded;
			loaded = LoadFile(path, systemTypeInstance);
			if ((object)loaded != null)
				s_Loaded[path] = loaded;
			return loaded;
		}

		static Object LoadFile(string path, Type type)
		{
			string name = Path.GetFileName(path);
			string basePath = Path.Combine(EngineHost.ResourcesPath, path);
			foreach (string extension in s_TextExtensions)
			{
				if (File.Exists(basePath + extension))
				{
					if (!type.IsAssignableFrom(typeof(TextAsset)))
						return null;
					TextAsset asset = new TextAsset();
					asset.name = name;
					asset.m_Bytes = File.ReadAllBytes(basePath + extension);
					return asset;
				}
			}
			if (File.Exists(basePath + ".png"))
			{
				if (!type.IsAssignableFrom(typeof(Texture2D)))
					return null;
				Texture2D texture = Texture2D.FromPngFile(basePath + ".png");
				texture.name = name;
				return texture;
			}
			if (type == typeof(AudioClip) || (type == typeof(Object) && path.StartsWith("VO/")))
			{
				AudioClip clip = new AudioClip();
				clip.name = name;
				return clip;
			}
			if (type.IsAssignableFrom(typeof(Texture2D)))
			{
				Texture2D placeholder = new Texture2D(32, 32);
				placeholder.name = name;
				return placeholder;
			}
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		internal static void Reset() { s_Loaded.Clear(); }
	}

	public enum TextureFormat
	{
		RGB24 = 3,
		ARGB32 = 5
	}

	public class Texture : Object
	{
		internal int m_Width;
		internal int m_Height;

		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
	}

	public class Texture2D : Texture
	{
		Color32[] m_Pixels;

		public TextureFormat format { get; private set; }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			m_Width = width;
			m_Height = height;
			this.format = format;
		}

		Color32[] Pixels
		{
			get
			{
				if (m_Pixels == null || m_Pixels.Length != m_Width * m_Height)
					m_Pixels = new Color32[m_Width * m_Height];
				return m_Pixels;
			}
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < m_Width && y < m_Height)
				Pixels[y * m_Width + x] = color;
		}

		// Nothing is drawn, so the screen reads as black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
			{
				for (int x = 0; x < (int)source.width; x++)
					SetPixel(destX + x, destY + y, Color.black);
			}
		}

		// A real PNG of the texture's size and pixels (RGB for RGB24, RGBA otherwise).
		public byte[] EncodeToPNG()
		{
			bool alpha = format != TextureFormat.RGB24;
			int channels = alpha ? 4 : 3;
			MemoryStream raw = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				byte[] row = new byte[1 + m_Width * channels];
				// PNG rows run top to bottom; Unity's pixel rows run bottom to top
				for (int y = m_Height - 1; y >= 0; y--)
				{
					for (int x = 0; x < m_Width; x++)
					{
						Color32 c = Pixels[y * m_Width + x];
						int i = 1 + x * channels;
						row[i] = c.r;
						row[i + 1] = c.g;
						row[i + 2] = c.b;
						if (alpha)
							row[i + 3] = c.a;
					}
					zlib.Write(row, 0, row.Length);
				}
			}

			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			WriteInt(header, 0, m_Width);
			WriteInt(header, 4, m_Height);
			header[8] = 8;
			header[9] = (byte)(alpha ? 6 : 2);
			WriteChunk(png, "IHDR", header);
			WriteChunk(png, "IDAT", raw.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		// Reads the size from a PNG's header (the pixels are not decoded).
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[12] != 'I' || data[13] != 'H' || data[14] != 'D' || data[15] != 'R')
				return false;
			m_Width = ReadInt(data, 16);
			m_Height = ReadInt(data, 20);
			m_Pixels = null;
			return true;
		}

		internal static Texture2D FromPngFile(string path)
		{
			Texture2D texture = new Texture2D(2, 2);
			texture.LoadImage(File.ReadAllBytes(path));
			return texture;
		}

		static void WriteInt(byte[] buffer, int offset, int value)
		{
			buffer[offset] = (byte)(value >> 24);
			buffer[offset + 1] = (byte)(value >> 16);
			buffer[offset + 2] = (byte)(value >> 8);
			buffer[offset + 3] = (byte)value;
		}

		static int ReadInt(byte[] buffer, int offset)
		{
			return (buffer[offset] << 24) | (buffer[offset + 1] << 16) | (buffer[offset + 2] << 8) | buffer[offset + 3];
		}

		static void WriteChunk(Stream stream, string type, byte[] data)
		{
			byte[] length = new byte[4];
			WriteInt(length, 0, data.Length);
			stream.Write(length, 0, 4);
			byte[] body = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type, 0, 4, body, 0);
			Array.Copy(data, 0, body, 4, data.Length);
			stream.Write(body, 0, body.Length);
			byte[] crc = new byte[4];
			WriteInt(crc, 0, (int)Crc32(body));
			stream.Write(crc, 0, 4);
		}

		static uint[] s_CrcTable;

		static uint Crc32(byte[] data)
		{
			if (s_CrcTable == null)
			{
				s_CrcTable = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++)
						c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					s_CrcTable[n] = c;
				}
			}
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in data)
				crc = s_CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			return crc ^ 0xFFFFFFFFu;
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }

		public int depth { get; set; }

		public RenderTexture(int width, int height, int depth)
		{
			m_Width = width;
			m_Height = height;
			this.depth = depth;
		}
	}

	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}

	// Keeps its colours and textures; "_Color" is the main colour and "_MainTex" the main texture.
	public class Material : Object
	{
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

		public Shader shader { get; set; }

		public Material(Shader shader)
		{
			this.shader = shader;
			m_Colors["_Color"] = Color.white;
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			m_Colors = new Dictionary<string, Color>(source.m_Colors);
			m_Textures = new Dictionary<string, Texture>(source.m_Textures);
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public Color GetColor(string propertyName)
		{
			Color c;
			return m_Colors.TryGetValue(propertyName, out c) ? c : Color.clear;
		}

		public void SetColor(string propertyName, Color color) { m_Colors[propertyName] = color; }

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return m_Textures.TryGetValue(propertyName, out t) ? t : null;
		}

		public void SetTexture(string propertyName, Texture texture) { m_Textures[propertyName] = texture; }
	}

	// Reads local files only ("file://" addresses or plain paths); done at once.
	public class WWW : IDisposable
	{
		readonly byte[] m_Bytes;
		readonly string m_Error;

		public WWW(string url)
		{
			string path = url;
			if (path.StartsWith("file://"))
				path = Uri.UnescapeDataString(path.Substring("file://".Length));
			if (path.Length > 2 && path[0] == '/' && path[2] == ':')
				path = path.Substring(1);
			if (File.Exists(path))
			{
				m_Bytes = File.ReadAllBytes(path);
			}
			else
			{
				m_Bytes = new byte[0];
				m_Error = "Couldn't open file " + path;
			}
		}

		public bool isDone { get { return true; } }

		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(2, 2);
				t.LoadImage(m_Bytes);
				return t;
			}
		}

		public Texture2D textureNonReadable { get { return texture; } }

		public void Dispose() { }
	}
}
