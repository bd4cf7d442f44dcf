// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): plain C# objects kept in one live scene list. A destroyed
// object compares equal to null, as in Unity; the engine's messages are called by name (see Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_destroyed;

		private string m_name;

		public virtual string name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		internal virtual bool IsAlive
		{
			get { return !m_destroyed; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aGone = (object)a == null || !a.IsAlive;
			bool bGone = (object)b == null || !b.IsAlive;
			if (aGone || bGone)
			{
				return aGone && bGone;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Copies a GameObject, or the GameObject of a component, with copies of its components and
		/// children; references to the original's own objects are pointed at the copy's.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			foreach (Object o in map.Values)
			{
				if (o is Component && !(o is Transform))
				{
					Relink((Component)o, map);
				}
			}
			copy.name = source.name + "(Clone)";
			foreach (Object o in map.Values)
			{
				if (o is MonoBehaviour)
				{
					Engine.AwakeIfReady((MonoBehaviour)o);
				}
			}
			return (T)map[original];
		}

		private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.layer = source.layer;
			copy.SetActive(source.activeSelf);
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component component in source.m_components)
			{
				if (component is Transform)
				{
					continue;
				}
				Component clone = (Component)component.MemberwiseClone();
				clone.m_gameObject = copy;
				if (clone is MonoBehaviour)
				{
					((MonoBehaviour)clone).m_awoken = false;
					((MonoBehaviour)clone).m_started = false;
				}
				copy.m_components.Add(clone);
				map[component] = clone;
			}
			foreach (Transform child in source.transform.m_children.ToArray())
			{
				CopyTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		private static void Relink(Component component, Dictionary<Object, Object> map)
		{
			for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(component);
					Object copy;
					if (value is Object && map.TryGetValue((Object)value, out copy))
					{
						field.SetValue(component, copy);
					}
					else if (value is Object[])
					{
						Object[] array = (Object[])((Object[])value).Clone();
						for (int i = 0; i < array.Length; i++)
						{
							if ((object)array[i] != null && map.TryGetValue(array[i], out copy))
							{
								array[i] = copy;
							}
						}
						field.SetValue(component, array);
					}
				}
			}
		}

		/// <summary>
		/// Destroys a GameObject with its children.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = (GameObject)obj;
			go.m_destroyed = true;
			Engine.s_objects.Remove(go);
			foreach (Transform child in go.transform.m_children.ToArray())
			{
				Destroy(child.gameObject);
			}
			go.transform.SetParent(null, false);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.m_kept = true;
		}

		/// <summary>
		/// The first component of that type on an active object of the scene, or null.
		/// </summary>
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.s_objects)
			{
				if (go.activeInHierarchy)
				{
					Component component = go.GetComponent(type);
					if (component != null)
					{
						return component;
					}
				}
			}
			return null;
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();

		internal bool m_kept;

		private bool m_active = true;

		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			Transform transform = new Transform();
			transform.m_gameObject = this;
			m_components.Add(transform);
			Engine.s_objects.Add(this);
		}

		public Transform transform
		{
			get { return (Transform)m_components[0]; }
		}

		public bool activeSelf
		{
			get { return m_active; }
		}

		public bool activeInHierarchy
		{
			get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			m_active = value;
		}

		/// <summary>
		/// Adds the [RequireComponent] types first. Awake runs at once, except while a scene or a
		/// prefab is being built, when the engine calls it after the build.
		/// </summary>
		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		private Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type needed in require.m_types)
				{
					if (GetComponent(needed) == null)
					{
						AddComponent(needed);
					}
				}
			}
			Component component = (Component)Activator.CreateInstance(type);
			component.m_gameObject = this;
			m_components.Add(component);
			if (component is MonoBehaviour)
			{
				Engine.AwakeIfReady((MonoBehaviour)component);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component component in m_components)
			{
				if (type.IsInstanceOfType(component))
				{
					return component;
				}
			}
			return null;
		}

		/// <summary>
		/// The first active object of the scene with that name, or null.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.s_objects)
			{
				if (go.name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject
		{
			get { return m_gameObject; }
		}

		public Transform transform
		{
			get { return m_gameObject.transform; }
		}

		public override string name
		{
			get { return m_gameObject.name; }
			set { m_gameObject.name = value; }
		}

		internal override bool IsAlive
		{
			get { return !m_destroyed && m_gameObject.IsAlive; }
		}

		public T GetComponent<T>() where T : Component
		{
			return m_gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;

		internal bool m_started;

		/// <summary>
		/// Runs the routine to its first yield now; the engine resumes it each frame when its wait is
		/// over, while this behaviour lives and its object is active.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Routine r = new Engine.Routine();
			r.owner = this;
			r.body = routine;
			Engine.s_routines.Add(r);
			Engine.Advance(r);
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
		}

		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, 0);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.Invocation v = new Engine.Invocation();
			v.owner = this;
			v.name = methodName;
			v.due = Time.now + time;
			v.repeat = repeatRate;
			Engine.s_invocations.Add(v);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.s_invocations.RemoveAll(v => v.owner == this && v.name == methodName);
		}

		/// <summary>
		/// Calls the parameterless method of that name, public or private, if the class has one.
		/// </summary>
		internal void Send(string message)
		{
			MethodInfo method = Engine.Method(GetType(), message);
			if (method != null)
			{
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}

	/// <summary>
	/// Position and rotation relative to the parent; the world values go through the parent chain.
	/// Scale is not modelled.
	/// </summary>
	public class Transform : Component
	{
		private Transform m_parent;

		internal readonly List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition;

		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}

		internal void SetParent(Transform parent, bool keepWorld)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			if (m_parent != null)
			{
				m_parent.m_children.Remove(this);
			}
			m_parent = parent;
			if (parent != null)
			{
				parent.m_children.Add(this);
			}
			if (keepWorld)
			{
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.position + m_parent.rotation * localPosition; }
			set { localPosition = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Vector3 eulerAngles
		{
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public int childCount
		{
			get { return m_children.Count; }
		}

		public Transform GetChild(int index)
		{
			return m_children[index];
		}
	}
}
