// Plain stand-in for the engine's components: they hold the state that the scripts set and the
// screen shows, and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main {
			get {
				foreach (var o in Engine.objects)
					if (o.GetComponent<Camera>() is Camera c)
						return c;
				return null;
			}
		}

		// One world unit to a screen unit.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}
	}

	// Another active object's Collider that comes within a trigger's radius sets off OnTriggerEnter.
	public class Collider : Component
	{
		public bool isTrigger;
		public float radius;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}

		public bool GetBool(string name)
		{
			return bools.TryGetValue(name, out bool value) && value;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class EllipsoidParticleEmitter : Component
	{
		public bool emit;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
		public Vector4[] tangents = new Vector4[0];
		public Color[] colors = new Color[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];

		public void Clear()
		{
			vertices = normals = new Vector3[0];
			tangents = new Vector4[0];
			colors = new Color[0];
			uv = new Vector2[0];
			triangles = new int[0];
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class InputField : Behaviour
	{
	}
}

namespace UnityEngine.SceneManagement
{
}
