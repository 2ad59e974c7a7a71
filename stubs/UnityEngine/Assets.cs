// Stand-in for the UnityEngine art assets (Texture, Texture2D, Sprite, AudioClip, Material) and JsonUtility: blank art with a name and sizes, no pixels or samples; JsonUtility hands on to Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3,
		RGBA32 = 4,
		ETC2_RGBA8 = 47
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// textureFormat and mipChain are ignored here; in Unity they set how the texture's pixels
		/// are stored and whether mipmaps are made.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
		{
		}

		// Takes the size from a PNG's header; false (size unchanged) for bytes that are not a PNG.
		public bool LoadImage(byte[] data)
		{
			// Only a PNG header is read, and only the size is taken from it; Unity's LoadImage
			// also accepts JPG data, returning true for it, and loads the pixels as well.
			if (data == null || data.Length < 24)
				return false;
			for (int i = 0; i < 8; i++)
				if (data[i] != PngSignature[i])
					return false;
			if (data[12] != 'I' || data[13] != 'H' || data[14] != 'D' || data[15] != 'R')
				return false;
			int w = ReadInt(data, 16), h = ReadInt(data, 20);
			if (w <= 0 || h <= 0)
				return false;
			width = w;
			height = h;
			return true;
		}

		// A real PNG of this texture's size, every pixel transparent.
		public byte[] EncodeToPNG()
		{
			int w = Math.Max(1, width), h = Math.Max(1, height);
			MemoryStream png = new MemoryStream();
			png.Write(PngSignature, 0, 8);

			byte[] ihdr = new byte[13];
			WriteInt(ihdr, 0, w);
			WriteInt(ihdr, 4, h);
			ihdr[8] = 8;	// bit depth
			ihdr[9] = 6;	// RGBA
			WriteChunk(png, "IHDR", ihdr);

			MemoryStream packed = new MemoryStream();
			using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true))
			{
				byte[] row = new byte[1 + w * 4];	// filter byte 0, then zero pixels
				for (int y = 0; y < h; y++)
					z.Write(row, 0, row.Length);
			}
			WriteChunk(png, "IDAT", packed.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		// Blank art: every pixel reads as transparent, and written pixels are not kept.
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			return new Color[Math.Max(0, blockWidth) * Math.Max(0, blockHeight)];
		}

		public void SetPixel(int x, int y, Color color)
		{
		}

		public void Apply()
		{
		}

		static readonly byte[] PngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };
		static uint[] crcTable;

		static int ReadInt(byte[] b, int at)
		{
			return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
		}

		static void WriteInt(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			WriteInt(head, 0, data.Length);
			for (int i = 0; i < 4; i++)
				head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = Crc(Crc(0xFFFFFFFFu, head, 4, 4), data, 0, data.Length) ^ 0xFFFFFFFFu;
			byte[] tail = new byte[4];
			WriteInt(tail, 0, (int)crc);
			s.Write(tail, 0, 4);
		}

		static uint Crc(uint crc, byte[] b, int start, int count)
		{
			if (crcTable == null)
			{
				uint[] t = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++)
						c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					t[n] = c;
				}
				crcTable = t;
			}
			for (int i = start; i < start + count; i++)
				crc = crcTable[(crc ^ b[i]) & 0xFF] ^ (crc >> 8);
			return crc;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		// In pixels from the rect's corner.
		public Vector2 pivot { get; private set; }

		// pivot is given relative to the rect (0.5, 0.5 is the centre); the sprite takes the texture's name.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			Sprite s = new Sprite();
			s.texture = texture;
			s.rect = rect;
			s.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
			s.name = texture != null ? texture.name : "";
			return s;
		}
	}

	public class AudioClip : Object
	{
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		// Seconds.
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

		/// <summary>
		/// stream is ignored here and the clip holds no sample data, unlike Unity's clip, which has
		/// sample data for its length.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip c = new AudioClip();
			c.name = name;
			c.samples = lengthSamples;
			c.channels = channels;
			c.frequency = frequency;
			return c;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material()
		{
		}

		// A copy with the source's name and colours.
		public Material(Material source)
		{
			// Unity's copy also takes the shader and every other property; here only the colours
			// set through SetColor exist to be copied.
			name = source.name;
			foreach (KeyValuePair<string, Color> kv in source.colors)
				colors[kv.Key] = kv.Value;
		}

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
	}

	// Like Unity's: the fields only (public ones and those marked [SerializeField], not [NonSerialized]),
	// no properties; null strings and arrays are written empty; byte arrays as arrays of numbers;
	// bad JSON throws ArgumentException.
	public static class JsonUtility
	{
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings
		{
			ContractResolver = new FieldsResolver(),
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			Converters = { new ByteArrayConverter() }
		};

		public static string ToJson(object obj) { return ToJson(obj, false); }

		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null)
				return "";
			return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
		}

		public static T FromJson<T>(string json)
		{
			try
			{
				return JsonConvert.DeserializeObject<T>(json, settings);
			}
			catch (Exception e) when (e is JsonException || e is FormatException || e is OverflowException || e is InvalidCastException)
			{
				throw new ArgumentException("JSON parse error: " + e.Message, e);
			}
		}

		class FieldsResolver : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				List<Type> chain = new List<Type>();
				for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
					chain.Insert(0, t);
				List<MemberInfo> members = new List<MemberInfo>();
				foreach (Type t in chain)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false))
							continue;
						if (f.IsPublic || HasSerializeField(f))
							members.Add(f);
					}
				}
				return members;
			}

			static bool HasSerializeField(FieldInfo f)
			{
				foreach (object a in f.GetCustomAttributes(false))
				{
					string n = a.GetType().Name;
					if (n == "SerializeField" || n == "SerializeFieldAttribute")
						return true;
				}
				return false;
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty p = base.CreateProperty(member, memberSerialization);
				p.Readable = true;
				p.Writable = true;
				Type type = ((FieldInfo)member).FieldType;
				if (type == typeof(string) || type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
					p.ValueProvider = new EmptyForNull(p.ValueProvider, type);
				return p;
			}
		}

		class EmptyForNull : IValueProvider
		{
			readonly IValueProvider inner;
			readonly Type type;

			public EmptyForNull(IValueProvider inner, Type type) { this.inner = inner; this.type = type; }

			public void SetValue(object target, object value) { inner.SetValue(target, value); }

			public object GetValue(object target)
			{
				object v = inner.GetValue(target);
				if (v != null)
					return v;
				if (type == typeof(string))
					return "";
				if (type.IsArray)
					return Array.CreateInstance(type.GetElementType(), 0);
				return Activator.CreateInstance(type);
			}
		}

		class ByteArrayConverter : JsonConverter
		{
			public override bool CanConvert(Type objectType) { return objectType == typeof(byte[]); }

			public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
			{
				writer.WriteStartArray();
				foreach (byte b in (byte[])value)
					writer.WriteValue(b);
				writer.WriteEndArray();
			}

			public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
			{
				if (reader.TokenType == JsonToken.Null)
					return null;
				if (reader.TokenType == JsonToken.String)
					return Convert.FromBase64String((string)reader.Value);
				List<byte> bytes = new List<byte>();
				while (reader.Read() && reader.TokenType != JsonToken.EndArray)
					bytes.Add(Convert.ToByte(reader.Value));
				return bytes.ToArray();
			}
		}
	}
}
