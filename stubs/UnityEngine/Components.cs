// Stand-in for the Unity engine's built-in components and assets (colliders, renderers, meshes,
// materials, textures, audio, the immediate-mode GUI): data only, no drawing and no sound, so
// that the game's scripts run headless. Not the engine itself. Each sound played prints a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 min, max;
	}

	public abstract class Collider : Component
	{
		static int made;
		internal readonly int id = ++made;
		public bool enabled = true;

		/// <summary>The world box, axis-aligned.</summary>
		public abstract Bounds bounds { get; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// The box is moved and scaled by the transform but never turned: a rotated collider keeps
		/// its unrotated extents, unlike Unity, whose bounds enclose the rotated box.
		/// </summary>
		public override Bounds bounds
		{
			get
			{
				Vector3 c = transform.TransformPoint(center);
				Vector3 s = Vector3.Scale(transform.lossyScale, size);
				Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
				return new Bounds { min = c - half, max = c + half };
			}
		}
	}

	public class Rigidbody : Component
	{
		public bool freezeRotation;
	}

	public class Animator : Behaviour { }

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material(string name) { this.name = name; }

		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 offset;
			return offsets.TryGetValue(propertyName, out offset) ? offset : Vector2.zero;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>
		/// A plain field, shared by everything that assigns the same material: reading it makes no
		/// per-renderer copy, unlike Unity's material property, which instances the material on
		/// first read.
		/// </summary>
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public Transform[] bones;
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public struct BoneWeight
	{
		public float weight0;
		public int boneIndex0;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public BoneWeight[] boneWeights = new BoneWeight[0];
		public Matrix4x4[] bindposes = new Matrix4x4[0];
	}

	public class GUIStyle { }

	public static class GUI
	{
		/// <summary>Kept for the host to show, until the next frame's OnGUI.</summary>
		public static void Label(Rect position, string text, GUIStyle style) { Host.GuiLabels.Add(text); }
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Object
	{
		const int channels = 3;
		readonly int width, height;
		readonly byte[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * channels];
		}

		/// <summary>Copies from the screen, which is blank: no renderer draws on it.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height && destY + y < height; y++)
				Array.Clear(pixels, ((destY + y) * width + destX) * channels, Math.Min((int)source.width, width - destX) * channels);
		}

		public void Apply() { }

		/// <summary>A PNG of the texture's pixels.</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			MemoryStream header = new MemoryStream();
			WriteInt(header, width);
			WriteInt(header, height);
			header.Write(new byte[] { 8, 2, 0, 0, 0 }, 0, 5);
			WriteChunk(png, "IHDR", header.ToArray());
			MemoryStream data = new MemoryStream();
			using (ZLibStream z = new ZLibStream(data, CompressionLevel.Optimal, true))
			{
				// PNG rows run top to bottom; the texture's run bottom to top.
				for (int y = height - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					z.Write(pixels, y * width * channels, width * channels);
				}
			}
			WriteChunk(png, "IDAT", data.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteInt(Stream s, int v)
		{
			s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }, 0, 4);
		}

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] head = Encoding.ASCII.GetBytes(type);
			WriteInt(s, data.Length);
			s.Write(head, 0, 4);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			foreach (byte[] part in new[] { head, data })
				foreach (byte b in part)
				{
					crc ^= b;
					for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
				}
			WriteInt(s, (int)~crc);
		}
	}

	/// <summary>A named blank clip.</summary>
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public AudioClip clip;
		bool playing;

		/// <summary>
		/// Stays true after Play until Stop is called, even for a clip that does not loop; in Unity
		/// it turns false once the clip has finished.
		/// </summary>
		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = true;
			Host.Print("Sound: " + name + " plays " + Describe(clip) + (loop ? " (loop)" : ""));
		}

		public void Stop()
		{
			if (playing) Host.Print("Sound: " + name + " stops " + Describe(clip));
			playing = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			Host.Print("Sound: " + name + " plays " + Describe(clip) + " at pitch " + pitch.ToString("0.0"));
		}

		static string Describe(AudioClip clip) { return clip ? clip.name : "no clip"; }
	}
}
