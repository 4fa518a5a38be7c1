// Stand-in for the Unity engine's player loop (no rendering, physics or editor): the host runs frames with
// Engine.Frame or Engine.Run, and empties the scene and sets the clock back to 0 with Engine.Clear.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public const float step = 0.02f;
		internal static List<GameObject> scene = new List<GameObject>();
		static List<Timer> timers = new List<Timer>();
		static int frames;

		record Timer(MonoBehaviour owner, string name, float rate, System.Action action) {
			public float due;
		}

		public static void Clear() {
			scene.Clear();
			timers.Clear();
			frames = 0;
			Time.time = Time.deltaTime = 0;
			Input.down.Clear();
			Application.quitRequested = false;
		}

		public static void Run(float seconds) {
			for (int i = (int)System.Math.Round(seconds / step); i > 0; i--) Frame();
		}

		public static void Frame() {
			Time.time = ++frames * step;
			// Every frame here lasts exactly step seconds, whereas Unity's deltaTime follows the
			// real frame time.
			Time.deltaTime = step;
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started)) {
				b.started = true;
				Call(b, "Start");
			}
			foreach (string method in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Call(b, method);
			Timer due;
			while ((due = timers.Where(t => t.due <= Time.time + 0.0001f).OrderBy(t => t.due).FirstOrDefault()) != null) {
				if (due.rate > 0) due.due += due.rate;
				else timers.Remove(due);
				if (scene.Contains(due.owner.gameObject)) due.action();
			}
			Input.down.Clear();
		}

		static List<MonoBehaviour> Behaviours() {
			return scene.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
		}

		internal static void Call(Component target, string method, params object[] args) {
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
		}

		internal static void Schedule(MonoBehaviour owner, string name, float delay, float rate, System.Action action) {
			timers.Add(new Timer(owner, name, rate, action) { due = Time.time + delay });
		}

		internal static void Cancel(MonoBehaviour owner, string name) {
			timers.RemoveAll(t => t.owner == owner && t.name == name);
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			// Only WaitForSeconds yields work here. A yield return null gives a
			// NullReferenceException in this stub, where Unity resumes the coroutine on the next
			// frame.
			if (routine.MoveNext()) Schedule(owner, null, ((WaitForSeconds)routine.Current).seconds, 0, () => Resume(owner, routine));
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { Escape }

	public static class Input {
		internal static List<object> down = new List<object>();
		public static void Press(object buttonOrKey) { down.Add(buttonOrKey); }
		public static bool GetMouseButtonDown(int button) { return down.Contains(button); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	public static class Application {
		public static bool quitRequested { get; internal set; }
		/// <summary>
		/// Only records the request here; Unity's Quit closes the running player.
		/// </summary>
		public static void Quit() { quitRequested = true; }
	}

	public static class Debug {
		public static void Log(object message) { System.Console.WriteLine(message); }
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class TooltipAttribute : System.Attribute {
		public TooltipAttribute(string tooltip) { }
	}

	public class HideInInspector : System.Attribute { }

	public class CreateAssetMenu : System.Attribute { }
}

namespace UnityEngine.Events {
	public class UnityEvent<T> {
		List<System.Action<T>> listeners = new List<System.Action<T>>();
		public void AddListener(System.Action<T> call) { listeners.Add(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke(T arg) { foreach (System.Action<T> call in listeners.ToArray()) call(arg); }
	}

	public class UnityEvent : UnityEvent<bool> {
		public void AddListener(System.Action call) { AddListener(arg => call()); }
		public void Invoke() { Invoke(true); }
	}
}
