// Stand-in for Unity's 2D physics and rendering components: they hold their state. The host plays the
// physics engine and sends the contacts through GameObject.SendMessage.
namespace UnityEngine {
	public class Collider2D : Behaviour { public bool isTrigger; }

	public class BoxCollider2D : Collider2D { public Vector2 size = new Vector2(1, 1); }

	public class Rigidbody2D : Component { public bool isKinematic; }

	public class HingeJoint2D : Component { public Vector2 connectedAnchor; }

	public class Collision2D { public Collider2D collider; public ContactPoint2D[] contacts; }

	public struct ContactPoint2D { public Vector2 point, normal; }

	public class SpriteRenderer : Behaviour { }

	public class Animator : Behaviour {
		public string state;
		/// <summary>
		/// Only the name is kept; Unity also applies layer and normalizedTime.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
	}

	public class ParticleSystem : Component {
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
