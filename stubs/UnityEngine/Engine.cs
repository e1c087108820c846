// A plain stand-in for the Unity engine, not Unity's code: the frame loop. Each frame runs Start once on new
// behaviours, FixedUpdate (one fixed step), trigger messages from overlapping boxes, mouse-over messages from a ray
// through the cursor, then Update; at its end a scene asked for by SceneManager.LoadScene replaces all objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The host's scene builders, by build index; each creates its scene's objects.</summary>
		public static List<Action> scenes = new List<Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static int sceneToLoad = -1;
		private static List<(BoxCollider, BoxCollider)> touching = new List<(BoxCollider, BoxCollider)>();
		private static BoxCollider hovered;

		public static void Frame()
		{
			MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in behaviours)
				Send(behaviour, "FixedUpdate");
			Triggers();
			MouseOver();
			foreach (MonoBehaviour behaviour in behaviours)
				Send(behaviour, "Update");
			Input.EndFrame();

			if (sceneToLoad >= 0)
			{
				int scene = sceneToLoad;
				sceneToLoad = -1;
				objects.Clear();
				touching.Clear();
				hovered = null;
				scenes[scene]();
			}
		}

		/// <summary>Calls the named method, public or private, when the behaviour has one, as Unity's messages do.</summary>
		private static void Send(Component target, string message, params object[] args)
		{
			MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && method.GetParameters().Length == args.Length)
				method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		private static void SendMessage(GameObject target, string message, params object[] args)
		{
			foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
				Send(behaviour, message, args);
		}

		private static void Triggers()
		{
			BoxCollider[] boxes = Object.FindObjectsOfType<BoxCollider>();
			List<(BoxCollider, BoxCollider)> now = new List<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Length; i++)
				for (int j = i + 1; j < boxes.Length; j++)
					if (Overlap(boxes[i].bounds, boxes[j].bounds))
						now.Add((boxes[i], boxes[j]));

			foreach ((BoxCollider a, BoxCollider b) in now)
			{
				string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
				SendMessage(a.gameObject, message, b);
				SendMessage(b.gameObject, message, a);
			}
			foreach ((BoxCollider a, BoxCollider b) in touching.Except(now))
			{
				SendMessage(a.gameObject, "OnTriggerExit", b);
				SendMessage(b.gameObject, "OnTriggerExit", a);
			}
			touching = now;
		}

		private static bool Overlap(Bounds a, Bounds b)
		{
			return Enumerable.Range(0, 3).All(i => a.min[i] < b.max[i] && b.min[i] < a.max[i]);
		}

		private static void MouseOver()
		{
			Camera camera = Camera.main;
			if (camera == null)
				return;
			Ray ray = camera.ScreenPointToRay(Input.mousePosition);
			BoxCollider hit = Object.FindObjectsOfType<BoxCollider>()
				.Select(box => (box, distance: Distance(ray, box.bounds)))
				.Where(h => h.distance >= 0).OrderBy(h => h.distance).Select(h => h.box).FirstOrDefault();
			if (hit == hovered)
				return;
			if (hovered != null)
				SendMessage(hovered.gameObject, "OnMouseExit");
			hovered = hit;
			if (hit != null)
				SendMessage(hit.gameObject, "OnMouseEnter");
		}

		/// <summary>How far along the ray it enters the box, or -1 when it misses (the slab method).</summary>
		private static float Distance(Ray ray, Bounds box)
		{
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float t1 = (box.min[i] - ray.origin[i]) / ray.direction[i];
				float t2 = (box.max[i] - ray.origin[i]) / ray.direction[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}
	}
}
