// Stand-in for the game engine's UnityEngine API (console, simulated time): Object (fake null, Destroy, Instantiate, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		// A destroyed Object compares equal to null and converts to false.
		public static implicit operator bool(Object o)
		{
			return o is not null && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return o is Object b ? this == b : o is null && destroyed;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		internal Object CloneRaw()
		{
			return (Object)MemberwiseClone();
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (obj && !Runner.pendingDestroy.Contains(obj))
				Runner.pendingDestroy.Add(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			Runner.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			// Any GameObject is marked, child or root, unlike Unity, which warns that
			// DontDestroyOnLoad only works for root GameObjects or components on them.
			if (g is not null)
				g.dontDestroy = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		// Components (or GameObjects) on active objects in the scene; the array's runtime type is the asked type.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject g in Runner.objects)
			{
				if (g.destroyed || !g.activeInHierarchy)
					continue;
				if (type == typeof(GameObject))
					list.Add(g);
				else
					foreach (Component c in g.components)
						if (!c.destroyed && type.IsInstanceOfType(c))
							list.Add(c);
			}
			Object[] result = (Object[])Array.CreateInstance(type, list.Count);
			list.CopyTo(result);
			return result;
		}

		public static Object Instantiate(Object original)
		{
			return Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, true, position, rotation);
		}

		// Copies a GameObject hierarchy with its components; references inside it point at the copies.
		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (!original)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src is null)
			{
				Object copy = original.CloneRaw();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> made = new List<Component>();
			GameObject root = CloneTree(src, null, map, made);
			foreach (Component c in made)
				RemapFields(c, map, 0);
			root.name = src.name + "(Clone)";
			Transform t = root.transform;
			t.localPosition = place ? position : src.transform.position;
			t.localRotation = place ? rotation : src.transform.rotation;
			if (root.activeInHierarchy)
				Runner.Activated(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject g = new GameObject(src.name);
			g.tag = src.tag;
			g.layer = src.layer;
			g.active = src.active;
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.CopyLocal(src.transform, parent);
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				// MemberwiseClone copies every field, private and NonSerialized ones included,
				// unlike Unity's Instantiate, which copies only serialized fields and leaves the
				// rest at their initial values.
				Component k = (Component)c.CloneRaw();
				k.Bind(g);
				map[c] = k;
				made.Add(k);
			}
			foreach (Transform child in src.transform.children)
				CloneTree(child.gameObject, g.transform, map, made);
			return g;
		}

		// As the engine's serializer does for a new script: null public fields of serializable kinds start as "",
		// empty arrays and lists, or new instances of the game's serializable classes.
		internal static void InitSerialized(object target, Type stop, int depth)
		{
			// Only public fields are filled here, unlike Unity's serializer, which also fills
			// private fields marked SerializeField.
			for (Type k = target.GetType(); k != null && k != stop; k = k.BaseType)
				foreach (FieldInfo f in k.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public))
				{
					Type t = f.FieldType;
					if (t.IsValueType || f.IsInitOnly || f.GetValue(target) != null)
						continue;
					object v = null;
					if (t == typeof(string))
						v = "";
					else if (t.IsArray && t.GetArrayRank() == 1)
						v = Array.CreateInstance(t.GetElementType(), 0);
					else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
						v = Activator.CreateInstance(t);
					else if (depth < 4 && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
						&& t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && t.GetConstructor(Type.EmptyTypes) != null)
					{
						// Nested serializable classes are created only to depth 4 here, while
						// Unity's serializer goes down to a depth limit of 10.
						v = Activator.CreateInstance(t);
						InitSerialized(v, typeof(object), depth + 1);
					}
					if (v != null)
						f.SetValue(target, v);
				}
		}

		const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static void RemapFields(object target, Dictionary<Object, Object> map, int depth)
		{
			for (Type k = target.GetType(); k != null && k != typeof(Object); k = k.BaseType)
				foreach (FieldInfo f in k.GetFields(Fields))
				{
					Type ft = f.FieldType;
					if (ft.IsPrimitive || ft.IsEnum || ft == typeof(string))
						continue;
					object v = f.GetValue(target);
					object r = Remap(v, map, depth);
					if (!ReferenceEquals(v, r))
						f.SetValue(target, r);
				}
		}

		// Objects in the copied hierarchy map to their copies; arrays, lists and the game's serializable classes are copied;
		// delegates (events) are not carried over.
		static object Remap(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v is null)
				return null;
			if (v is Object o)
				return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Delegate)
				return null;
			Type t = v.GetType();
			if (v is Array a && a.Rank == 1)
			{
				Array b = (Array)a.Clone();
				if (!t.GetElementType().IsValueType)
					for (int i = 0; i < b.Length; i++)
						b.SetValue(Remap(b.GetValue(i), map, depth), i);
				return b;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v)
					n.Add(Remap(x, map, depth));
				return n;
			}
			if (depth < 8 && !t.IsValueType && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
			{
				object c = memberwise.Invoke(v, null);
				RemapFields(c, map, depth + 1);
				return c;
			}
			return v;
		}
	}
}
