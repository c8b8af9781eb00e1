// Stands in for the Unity engine's API: Object, Component, Behaviour, MonoBehaviour, GameObject, Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public string name
		{
			get { Component c = this as Component; return c is not null && c.go is not null ? c.go.name : _name; }
			set { Component c = this as Component; if (c is not null && c.go is not null) c.go.name = value; else _name = value; }
		}

		static bool Dead(Object o) { return o is null || o.destroyed; }
		public static implicit operator bool(Object exists) { return !Dead(exists); }
		public static bool operator ==(Object a, Object b) { bool da = Dead(a), db = Dead(b); return da || db ? da && db : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return this == (other as Object); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>
		/// Acts at once through DestroyImmediate, so OnDestroy has run and the object reads as dead
		/// before the call returns. Unity's Destroy waits until the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj) { DestroyImmediate(obj); }
		public static void DestroyImmediate(Object obj)
		{
			if (Dead(obj)) return;
			if (obj is GameObject go) go.Kill();
			else if (obj is Component c) { if (!(c is Transform)) c.go.RemoveComponent(c); }
			else obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.go;
			if (go is not null) go.transform.root.go.keep = true;
		}

		public static Object Instantiate(Object original) { return Instantiate(original, null); }
		public static Object Instantiate(Object original, Transform parent)
		{
			if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? ((Component)original).go;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Clone(src, map);
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map);
			copy.name = src.name + "(Clone)";
			if (parent is null) copy.transform.localPosition = src.transform.position;
			Player.Change(copy, () => { copy.hidden = false; if (parent is not null) copy.transform.Attach(parent); });
			return map[original];
		}

		static GameObject Clone(GameObject s, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.name, true);
			g.self = s.self; g.layer = s.layer;
			map[s] = g; map[s.transform] = g.transform;
			g.transform.localPosition = s.transform.localPosition;
			g.transform.localScale = s.transform.localScale;
			foreach (Component c in s.comps)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g; g.comps.Add(n); map[c] = n;
				if (c is Behaviour b) ((Behaviour)n).en = b.en;
			}
			foreach (Transform ch in s.transform.children)
			{
				GameObject cg = Clone(ch.go, map);
				cg.hidden = false;
				cg.transform.Attach(g.transform);
			}
			return g;
		}

		static void CopyFields(Object s, Object d, Dictionary<Object, Object> map)
		{
			for (Type t = s.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Copied(f)) f.SetValue(d, Remap(f.GetValue(s), map));
		}

		// Like Unity's serializer: values, strings, arrays, List<>, engine objects and [Serializable] own classes; no delegates.
		static bool Copied(FieldInfo f)
		{
			Type ft = f.FieldType;
			if (f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(ft)) return false;
			if (ft.IsValueType || ft == typeof(string) || ft.IsArray || typeof(Object).IsAssignableFrom(ft)) return true;
			if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return true;
			return ft.IsDefined(typeof(SerializableAttribute), false) && !(ft.Namespace ?? "").StartsWith("System");
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object r) ? r : o;
			if (v is Array a && a.Rank == 1)
			{
				var n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in l) n.Add(Remap(x, map));
				return n;
			}
			return v;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool en = true;
		public bool enabled
		{
			get { return en; }
			set
			{
				if (en == value) return;
				en = value;
				if (this is MonoBehaviour m && m.awoken && !destroyed && go.Live) Player.Call(m, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return en && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine); }
		public void StopCoroutine(IEnumerator routine) { Player.StopCoroutines(this, c => c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { Player.StopCoroutines(this, c => c == routine); }
		public void StopAllCoroutines() { Player.StopCoroutines(this, c => true); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool self = true, keep, hidden, dying;
		readonly Transform tr;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool hidden)
		{
			this.name = name;
			this.hidden = hidden;
			tr = new Transform();
			tr.go = this;
			comps.Add(tr);
			Player.objects.Add(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy
		{
			get { for (Transform t = tr; t is not null; t = t.par) if (!t.go.self) return false; return true; }
		}
		internal bool Live
		{
			get
			{
				if (destroyed) return false;
				for (Transform t = tr; ; t = t.par)
				{
					if (!t.go.self) return false;
					if (t.par is null) return !t.go.hidden;
				}
			}
		}

		public void SetActive(bool value) { if (self != value) Player.Change(this, () => self = value); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			if (destroyed) return null;
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			comps.Add(c);
			if (c is MonoBehaviour m && Live)
			{
				m.awoken = true;
				Player.Call(m, "Awake");
				if (m.en && !m.destroyed && Live) Player.Call(m, "OnEnable");
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in comps) if (c is T t) return t;
			// When no component matches, a concrete component type is added and returned, unlike
			// Unity's GetComponent, which returns null. Abstract or non-component types, and dying
			// or destroyed objects, still give default.
			if (destroyed || dying || typeof(T).IsAbstract || !typeof(Component).IsAssignableFrom(typeof(T))) return default(T);
			return (T)(object)AddComponent(typeof(T));
		}
		public T[] GetComponents<T>()
		{
			var l = new List<T>();
			foreach (Component c in comps) if (c is T t) l.Add(t);
			return l.ToArray();
		}
		public T GetComponentInChildren<T>()
		{
			T[] a = GetComponentsInChildren<T>(false);
			return a.Length > 0 ? a[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var l = new List<T>();
			if (includeInactive || activeInHierarchy) Gather(this, includeInactive, l);
			return l.ToArray();
		}
		static void Gather<T>(GameObject g, bool inc, List<T> l)
		{
			foreach (Component c in g.comps) if (c is T t) l.Add(t);
			foreach (Transform ch in g.tr.children) if (inc || ch.go.self) Gather(ch.go, inc, l);
		}

		public void SendMessage(string methodName) { Send(methodName, null, false); }
		public void SendMessage(string methodName, object value) { Send(methodName, value, true); }
		void Send(string methodName, object value, bool withArg)
		{
			if (destroyed || !activeInHierarchy) return;
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour m && !m.destroyed) Player.Call(m, methodName, value, withArg);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				GameObject g = Player.Find(name.TrimStart('/'));
				return g is not null && g.activeInHierarchy ? g : null;
			}
			foreach (GameObject g in Player.objects)
				if (g.name == name && g.Live) return g;
			return null;
		}

		internal void Collect(List<GameObject> l)
		{
			l.Add(this);
			foreach (Transform c in tr.children) c.go.Collect(l);
		}

		internal void Kill()
		{
			if (destroyed || dying) return;
			var l = new List<GameObject>();
			Collect(l);
			foreach (GameObject g in l) g.dying = true;
			foreach (GameObject g in l) if (g.Live) Player.Deactivate(g);
			foreach (GameObject g in l)
				foreach (Component c in g.comps.ToArray())
					if (c is MonoBehaviour m && m.awoken) Player.Call(m, "OnDestroy");
			tr.Detach();
			foreach (GameObject g in l)
			{
				g.destroyed = true;
				foreach (Component c in g.comps)
				{
					c.destroyed = true;
					if (c is MonoBehaviour m) Player.StopCoroutines(m, x => true);
				}
			}
			Player.objects.RemoveAll(o => o.destroyed);
		}

		internal void RemoveComponent(Component c)
		{
			if (c is MonoBehaviour m)
			{
				if (m.awoken && m.en && Live) Player.Call(m, "OnDisable");
				if (m.awoken) Player.Call(m, "OnDestroy");
				Player.StopCoroutines(m, x => true);
			}
			comps.Remove(c);
			c.destroyed = true;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform par;
		internal readonly List<Transform> children = new List<Transform>();
		internal Transform() { }

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 position
		{
			// World position only sums local positions up the parent chain, so a parent's scale
			// has no effect. Unity's position also applies each parent's scale and rotation.
			get { return par is null ? localPosition : par.position + localPosition; }
			set { localPosition = par is null ? value : value - par.position; }
		}
		public Transform parent { get { return par; } set { SetParent(value); } }
		public Transform root { get { Transform t = this; while (t.par is not null) t = t.par; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform parent) { SetParent(parent, true); }
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (ReferenceEquals(parent, par) || (parent is not null && parent.destroyed)) return;
			Vector3 w = position;
			Player.Change(go, () => { Detach(); if (parent is not null) Attach(parent); if (worldPositionStays) position = w; });
		}
		internal void Detach() { if (par is not null) par.children.Remove(this); par = null; }
		internal void Attach(Transform p) { par = p; p.children.Add(this); }

		public Transform FindChild(string name) { return Find(name); }
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.go.name == part) { next = c; break; }
				if (next is null)
				{
					// A missing path part is created as a new child, so Find returns null only for
					// names ending in (Clone) or under a destroyed object. Unity's Transform.Find
					// returns null for any missing child.
					if (part.EndsWith("(Clone)") || go.destroyed) return null;
					next = new GameObject(part).transform;
					next.SetParent(t, false);
				}
				t = next;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
