// Stand-in for the Unity engine (UnityEngine.Object, Component, Behaviour, MonoBehaviour, GameObject):
// a plain headless engine that runs the game's scripts. Driven by UnityEngine.Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

	public class Object
	{
		string objName = "";
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		static bool IsDead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsDead(a), bn = IsDead(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsDead(o); }

		public static Object Instantiate(Object original) { return Engine.Clone(original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }

		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			// Unity keeps only root objects alive across loads and warns for others, but here any
			// object or component marks its whole root tree as persistent.
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.persistent = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.LiveObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public bool CompareTag(string t) { return go.CompareTag(t); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }

		/// <summary>Copies this component's state into a fresh clone; engine components copy all fields.</summary>
		internal virtual Component CloneFor(GameObject target)
		{
			Component c = (Component)MemberwiseClone();
			c.go = target;
			c.destroyed = false;
			return c;
		}
		/// <summary>Called after the whole tree is cloned, to point references into the copy.</summary>
		internal virtual void Remap(Func<object, object> map) { }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && go.activeInHierarchy && mb.awoken)
					mb.CallLifecycle(value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return isEnabled && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal int order;
		internal int serial;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null));
		}
		public void StopAllCoroutines() { Engine.StopCoroutines(this); }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

		/// <summary>Calls a Unity message (Awake, Update, ...) if this script declares it; exceptions are logged as Unity does.</summary>
		internal void CallLifecycle(string method, object arg = null)
		{
			MethodInfo m = Engine.FindMethod(GetType(), method);
			if (m == null) return;
			object r = Engine.Call(this, m, arg);
			if (method == "Start" && r is IEnumerator) Engine.StartCoroutine(this, (IEnumerator)r);
		}

		internal override Component CloneFor(GameObject target)
		{
			// Scripts are rebuilt as Unity does: a fresh instance with field initialisers,
			// then the serialized fields (public or [SerializeField]) copied over.
			MonoBehaviour c = (MonoBehaviour)Activator.CreateInstance(GetType(), true);
			c.go = target;
			if (!Engine.IsStubType(GetType()))
			{
				foreach (FieldInfo f in Engine.SerializedFields(GetType()))
				{
					object v = f.GetValue(this);
					if (v is Array) v = ((Array)v).Clone();
					else if (v is IList && v.GetType().IsGenericType) v = Activator.CreateInstance(v.GetType(), v);
					f.SetValue(c, v);
				}
			}
			else
			{
				foreach (FieldInfo f in Engine.AllFields(GetType()))
					f.SetValue(c, f.GetValue(this));
				c.go = target;
				c.destroyed = false;
			}
			c.enabled = enabled;
			return c;
		}

		internal override void Remap(Func<object, object> map)
		{
			IEnumerable<FieldInfo> fields = Engine.IsStubType(GetType()) ? Engine.AllFields(GetType()) : Engine.SerializedFields(GetType());
			foreach (FieldInfo f in fields)
			{
				object v = f.GetValue(this);
				if (v is Object) f.SetValue(this, map(v));
				else if (v is Object[])
				{
					Object[] a = (Object[])v;
					for (int i = 0; i < a.Length; i++) a[i] = (Object)map(a[i]);
				}
				else if (v is IList && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
				{
					IList l = (IList)v;
					for (int i = 0; i < l.Count; i++) l[i] = map(l[i]);
				}
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool selfActive = true;
		internal bool isAssetRoot;
		internal bool persistent;
		internal int serial;
		Transform t;

		/// <summary>
		/// This is a plain field, so any string can be set and compared. Unity's tag setter throws
		/// for a tag that is not defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			t = new Transform();
			t.go = this;
			components.Add(t);
			Engine.Register(this);
		}

		public Transform transform { get { return t; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy
		{
			get
			{
				if (!selfActive || destroyed) return false;
				Transform p = t.parent;
				return p == null ? !isAssetRoot : p.gameObject.activeInHierarchy;
			}
		}

		public bool CompareTag(string tagName) { return tag == tagName; }

		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			Engine.SetActive(this, value);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			Engine.Attach(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed) return (T)(object)c;
			return default(T);
		}
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}
		/// <summary>Components on this object and its active children (inactive ones are skipped).</summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> list = new List<T>();
			Collect(t, list);
			return list.ToArray();
		}
		static void Collect<T>(Transform tr, List<T> list)
		{
			if (!tr.gameObject.activeInHierarchy) return;
			foreach (Component c in tr.gameObject.components) if (c is T && !c.destroyed) list.Add((T)(object)c);
			foreach (Transform ch in tr.children) Collect(ch, list);
		}

		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
			{
				foreach (Component c in components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed) continue;
					MethodInfo m = Engine.FindMethod(mb.GetType(), method);
					if (m == null) continue;
					received = true;
					Engine.Call(mb, m, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject root in Engine.LiveRoots())
					if (root.name == parts[0] && root.activeInHierarchy)
					{
						Transform found = root.transform.Find(parts[1]);
						if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
					}
				return null;
			}
			foreach (GameObject go in Engine.LiveObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}
}
