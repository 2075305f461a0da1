// Stand-in for Unity's scene objects (Object, GameObject, Component, Behaviour, MonoBehaviour):
// a plain in-process scene graph whose lifecycle Host drives as the Unity player does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name;
		public virtual string name { get { return _name; } set { _name = value; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		// Removes a game object and its children.
		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null) Host.DestroyTree(go.transform);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] found = FindObjectsOfType<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Host.objects)
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T) found.Add((T)(object)c);
			return found.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return Cloner.Instantiate(original);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		readonly Transform _transform;
		bool _activeSelf = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			Attach(_transform);
			Host.objects.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && _activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			Host.Register(c);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			// As Unity's serialiser does, fields of serialisable classes are never left null.
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.GetValue(c) == null && f.FieldType.IsSerializable && f.FieldType.IsClass && !f.FieldType.IsArray
					&& f.FieldType != typeof(string) && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
					f.SetValue(c, Activator.CreateInstance(f.FieldType));
			Attach(c);
			Host.Added(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T) return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T) found.Add((T)(object)c);
			return found.ToArray();
		}

		/// <summary>
		/// The whole name is compared here, so a name holding slashes matches only an object named
		/// that way; Unity reads slashes as a path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.objects)
				if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			bool parentActive = _transform.parent == null || _transform.parent.gameObject.activeInHierarchy;
			_activeSelf = value;
			if (Host.loaded && parentActive && !destroyed) Host.ActiveChanged(_transform, value);
		}

		// Calls the method on every behaviour of this object, whatever its access, with or without
		// its one parameter.
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && Host.Call(b, methodName, value)) received = true;
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public bool CompareTag(string value) { return go.tag == value; }
		public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (b == null || !Host.loaded || !go.activeInHierarchy) return;
				if (value) Host.Enable(b); else Host.Disable(b, false);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, onEnabled, started;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartRoutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = Host.Find(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
			return Host.StartRoutine(this, (IEnumerator)m.Invoke(this, args), methodName);
		}

		public void StopCoroutine(string methodName) { Host.StopRoutines(this, methodName); }
		public void StopAllCoroutines() { Host.StopRoutines(this, null); }
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal string name;
		internal bool done;
		internal double resumeAt;
		internal int yieldFrame;
		internal Coroutine waitFor;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Instantiate: deep copy of an object and its children; component fields that point inside the
	// copied tree point at the copies, as Unity's serialised copy does.
	static class Cloner
	{
		static readonly object Keep = new object();

		internal static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			GameObject copy = CopyTree(source.transform, null, map, sources);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			copy.transform.localRotation = source.transform.rotation;
			foreach (Component c in sources)
				CopyFields(c, (Component)map[c], map);
			if (Host.loaded && copy.activeInHierarchy) Host.ActiveChanged(copy.transform, true);
			return (T)map[original];
		}

		static GameObject CopyTree(Transform t, Transform parent, Dictionary<object, object> map, List<Component> sources)
		{
			GameObject go = new GameObject(t.gameObject.name);
			go.tag = t.gameObject.tag;
			go.layer = t.gameObject.layer;
			if (!t.gameObject.activeSelf) go.SetActive(false);
			map[t.gameObject] = go;
			map[t] = go.transform;
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = t.localPosition;
			go.transform.localRotation = t.localRotation;
			go.transform.localScale = t.localScale;
			foreach (Component c in t.gameObject.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = go;
				go.components.Add(copy);
				Host.Register(copy);
				map[c] = copy;
				sources.Add(c);
			}
			for (int i = 0; i < t.childCount; i++)
				CopyTree(t.GetChild(i), go.transform, map, sources);
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					object v = Remap(f.GetValue(from), map);
					if (v != Keep) f.SetValue(to, v);
				}
			}
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			// Delegate fields are copied here with their targets moved into the copied tree, and
			// further down a dictionary or any other serialisable or compiler-generated object is
			// cloned field by field; Unity's serialised copy skips delegates and dictionaries,
			// leaving such a field as the new component's constructor set it.
			Delegate d = v as Delegate;
			if (d != null)
			{
				Delegate result = null;
				foreach (Delegate part in d.GetInvocationList())
				{
					object target = part.Target == null ? null : Remap(part.Target, map);
					result = Delegate.Combine(result, target == part.Target ? part : Delegate.CreateDelegate(part.GetType(), target, part.Method));
				}
				return result;
			}
			Array array = v as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			Type type = v.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)v) copy.Add(Remap(item, map));
				return copy;
			}
			bool closure = type.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false);
			// Keep leaves the copy's field as the constructor run by Activator.CreateInstance set
			// it, which is what Unity gives a field whose type it cannot serialise.
			if (!type.IsValueType && !type.IsSerializable && !closure) return Keep;
			if (map.TryGetValue(v, out mapped)) return mapped;
			object clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
			map[v] = clone;
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				object fv = Remap(f.GetValue(v), map);
				if (fv != Keep) f.SetValue(clone, fv);
			}
			return clone;
		}
	}
}
