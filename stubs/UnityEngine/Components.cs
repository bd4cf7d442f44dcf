// Stand-in for the Unity engine's built-in components and assets (meshes, materials, text, animation,
// particles, audio, colliders and raycasts, immediate-mode labels), the attributes and enums the
// game names, and the coroutine yield instructions. There is no renderer or mixer: what would be seen
// or heard once is printed as one line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];

		public int[] triangles = new int[0];

		public void Clear()
		{
			vertices = new Vector3[0];
			triangles = new int[0];
		}

		/// <summary>
		/// Normals only serve lighting, which has no renderer here.
		/// </summary>
		public void RecalculateNormals()
		{
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Material : Object
	{
		internal readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();

		public Material(string name)
		{
			this.name = name;
		}

		public void SetColor(string propertyName, Color color)
		{
			m_colors[propertyName] = color;
		}
	}

	public class MeshRenderer : Component
	{
		public Material sharedMaterial;
	}

	public enum TextAnchor
	{
		MiddleCenter
	}

	public enum TextAlignment
	{
		Center
	}

	public class TextMesh : Component
	{
		public string text;

		public Color color = Color.white;

		public TextAnchor anchor;

		public TextAlignment alignment;

		public int fontSize;

		public float characterSize = 1f;
	}

	public enum PlayMode
	{
		StopAll
	}

	public class Animation : Behaviour
	{
		public bool Play()
		{
			Engine.Print("[animation] " + name);
			return true;
		}

		public bool Play(string animation)
		{
			Engine.Print("[animation] " + name + ": " + animation);
			return true;
		}

		public bool Play(string animation, PlayMode mode)
		{
			return Play(animation);
		}
	}

	public class ParticleSystem : Component
	{
		public void Play()
		{
			Engine.Print("[effect] " + name);
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		/// <summary>
		/// A blank placeholder clip of that length in seconds.
		/// </summary>
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play()
		{
			Engine.Print("[audio] " + clip.name);
		}
	}

	public class Collider : Behaviour
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;

		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit
	{
		internal Collider m_collider;

		public Collider collider
		{
			get { return m_collider; }
		}

		public Transform transform
		{
			get { return m_collider.transform; }
		}
	}

	public static class LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			switch (layerName)
			{
				case "UI":
					return 5;
				case "Level":
					return 8;
			}
			return -1;
		}
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest enabled box collider, on an active object whose layer is in the mask, that the
		/// ray meets within maxDistance. A box stands at its object's position plus center, of size.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			Vector3 unit = direction * (1f / direction.magnitude);
			foreach (GameObject go in Engine.s_objects)
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
				{
					continue;
				}
				foreach (Component component in go.m_components)
				{
					BoxCollider box = component as BoxCollider;
					float distance;
					if (box != null && box.enabled && HitsBox(origin, unit, go.transform.position + box.center, box.size * 0.5f, out distance) && distance <= nearest)
					{
						nearest = distance;
						hitInfo.m_collider = box;
					}
				}
			}
			return (object)hitInfo.m_collider != null;
		}

		private static bool HitsBox(Vector3 origin, Vector3 direction, Vector3 center, Vector3 half, out float distance)
		{
			float[] o = { origin.x, origin.y, origin.z };
			float[] d = { direction.x, direction.y, direction.z };
			float[] low = { center.x - half.x, center.y - half.y, center.z - half.z };
			float[] high = { center.x + half.x, center.y + half.y, center.z + half.z };
			float near = 0f;
			float far = float.MaxValue;
			for (int axis = 0; axis < 3; axis++)
			{
				if (Math.Abs(d[axis]) < 1e-9f)
				{
					if (o[axis] < low[axis] || o[axis] > high[axis])
					{
						distance = 0f;
						return false;
					}
					continue;
				}
				float t1 = (low[axis] - o[axis]) / d[axis];
				float t2 = (high[axis] - o[axis]) / d[axis];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far;
		}
	}

	/// <summary>
	/// The labels drawn in this frame's OnGUI, kept for the host's screen.
	/// </summary>
	public static class GUILayout
	{
		internal static readonly List<string> s_labels = new List<string>();

		public static void Label(string text)
		{
			s_labels.Add(text);
		}
	}

	public enum KeyCode
	{
		Space
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaLocalAreaNetwork
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		internal readonly Type[] m_types;

		public RequireComponent(Type requiredComponent)
		{
			m_types = new Type[] { requiredComponent };
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2)
		{
			m_types = new Type[] { requiredComponent, requiredComponent2 };
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}

	public sealed class WaitForSeconds
	{
		internal readonly float m_seconds;

		public WaitForSeconds(float seconds)
		{
			m_seconds = seconds;
		}
	}
}
