// Stand-in for the Unity engine's player loop: the host program calls Frame once a frame. It runs
// Start, Update, the 2D collision step, LateUpdate and then the destruction of what Destroy marked.
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> s_Destroyed = new List<GameObject>();
		private static HashSet<(BoxCollider2D, BoxCollider2D)> s_Touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
		private static Dictionary<(System.Type, string), MethodInfo> s_Methods = new Dictionary<(System.Type, string), MethodInfo>();

		// A game object that lies outside the scene, as a prefab does: never updated itself.
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			GameObject.s_Roots.Remove(go);
			go.m_InScene = false;
			return go;
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Input.NextFrame();
			MonoBehaviour[] live = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (MonoBehaviour b in live)
			{
				if (b.m_Enabled && !b.m_Started)
				{
					b.m_Started = true;
					Call(b, "Start");
				}
			}
			Run(live, "Update");
			Collide();
			Run(live, "LateUpdate");
			foreach (GameObject go in s_Destroyed.ToArray())
			{
				go.SetActive(false);
				go.transform.parent = null;
				GameObject.s_Roots.Remove(go);
			}
			s_Destroyed.Clear();
		}

		// A new start of the program: an empty scene and the stand-ins as a fresh process has them.
		public static void Reset()
		{
			GameObject.s_Roots.Clear();
			s_Destroyed.Clear();
			s_Touching.Clear();
			Input.Reset();
			Application.quitRequested = false;
			AdMobAndroid.Reset();
			PlayGameServices.Reset();
			AudioController.Reset();
			Billing.Reset();
		}

		private static void Run(MonoBehaviour[] live, string method)
		{
			foreach (MonoBehaviour b in live)
			{
				if (b.m_Enabled)
				{
					Call(b, method);
				}
			}
		}

		internal static void Call(MonoBehaviour b, string method, params object[] args)
		{
			MethodInfo m;
			if (!s_Methods.TryGetValue((b.GetType(), method), out m))
			{
				m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				s_Methods[(b.GetType(), method)] = m;
			}
			try
			{
				m?.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		// Each pair of boxes that overlaps now and did not last frame gets OnCollisionEnter2D on the
		// behaviours of both objects.
		private static void Collide()
		{
			BoxCollider2D[] boxes = Object.FindObjectsOfType<BoxCollider2D>();
			HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < boxes.Length; i++)
			{
				for (int j = i + 1; j < boxes.Length; j++)
				{
					if (boxes[i].Overlaps(boxes[j]))
					{
						touching.Add((boxes[i], boxes[j]));
						touching.Add((boxes[j], boxes[i]));
						if (!s_Touching.Contains((boxes[i], boxes[j])))
						{
							Enter(boxes[i].gameObject, boxes[j].gameObject);
							Enter(boxes[j].gameObject, boxes[i].gameObject);
						}
					}
				}
			}
			s_Touching = touching;
		}

		private static void Enter(GameObject go, GameObject other)
		{
			Collision2D clsn = new Collision2D();
			clsn.gameObject = other;
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			go.Collect(behaviours);
			foreach (MonoBehaviour b in behaviours)
			{
				if (b.gameObject == go && b.m_Enabled)
				{
					Call(b, "OnCollisionEnter2D", clsn);
				}
			}
		}
	}
}
