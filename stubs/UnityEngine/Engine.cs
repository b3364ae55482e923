// Stand-in for the Unity engine's player loop, played by the host (the example and the tests): not the real engine.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>
	/// The frame loop: Start, FixedUpdate and physics, Update and agents, coroutines, IK, LateUpdate and
	/// OnGUI, then the objects due to go are destroyed and the frame's input is cleared.
	/// </summary>
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public double resumeAt;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();
		internal static double now;
		static int frameCount;

		public static void Reset()
		{
			objects.Clear();
			scripts.Clear();
			routines.Clear();
			doomed.Clear();
			now = 0;
			Time.timeScale = 1;
			Input.Reset();
			Screen.SetResolution(1024, 768, true);
			Screen.showCursor = true;
			GUI.Drawn.Clear();
			GUILayout.EndPass();
			Physics.touching.Clear();
		}

		public static void Run(float seconds)
		{
			for (int n = (int)System.Math.Round(seconds / 0.02f); n > 0; n--)
			{
				Frame();
			}
		}

		public static void Frame()
		{
			frameCount++;
			now += Time.deltaTime;
			foreach (MonoBehaviour m in scripts.ToArray())
			{
				if (!m.started && Live(m))
				{
					m.started = true;
					if (Call(m, "Start", null) is IEnumerator routine)
					{
						Begin(m, routine);
					}
				}
			}
			// FixedUpdate and the physics step run once per frame with Time.deltaTime, where Unity
			// runs FixedUpdate as often as elapsed time needs.
			if (Time.timeScale > 0)
			{
				Send("FixedUpdate");
				Physics.Step(Time.deltaTime);
			}
			Send("Update");
			foreach (NavMeshAgent agent in All<NavMeshAgent>())
			{
				if (agent.enabled)
				{
					agent.Move(Time.deltaTime);
				}
			}
			foreach (Routine r in routines.ToArray())
			{
				// Only a destroyed owner ends a routine here; Unity also stops coroutines when
				// their object is deactivated.
				if (r.owner == null)
				{
					routines.Remove(r);
				}
				else if (r.frame < frameCount && now + 1e-6 >= r.resumeAt && !Step(r))
				{
					routines.Remove(r);
				}
			}
			foreach (Animator animator in All<Animator>())
			{
				// OnAnimatorIK goes to every layer of each enabled Animator here, where Unity
				// calls it only for layers with IK Pass turned on.
				for (int layer = 0; animator.enabled && layer < animator.layerCount; layer++)
				{
					SendTo(animator.gameObject, "OnAnimatorIK", layer, true);
				}
			}
			Send("LateUpdate");
			GUI.Drawn.Clear();
			Send("OnGUI");
			GUILayout.EndPass();
			foreach (var d in doomed.ToArray())
			{
				if (d.Value <= now + 1e-6)
				{
					doomed.Remove(d);
					Kill(d.Key);
				}
			}
			Input.EndFrame();
		}

		static bool Live(MonoBehaviour m) => m && m.enabled && m.gameObject.activeInHierarchy;

		static void Send(string message)
		{
			foreach (MonoBehaviour m in scripts.ToArray())
			{
				if (m.started && Live(m))
				{
					Call(m, message, null);
				}
			}
		}

		internal static void SendTo(GameObject g, string message, object arg, bool startedOnly = false)
		{
			foreach (Component c in g.components.ToArray())
			{
				if (c is MonoBehaviour m && Live(m) && (m.started || !startedOnly))
				{
					Call(m, message, new[] { arg });
				}
			}
		}

		/// <summary>
		/// Calls a script's method found by name, public or not; its own exceptions come out as they are.
		/// </summary>
		internal static object Call(MonoBehaviour m, string name, object[] args)
		{
			var key = (m.GetType(), name);
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				for (System.Type t = key.Item1; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					method = System.Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
						BindingFlags.DeclaredOnly), x => x.Name == name);
				}
				methods[key] = method;
			}
			if (method == null)
			{
				return null;
			}
			try
			{
				return method.Invoke(m, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		internal static IEnumerable<T> All<T>() where T : Object
		{
			foreach (GameObject g in objects.ToArray())
			{
				if (g.activeInHierarchy)
				{
					foreach (Component c in g.components.ToArray())
					{
						if (c is T t && c)
						{
							yield return t;
						}
					}
				}
			}
		}

		/// <summary>
		/// Awake, once, on each script of an object that is active in the hierarchy, and below it.
		/// </summary>
		internal static void AwakeAll(GameObject g)
		{
			foreach (GameObject o in g.Tree())
			{
				foreach (Component c in o.components.ToArray())
				{
					if (c is MonoBehaviour m && !m.awoken && o.activeInHierarchy)
					{
						m.awoken = true;
						Call(m, "Awake", null);
					}
				}
			}
		}

		internal static void Begin(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			if (Step(r))
			{
				routines.Add(r);
			}
		}

		static bool Step(Routine r)
		{
			if (!r.body.MoveNext())
			{
				return false;
			}
			r.frame = frameCount;
			// Only WaitForSeconds delays here; any other yielded value resumes the next frame,
			// whereas Unity waits for a yielded coroutine to finish.
			r.resumeAt = r.body.Current is WaitForSeconds w ? now + w.seconds : 0;
			return true;
		}

		internal static void DestroyLater(Object obj, float t)
		{
			doomed.Add(new KeyValuePair<Object, double>(obj, now + t));
		}

		static void Kill(Object obj)
		{
			if (obj is GameObject g && g)
			{
				g.transform.parent?.children.Remove(g.transform);
				foreach (GameObject o in g.Tree())
				{
					foreach (Component c in o.components)
					{
						Forget(c);
					}
					objects.Remove(o);
					o.destroyed = true;
				}
			}
			else if (obj is Component c && c)
			{
				c.gameObject.components.Remove(c);
				Forget(c);
			}
		}

		static void Forget(Component c)
		{
			if (c is MonoBehaviour m)
			{
				scripts.Remove(m);
			}
			c.destroyed = true;
		}
	}
}
