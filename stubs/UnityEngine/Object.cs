// A plain stand-in for the Unity engine: objects, components and the hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		string objectName;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return o != null;
		}

		public override bool Equals(object other) {
			return this == other as Object;
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		/// <summary>
		/// Destruction happens at once here, unlike Unity, which destroys at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj == null) {
				return;
			}
			GameObject go = obj as GameObject;
			if (go == null) {
				obj.destroyed = true;
				return;
			}
			if (go.transform.parent != null) {
				go.transform.parent.children.Remove(go.transform);
			}
			go.DestroyTree();
		}

		public static Object Instantiate(Object original) {
			GameObject copy = ((GameObject)original).Copy();
			copy.name = original.name + "(Clone)";
			// The copy is always made active here, unlike Unity, where a copy of an inactive
			// object stays inactive.
			copy.active = true;
			return copy;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					if (!t.gameObject.active) {
						return false;
					}
				}
				return !destroyed;
			}
		}

		internal void DestroyTree() {
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.DestroyTree();
			}
			foreach (Component c in components) {
				c.destroyed = true;
			}
			destroyed = true;
			Engine.objects.Remove(this);
		}

		internal GameObject Copy() {
			GameObject copy = new GameObject(name);
			copy.active = active;
			copy.tag = tag;
			copy.layer = layer;
			copy.transform.localPosition = transform.position;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components) {
				if (c is Transform) {
					continue;
				}
				Component clone = c.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in transform.children) {
				GameObject childCopy = child.gameObject.Copy();
				childCopy.transform.localPosition = child.localPosition;
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c)) {
					return c;
				}
			}
			return null;
		}

		public Component GetComponent(string type) {
			foreach (Component c in components) {
				for (Type t = c.GetType(); t != null; t = t.BaseType) {
					if (t.Name == type) {
						return c;
					}
				}
			}
			return null;
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public T GetComponentInChildren<T>() where T : Component {
			T own = GetComponent<T>();
			if (own != null) {
				return own;
			}
			foreach (Transform child in transform.children) {
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) {
					return found;
				}
			}
			return null;
		}

		public static GameObject Find(string name) {
			foreach (GameObject go in Engine.objects) {
				if (go.name == name && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.objects) {
				if (go.tag == tag && go.activeInHierarchy) {
					found.Add(go);
				}
			}
			return found.ToArray();
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		internal Component Clone() {
			Component clone = (Component)MemberwiseClone();
			clone.Cloned();
			return clone;
		}

		internal virtual void Cloned() {
		}

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		internal override void Cloned() {
			awoken = false;
			started = false;
		}

		public void SendMessage(string methodName) {
			SendMessage(methodName, null);
		}

		public void SendMessage(string methodName, object value) {
			foreach (Component c in gameObject.components.ToArray()) {
				MonoBehaviour script = c as MonoBehaviour;
				if (script != null) {
					Engine.Call(script, methodName, value);
				}
			}
		}
	}

	public class Transform : Component, IEnumerable {
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
				position = world;
			}
		}

		public Vector3 position {
			// The parent's position is simply added here, ignoring the parent's scale, unlike
			// Unity, which scales the local position by it.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		internal Vector3 lossyScale {
			get {
				Vector3 s = localScale;
				for (Transform t = parentTransform; t != null; t = t.parentTransform) {
					s = new Vector3(s.x * t.localScale.x, s.y * t.localScale.y, s.z * t.localScale.z);
				}
				return s;
			}
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public Transform Find(string name) {
			foreach (Transform child in children) {
				if (child.name == name) {
					return child;
				}
			}
			return null;
		}

		public IEnumerator GetEnumerator() {
			return children.ToArray().GetEnumerator();
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute {
		/// <summary>
		/// The type is ignored here, so nothing is added, unlike Unity, which adds the required
		/// component.
		/// </summary>
		public RequireComponent(Type type) {
		}
	}
}
