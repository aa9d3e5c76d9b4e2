// Stand-in for UnityEngine's asset and component holders the scripts touch without needing their
// behaviour: Texture, Texture2D, TextAsset, ParticleSystem, AudioSource.
using System.Text;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>A texture from image bytes; the size is read from a PNG header, else 8x8 (Unity's "?" image).</summary>
		internal static Texture2D FromBytes(byte[] bytes)
		{
			if (bytes != null && bytes.Length >= 24 && bytes[0] == 0x89 && bytes[1] == (byte)'P' && bytes[2] == (byte)'N' && bytes[3] == (byte)'G')
				return new Texture2D(BigEndian(bytes, 16), BigEndian(bytes, 20));
			return new Texture2D(8, 8);
		}

		private static int BigEndian(byte[] bytes, int at)
		{
			return (bytes[at] << 24) | (bytes[at + 1] << 16) | (bytes[at + 2] << 8) | bytes[at + 3];
		}
	}

	public class TextAsset : Object
	{
		private readonly byte[] m_Bytes;

		public TextAsset(string text)
		{
			m_Bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
		}

		public TextAsset(byte[] bytes)
		{
			m_Bytes = bytes ?? new byte[0];
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(m_Bytes); }
		}

		public byte[] bytes
		{
			get { return m_Bytes; }
		}
	}

	public sealed class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public float startSize = 1f;
	}

	public sealed class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Pause()
		{
			isPlaying = false;
		}
	}
}
