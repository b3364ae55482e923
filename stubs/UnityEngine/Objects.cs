// Stand-in for the Unity engine's objects, GameObject, components and Transform: not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal static int count;
		internal int id = ++count;
		internal bool destroyed;

		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
		public override int GetHashCode() => id;

		public static void Destroy(Object obj) => Engine.DestroyLater(obj, 0);
		public static void Destroy(Object obj, float t) => Engine.DestroyLater(obj, t);

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (T found in Engine.All<T>())
			{
				return found;
			}
			return null;
		}

		/// <summary>
		/// Copies a GameObject with its children and components; references to the original's own
		/// objects point to the copy's own. The copy is active.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			// Only a GameObject can be copied in this stub; a component as original throws an
			// InvalidCastException, whereas Unity copies the component's GameObject and returns
			// the copied component.
			GameObject copy = ((GameObject)original).Copy(null, map);
			foreach (Object o in map.Values)
			{
				for (Type t = o.GetType(); o is MonoBehaviour && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
						System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					{
						if (f.GetValue(o) is Object value && map.TryGetValue(value, out Object own))
						{
							f.SetValue(o, own);
						}
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// The copy is made active even when the original is inactive, unlike Unity, whose copy
			// keeps the original's active state.
			copy.SetActive(true);
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = Attach(new Transform());
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
			Engine.AwakeAll(this);
		}

		public bool CompareTag(string t) => tag == t;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(r.type) == null)
				{
					AddComponent(r.type);
				}
			}
			Component c = Attach((Component)Activator.CreateInstance(type));
			Engine.AwakeAll(this);
			return c;
		}

		T Attach<T>(T c) where T : Component
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour m)
			{
				Engine.scripts.Add(m);
			}
			return c;
		}

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		/// <summary>
		/// Here and in GetComponentsInChildren, inactive objects in the tree, this one included,
		/// are searched too, unlike Unity, whose default call skips inactive GameObjects.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component => Array.Find(GetComponentsInChildren<T>(), c => true);

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var found = new List<T>();
			foreach (GameObject g in Tree())
			{
				foreach (Component c in g.components)
				{
					if (c is T t)
					{
						found.Add(t);
					}
				}
			}
			return found.ToArray();
		}

		/// <summary>
		/// This object, then its children depth-first.
		/// </summary>
		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
			{
				foreach (GameObject g in child.gameObject.Tree())
				{
					yield return g;
				}
			}
		}

		/// <summary>
		/// The way an animation event reaches a script: every script of an active object.
		/// </summary>
		public void SendMessage(string methodName)
		{
			if (activeInHierarchy)
			{
				foreach (Component c in components.ToArray())
				{
					if (c is MonoBehaviour m)
					{
						Engine.Call(m, methodName, null);
					}
				}
			}
		}

		internal GameObject Copy(Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(name) { tag = tag, layer = layer, active = active };
			map[this] = g;
			map[transform] = g.transform;
			g.transform.parent = parent;
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			foreach (Component c in components)
			{
				if (!(c is Transform))
				{
					map[c] = g.Attach(c.Clone());
				}
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Copy(g.transform, map);
			}
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();
		public GUITexture guiTexture => GetComponent<GUITexture>();

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public bool CompareTag(string t) => gameObject.CompareTag(t);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() where T : Component => gameObject.GetComponentsInChildren<T>();

		internal virtual Component Clone()
		{
			var c = (Component)MemberwiseClone();
			c.id = ++count;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) => Engine.Begin(this, routine);

		/// <summary>
		/// The method is found by name and given value as its one argument.
		/// </summary>
		public void StartCoroutine(string methodName, object value = null) =>
			Engine.Begin(this, (IEnumerator)Engine.Call(this, methodName, new[] { value }));

		internal override Component Clone()
		{
			var m = (MonoBehaviour)base.Clone();
			m.awoken = m.started = false;
			return m;
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		/// <summary>
		/// Setting the parent keeps the world pose.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform root => parentTransform == null ? this : parentTransform.root;
		public int childCount => children.Count;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;

		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// Only a direct child's exact name matches here, while Unity's lookup also takes a path of
		/// names split by '/'.
		/// </summary>
		public Transform FindChild(string childName) => children.Find(c => c.name == childName);
		public void LookAt(Transform target) => LookAt(target.position);

		public void LookAt(Vector3 point)
		{
			if (point != position)
			{
				rotation = Quaternion.LookRotation(point - position);
			}
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}
	}

	public enum Space
	{
		World,
		Self
	}
}
