// Stand-in for the Unity engine's camera and physics: rays from the screen, ray casts against sphere
// and box colliders, and rigid bodies that keep their velocity. There are no collisions and no
// gravity: the host sends OnTriggerEnter and OnCollisionEnter as the physics engine would.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return (Camera)Engine.Find(typeof(Camera)).FirstOrDefault(c => ((Camera)c).enabled && c.gameObject.tag == "MainCamera"); }
		}

		// Half the view's height and width at distance 1 (perspective) or in world units (orthographic).
		float HalfHeight { get { return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 p)
		{
			float nx = (2 * p.x / Screen.width - 1) * HalfHeight * Aspect, ny = (2 * p.y / Screen.height - 1) * HalfHeight;
			Vector3 side = transform.right * nx + transform.up * ny;
			if (orthographic) return new Ray(transform.position + side, transform.forward);
			return new Ray(transform.position, (transform.forward + side).normalized);
		}

		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Ray ray = ScreenPointToRay(p);
			if (orthographic) return ray.origin + ray.direction * p.z;
			return ray.origin + ray.direction * (p.z / Vector3.Dot(ray.direction, transform.forward));
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 d = w - transform.position;
			float depth = Vector3.Dot(d, transform.forward), scale = orthographic ? 1 : depth;
			float nx = Vector3.Dot(d, transform.right) / scale / (HalfHeight * Aspect), ny = Vector3.Dot(d, transform.up) / scale / HalfHeight;
			return new Vector3((nx + 1) / 2 * Screen.width, (ny + 1) / 2 * Screen.height, depth);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Vector3 point;
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider of an active object that the ray meets.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Engine.Find(typeof(Collider)).Cast<Collider>().Where(c => c.enabled))
			{
				float d = c.Meet(ray);
				if (d >= 0 && d < hit.distance) hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
			}
			return hit.collider != null;
		}
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center;
		/// <summary>The distance along the ray to the first point met, or -1.</summary>
		internal abstract float Meet(Ray ray);
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override float Meet(Ray ray)
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			Vector3 o = ray.origin - (transform.position + Vector3.Scale(center, s));
			float b = Vector3.Dot(o, ray.direction), c = Vector3.Dot(o, o) - r * r, disc = b * b - c;
			if (disc < 0) return -1;
			float near = -b - (float)Math.Sqrt(disc);
			return near >= 0 ? near : (c <= 0 ? 0 : -1);
		}
	}

	/// <summary>The box stays aligned with the world's axes.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal override float Meet(Ray ray)
		{
			Vector3 s = transform.lossyScale, mid = transform.position + Vector3.Scale(center, s), half = Vector3.Scale(size, s) / 2;
			float[] o = { ray.origin.x - mid.x, ray.origin.y - mid.y, ray.origin.z - mid.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] h = { Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z) };
			float enter = 0, leave = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-7f) { if (Math.Abs(o[i]) > h[i]) return -1; continue; }
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				enter = Math.Max(enter, Math.Min(t1, t2));
				leave = Math.Min(leave, Math.Max(t1, t2));
			}
			return enter <= leave ? enter : -1;
		}
	}

	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
		public Collision(GameObject other, Vector3 relativeVelocity) { gameObject = other; this.relativeVelocity = relativeVelocity; }
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	/// <summary>Forces change the velocity at once; each fixed step moves a body that is not kinematic by its velocity.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1;
		public bool isKinematic, freezeRotation;

		Vector3 Change(Vector3 f, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: return f * Time.fixedDeltaTime / mass;
				case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
				case ForceMode.Impulse: return f / mass;
				default: return f;
			}
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += Change(force, mode); }
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { angularVelocity += Change(new Vector3(x, y, z), mode); }
	}
}
