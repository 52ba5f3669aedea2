// Stand-in for the Unity engine's scene objects: game objects, their components and transforms,
// the behaviours' lifecycle, Instantiate and a deferred Destroy. Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// A deep copy of the object and its children; references inside the copied hierarchy
		// point at the copies.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> copies = new Dictionary<object, object>();
			// Only a GameObject can be copied in this stub, as the cast throws for anything else,
			// unlike Unity, which also instantiates components and other objects.
			GameObject copy = ((GameObject)original).Copy(copies);
			foreach (KeyValuePair<object, object> pair in copies)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields(pair.Key, pair.Value, copies);
				}
			}
			copy.transform.localPosition = position;
			copy.transform.rotation = rotation;
			GameObject.s_Roots.Add(copy);
			copy.Propagate(true);
			return copy;
		}

		private static void CopyFields(object from, object to, Dictionary<object, object> copies)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
			{
				// Every field is copied here, private ones included; Unity copies only serialized
				// fields, so there a private field without SerializeField keeps its default.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(from);
					object mapped;
					f.SetValue(to, value != null && copies.TryGetValue(value, out mapped) ? mapped : value);
				}
			}
		}

		// Deferred to the end of the frame.
		public static void Destroy(Object obj)
		{
			// Only a GameObject can be destroyed here, as the cast throws for a component, which
			// Unity removes from its object on its own.
			Host.s_Destroyed.Add((GameObject)obj);
		}

		public static T[] FindObjectsOfType<T>() where T : class
		{
			List<T> found = new List<T>();
			foreach (GameObject go in GameObject.s_Roots.ToArray())
			{
				go.Collect(found);
			}
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool m_Awoken;
		internal bool m_Enabled;
		internal bool m_Started;

		internal void Activate()
		{
			if (!m_Awoken)
			{
				m_Awoken = true;
				Host.Call(this, "Awake");
			}
			if (!m_Enabled && gameObject.activeInHierarchy)
			{
				m_Enabled = true;
				Host.Call(this, "OnEnable");
			}
		}

		internal void Deactivate()
		{
			if (m_Enabled)
			{
				m_Enabled = false;
				Host.Call(this, "OnDisable");
			}
		}
	}

	public class ScriptableObject : Object
	{
	}

	public class GameObject : Object
	{
		internal static List<GameObject> s_Roots = new List<GameObject>();

		private List<Component> m_Components = new List<Component>();
		private bool m_Active = true;
		// False for a prefab: it lies outside the scene, and only its copies live.
		internal bool m_InScene = true;

		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			m_Components.Add(transform);
			s_Roots.Add(this);
		}

		public bool activeSelf { get { return m_Active; } }

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = transform.parent;
				return m_Active && (parent == null ? m_InScene : parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			if (m_Active == value)
			{
				return;
			}
			bool was = activeInHierarchy;
			m_Active = value;
			if (was != activeInHierarchy)
			{
				Propagate(value);
			}
		}

		// Runs Awake and OnEnable, or OnDisable, on the behaviours here and below, stopping where
		// an Awake has turned its object off again.
		internal void Propagate(bool on)
		{
			if (activeInHierarchy != on)
			{
				return;
			}
			foreach (Component c in m_Components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && on)
				{
					b.Activate();
				}
				else if (b != null)
				{
					b.Deactivate();
				}
			}
			foreach (Transform child in transform.Children())
			{
				child.gameObject.Propagate(on);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			m_Components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && activeInHierarchy)
			{
				b.Activate();
			}
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in m_Components)
			{
				T found = c as T;
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		internal void Collect<T>(List<T> found) where T : class
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (Component c in m_Components)
			{
				T t = c as T;
				if (t != null)
				{
					found.Add(t);
				}
			}
			foreach (Transform child in transform.Children())
			{
				child.gameObject.Collect(found);
			}
		}

		internal GameObject Copy(Dictionary<object, object> copies)
		{
			GameObject copy = new GameObject(false);
			copy.name = name + "(Clone)";
			copy.m_Active = m_Active;
			copy.transform = new Transform();
			copy.transform.gameObject = copy;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.rotation = transform.rotation;
			copy.m_Components.Add(copy.transform);
			copies[this] = copy;
			copies[transform] = copy.transform;
			foreach (Component c in m_Components)
			{
				if (c != transform)
				{
					Component cc = (Component)Activator.CreateInstance(c.GetType());
					cc.gameObject = copy;
					copy.m_Components.Add(cc);
					copies[c] = cc;
				}
			}
			foreach (Transform child in transform.Children())
			{
				GameObject cg = child.gameObject.Copy(copies);
				cg.transform.m_Parent = copy.transform;
				copy.transform.m_Children.Add(cg.transform);
			}
			return copy;
		}

		// A copy made by Instantiate, put in the scene once it is whole.
		private GameObject(bool unused)
		{
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			// World position here is the parent's position plus the local offset, with no parent
			// rotation or scale, unlike Unity, where both also apply.
			get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
			set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
		}

		// Setting the parent keeps the world position.
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 p = position;
				if (m_Parent != null)
				{
					m_Parent.m_Children.Remove(this);
				}
				else
				{
					GameObject.s_Roots.Remove(gameObject);
				}
				m_Parent = value;
				if (value != null)
				{
					value.m_Children.Add(this);
				}
				else if (gameObject.m_InScene)
				{
					GameObject.s_Roots.Add(gameObject);
				}
				position = p;
			}
		}

		internal Transform[] Children()
		{
			return m_Children.ToArray();
		}

		public IEnumerator GetEnumerator()
		{
			return Children().GetEnumerator();
		}
	}
}
