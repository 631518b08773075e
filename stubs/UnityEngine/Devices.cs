// Stand-in for the Unity engine's devices and renderer: audio, particles, physics bodies and
// colliders, meshes, cameras and textures. They hold state only: nothing is heard or drawn, and
// contacts come from the host.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying;

		/// <summary>
		/// Here isPlaying stays true until Stop is called. In Unity it is a read-only property that
		/// turns false when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public bool isPaused;
		public float startSize = 1f;
		public float startSpeed = 1f;
		public float emissionRate = 10f;

		public void Play()
		{
			isPlaying = true;
			isPaused = false;
		}

		public void Stop()
		{
			isPlaying = false;
			isPaused = false;
		}

		public void Pause()
		{
			if (isPlaying)
				isPaused = true;
		}

		/// <summary>
		/// This does nothing here. Unity's Clear removes the particles already emitted.
		/// </summary>
		public void Clear() { }
	}

	public enum ForceMode
	{
		Force = 0,
		Impulse = 1
	}

	/// <summary>Forces change the velocities of a body of mass 1; nothing moves it.</summary>
	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public Vector3 velocity;
		public Vector3 angularVelocity;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += force * (mode == ForceMode.Impulse ? 1f : Time.fixedDeltaTime);
		}

		public void AddRelativeTorque(Vector3 torque, ForceMode mode)
		{
			angularVelocity += transform.rotation * torque * (mode == ForceMode.Impulse ? 1f : Time.fixedDeltaTime);
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
	}

	/// <summary>A contact with another object, as the host reports it.</summary>
	public class Collision
	{
		public Collision(Collider other)
		{
			collider = other;
		}

		public Collider collider { get; private set; }

		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Material : Object
	{
		public Material(string name)
		{
			this.name = name;
		}
	}

	public class MeshRenderer : Component
	{
		public Material material;
	}

	public class ConfigurableJoint : Component
	{
		public Vector3 targetPosition;
	}

	public class InteractiveCloth : Component
	{
		public float tearFactor;
	}

	public enum TextureFormat
	{
		RGB24 = 3,
		ARGB32 = 5
	}

	public class Texture2D : Object
	{
		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
		}

		public int width { get; private set; }

		public int height { get; private set; }

		/// <summary>
		/// This copies nothing here. Unity reads pixels of the active RenderTexture into the
		/// texture, and they show once Apply is called.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }

		public void Apply() { }

		/// <summary>A PNG of the texture's size; its pixels are blank.</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			WriteInt(header, 0, width);
			WriteInt(header, 4, height);
			header[8] = 8;
			header[9] = 6;
			WriteChunk(png, "IHDR", header);
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
			{
				byte[] row = new byte[1 + width * 4];
				for (int y = 0; y < height; y++)
					z.Write(row, 0, row.Length);
			}
			WriteChunk(png, "IDAT", pixels.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		/// <summary>Takes the size of the PNG; false when the bytes are not one.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[0] != 137 || data[1] != 80)
				return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}

		private static void WriteInt(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		private static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] b = new byte[12 + data.Length];
			WriteInt(b, 0, data.Length);
			for (int i = 0; i < 4; i++)
				b[4 + i] = (byte)type[i];
			Array.Copy(data, 0, b, 8, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			WriteInt(b, 8 + data.Length, (int)~crc);
			s.Write(b, 0, b.Length);
		}
	}

	public class RenderTexture : Object
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth) { }
	}

	public class Camera : Behaviour
	{
		public RenderTexture targetTexture;

		/// <summary>
		/// This draws nothing into targetTexture here. Unity's Render draws the camera's view into
		/// it.
		/// </summary>
		public void Render() { }
	}
}
