// A plain stand-in for the Unity engine, not Unity's code: input, time, camera, lights, sounds, animation,
// renderers, colliders, the UI and scene loading.
using System;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Mouse button 0 and the cursor, set by the host; Down and Up last for the frame that follows.</summary>
	public static class Input
	{
		/// <summary>
		/// The host writes the cursor here; in Unity, mousePosition is read-only.
		/// </summary>
		public static Vector3 mousePosition;
		private static bool held, down, up;

		/// <summary>
		/// Only button 0 exists in this stub; other buttons always read false, where Unity also
		/// reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;

		public static void SetMouseButton(bool pressed)
		{
			down = pressed && !held;
			up = !pressed && held;
			held = pressed;
		}

		internal static void EndFrame()
		{
			down = up = false;
		}
	}

	public static class Time
	{
		public static float fixedDeltaTime = 0.02f;
	}

	/// <summary>Perspective, 60 degrees of view, 800 x 600 pixels with y up from the bottom, looking along +z.</summary>
	public class Camera : Behaviour
	{
		private const float Width = 800, Height = 600;
		private static readonly float tanHalfView = (float)Math.Tan(Math.PI / 6);

		/// <summary>
		/// Takes the first camera on an active object, whatever its tag, where Unity takes the
		/// first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault();

		private Vector3 Direction(Vector3 screen)
		{
			float scale = tanHalfView / (Height / 2);
			return new Vector3((screen.x - Width / 2) * scale, (screen.y - Height / 2) * scale, 1);
		}

		public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, Direction(position));
		public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + Direction(position) * position.z;

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			float scale = (Height / 2) / tanHalfView / d.z;
			return new Vector3(Width / 2 + d.x * scale, Height / 2 + d.y * scale, d.z);
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class Material : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Animator : Behaviour
	{
		public string state;

		public void Play(string stateName)
		{
			state = stateName;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		public Bounds bounds => new Bounds(transform.position + center, size);
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Text : Behaviour
	{
		public string text = "";
		public Color color = new Color(0, 0, 0, 1);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex)
		{
			Engine.sceneToLoad = sceneBuildIndex;
		}
	}
}
