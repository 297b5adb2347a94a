// A plain stand-in for the Unity engine: rendering, sound and animation are not rebuilt; their
// values are kept so that a reader can see them.
using System.Collections.Generic;

namespace UnityEngine {

	public enum WrapMode {
		Default = 0,
		Once = 1,
		PingPong = 4
	}

	public class Texture : Object {
		public int width = 64;
		public int height = 64;
	}

	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);

		/// <summary>
		/// The property name is ignored and the main texture's offset is always set, whereas Unity
		/// sets the property the name gives; SetTextureScale below does the same.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) {
			mainTextureOffset = offset;
		}

		public void SetTextureScale(string propertyName, Vector2 scale) {
			mainTextureScale = scale;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material[] materials = new Material[] { new Material() };

		public Material material {
			get { return materials[0]; }
			set { materials[0] = value; }
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class TextMesh : Component {
		public string text = string.Empty;
	}

	public class Light : Behaviour {
		public float intensity = 1;
		public Color color = Color.white;
	}

	public class Animation : Behaviour {
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying;
		public List<AudioClip> oneShots = new List<AudioClip>();

		internal override void Cloned() {
			oneShots = new List<AudioClip>();
		}

		public void Play() {
			isPlaying = true;
		}

		public void PlayOneShot(AudioClip clip) {
			oneShots.Add(clip);
		}
	}

	public static class AudioListener {
		public static bool pause;
	}

	public class TextAsset : Object {
		public string text;
	}

	public static class RenderSettings {
		public static Color ambientLight;
	}

	/// <summary>
	/// Editor drawing: does nothing.
	/// </summary>
	public static class Gizmos {
		public static Color color;

		public static void DrawLine(Vector3 from, Vector3 to) {
		}
	}

	public static class iPhoneSettings {
		public static bool screenCanDarken;
	}

	public static class iPhoneKeyboard {
		public static bool autorotateToPortrait;
	}
}
