// Stand-in for Unity's objects, components and behaviours: a GameObject holds its components in the scene of
// Engine, and a behaviour's messages are called by name, as Unity does.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;

		public static GameObject Instantiate(GameObject original, Transform parent) {
			GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			// Copies only the object's own components, not its children, whereas Unity's
			// Instantiate clones the whole hierarchy.
			foreach (Component c in original.components.Where(c => !(c is Transform))) copy.Attach((Component)c.MemberwiseClone());
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			return copy;
		}

		/// <summary>
		/// Removes at once, where Unity destroys at the end of the frame. A destroyed GameObject's
		/// children also stay in the scene here, unlike in Unity.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj is Component c) {
				c.gameObject.components.Remove(c);
				return;
			}
			((GameObject)obj).transform.parent = null;
			Engine.scene.Remove((GameObject)obj);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = Attach(new Transform());
			Engine.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() { return Attach(new T()); }

		internal T Attach<T>(T component) where T : Component {
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour) Engine.Call(component, "Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>() where T : Component {
			return GetComponent<T>() ?? transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		/// <summary>
		/// A message that no component takes is ignored here, while Unity's SendMessage logs an
		/// error for a missing receiver.
		/// </summary>
		public void SendMessage(string method, object value) {
			foreach (Component c in components.ToArray()) Engine.Call(c, method, value);
		}

		public static GameObject FindWithTag(string tag) { return Engine.scene.FirstOrDefault(o => o.tag == tag); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
	}

	// A child keeps its offset from its parent, without rotation or scale.
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke(string method, float time) { InvokeRepeating(method, time, 0); }

		public void InvokeRepeating(string method, float time, float repeatRate) {
			Engine.Schedule(this, method, time, repeatRate, () => Engine.Call(this, method));
		}

		public void CancelInvoke(string method) { Engine.Cancel(this, method); }

		public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }
	}

	public class ScriptableObject : Object { }
}
