// Stand-in for Unity's engine (UnityEngine): colliders as spheres of radius 0.5, rays, rigidbodies that
// move each frame and report what they strike, and the camera.
using System;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A sphere of radius 0.5 at its object's position while enabled and the object active.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class CharacterController : Collider { }

	public enum RigidbodyConstraints { FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public Vector3 velocity;

		/// <summary>One physics step of a force on a mass of 1.</summary>
		public void AddForce(Vector3 force) => velocity += force * 0.02f;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public static class LayerMask
	{
		public static int NameToLayer(string layerName) => layerName == "Default" ? 0 : layerName == "Ignore Raycast" ? 2 : -1;
	}

	public static class Physics
	{
		const float Radius = 0.5f;

		/// <summary>The nearest sphere the ray enters, skipping the "Ignore Raycast" layer and spheres that
		/// hold the ray's origin. Of two spheres entered at the same distance the one added last counts.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Enter(ray.origin, ray.direction, float.PositiveInfinity, null, true, out hitInfo);

		static bool Enter(Vector3 origin, Vector3 direction, float maxDistance, GameObject mover, bool skipIgnoreRaycast, out RaycastHit hitInfo)
		{
			hitInfo = default;
			float best = maxDistance;
			foreach (var o in Engine.objects.Where(o => o.activeSelf && o != mover && !(skipIgnoreRaycast && o.layer == 2)))
			{
				var collider = o.components.OfType<Collider>().FirstOrDefault(c => c.enabled);
				if (collider == null)
					continue;
				var m = origin - o.transform.position;
				float b = Vector3.Dot(m, direction), c = Vector3.Dot(m, m) - Radius * Radius, disc = b * b - c;
				if (c <= 0 || disc < 0)
					continue;
				float t = -b - (float)Math.Sqrt(disc);
				if (t >= 0 && t <= best)
				{
					best = t;
					hitInfo = new RaycastHit { point = origin + direction * t, collider = collider };
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>Moves each non-kinematic rigidbody of an active object by its velocity; where the path
		/// meets another collider it stops there and both objects get OnCollisionEnter.</summary>
		internal static void Move(float dt)
		{
			foreach (var body in Engine.objects.Where(o => o.activeSelf).Select(o => o.rigidbody).Where(r => r != null && !r.isKinematic).ToList())
			{
				var step = body.velocity * dt;
				float length = step.magnitude;
				if (length == 0)
					continue;
				if (!Enter(body.transform.position, step / length, length, body.gameObject, false, out var hit))
				{
					body.transform.position += step;
					continue;
				}
				body.transform.position = hit.point;
				body.velocity = Vector3.zero;
				foreach (var b in body.gameObject.components.OfType<MonoBehaviour>().ToList())
					b.Call("OnCollisionEnter", new Collision { gameObject = hit.collider.gameObject });
				foreach (var b in hit.collider.gameObject.components.OfType<MonoBehaviour>().ToList())
					b.Call("OnCollisionEnter", new Collision { gameObject = body.gameObject });
			}
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main => Engine.objects.Where(o => o.activeSelf && o.tag == "MainCamera")
			.Select(o => o.camera).FirstOrDefault(c => c != null && c.enabled);

		/// <summary>The ray from the camera through a viewport point (0..1 each way) of the screen.</summary>
		public Ray ViewportPointToRay(Vector3 position)
		{
			float tanY = (float)Math.Tan(fieldOfView * Math.PI / 360), tanX = tanY * Screen.width / Screen.height;
			var local = new Vector3((2 * position.x - 1) * tanX, (2 * position.y - 1) * tanY, 1);
			return new Ray(transform.position, transform.TransformDirection(local));
		}
	}
}
