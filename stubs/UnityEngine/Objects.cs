// Stand-in for the Unity engine's scene objects: Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour and the components the game's scripts use (GUITexture, GUIText,
// Renderer, Material, Light, Camera, Rigidbody). Plain C# bookkeeping, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool IsNull(Object o) { return ((object)o) == null || o.destroyed; }
		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Clones the object's whole hierarchy with its components; references between
		/// them point at the clones.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			GameObject copy = source.CloneTree(null, map);
			foreach (object o in map.Values)
			{
				var component = o as Component;
				if (component == null) continue;
				for (Type t = component.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(component);
						if (value is Object && map.ContainsKey(value)) f.SetValue(component, map[value]);
					}
			}
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return original is GameObject ? (Object)copy : (Object)map[original];
		}

		/// <summary>Removes the object at the end of the frame, as Unity does.</summary>
		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (!IsNull(go)) Engine.destroyQueue.Add(go);
		}
	}

	public class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();
		bool activeSelfValue = true;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get { return activeSelfValue && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } }
		public void SetActive(bool value) { activeSelfValue = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() where T : Component { return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray(); }
		internal List<Component> Components { get { return components; } }

		/// <summary>Calls the named method on each of the object's scripts, passing value when the
		/// method takes one argument.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) Engine.Call(c, methodName, value);
		}

		/// <summary>An active object by name, or by a "parent/child" path.</summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject go in Engine.objects)
			{
				if (go.destroyed || go.name != path[path.Length - 1] || !go.activeInHierarchy) continue;
				Transform t = go.transform;
				int i = path.Length - 2;
				while (i >= 0 && t.parent != null && t.parent.name == path[i]) { t = t.parent; i--; }
				if (i < 0) return go;
			}
			return null;
		}

		internal GameObject CloneTree(Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(name);
			copy.activeSelfValue = activeSelfValue;
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			if (parent != null) copy.transform.SetParent(parent);
			copy.transform.localPosition = transform.localPosition;
			foreach (Component c in components)
			{
				if (c is Transform) continue;
				Component cc = c.Clone();
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.CloneTree(copy.transform, map);
			return copy;
		}

		internal void MarkDestroyed()
		{
			destroyed = true;
			foreach (Transform child in transform.children) child.gameObject.MarkDestroyed();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		internal virtual Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Transform : Component
	{
		Transform parentValue;
		Quaternion rotationValue = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		/// <summary>The parent's position plus the local position scaled by the parent's scale
		/// (the parent's rotation is not applied).</summary>
		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.position + Scale(localPosition, parentValue.lossyScale, false); }
			set { localPosition = parentValue == null ? value : Scale(value - parentValue.position, parentValue.lossyScale, true); }
		}

		public Vector3 lossyScale
		{
			get { return parentValue == null ? localScale : Scale(localScale, parentValue.lossyScale, false); }
		}

		static Vector3 Scale(Vector3 v, Vector3 s, bool divide)
		{
			return divide ? new Vector3(v.x / s.x, v.y / s.y, v.z / s.z) : new Vector3(v.x * s.x, v.y * s.y, v.z * s.z);
		}

		/// <summary>Normalised on every assignment, as in Unity.</summary>
		public Quaternion rotation
		{
			get { return rotationValue; }
			set { rotationValue = value.normalized; }
		}

		/// <summary>Setting the parent keeps the world position, as in Unity.</summary>
		public Transform parent
		{
			get { return parentValue; }
			set { Vector3 p = position; SetParent(value); position = p; }
		}

		internal void SetParent(Transform value)
		{
			if (parentValue != null) parentValue.children.Remove(this);
			parentValue = value;
			if (value != null) value.children.Add(this);
		}

		/// <summary>A child by name, or by a "child/grandchild" path, active or not.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (!c.gameObject.destroyed && c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public void Rotate(float x, float y, float z) { rotation = rotationValue * Quaternion.Euler(x, y, z); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal List<IEnumerator> coroutines = new List<IEnumerator>();

		/// <summary>Runs the routine up to its first yield now, then one step a frame.</summary>
		public object StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) coroutines.Add(routine);
			return null;
		}

		internal override Component Clone()
		{
			var c = (MonoBehaviour)base.Clone();
			c.started = false;
			c.coroutines = new List<IEnumerator>();
			return c;
		}
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Texture mainTexture;
		public Material(string name) { this.name = name; }
		internal Material Copy() { return (Material)MemberwiseClone(); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material materialValue;
		bool ownMaterial;

		/// <summary>As in Unity, reading material gives this renderer its own copy of a shared
		/// material, so changing it changes no other renderer.</summary>
		public Material material
		{
			get
			{
				if (materialValue != null && !ownMaterial) { materialValue = materialValue.Copy(); ownMaterial = true; }
				return materialValue;
			}
			set { materialValue = value; ownMaterial = false; }
		}

		internal override Component Clone()
		{
			var c = (Renderer)base.Clone();
			c.ownMaterial = false;
			return c;
		}
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class GUIStyle { }

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public LightShadows shadows;
	}

	public class Rigidbody : Component
	{
		public Vector3 position { get { return transform.position; } }
	}

	public class Collider : Component { }

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					var c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.activeInHierarchy) return c;
				}
				return null;
			}
		}

		/// <summary>A ray straight down through the point of the ground that this camera's
		/// position and orthographicSize map the screen pixel to.</summary>
		public Ray ScreenPointToRay(Vector3 pixel)
		{
			Vector3 p = transform.position;
			float halfHeight = orthographicSize, halfWidth = orthographicSize * Screen.width / Screen.height;
			var origin = new Vector3(p.x + (pixel.x / Screen.width - 0.5f) * 2 * halfWidth, p.y, p.z + (pixel.y / Screen.height - 0.5f) * 2 * halfHeight);
			return new Ray(origin, new Vector3(0, -1, 0));
		}
	}
}
