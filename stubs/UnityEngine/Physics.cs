// The engine's stand-in: colliders and rigidbodies that keep their settings, and a physics world whose only
// events are triggers: each physics step, a body's collider that comes into an enabled trigger collider tells the
// scripts of both objects once (OnTriggerEnter); shapes are taken by their world bounding boxes, nothing is pushed.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// The world box the shape takes up; false for a shape without one.
		internal virtual bool WorldBounds(out Bounds bounds) { bounds = default(Bounds); return false; }

		// The world box of a local box about center, half as large as extents each way.
		internal Bounds Box(Vector3 center, Vector3 extents)
		{
			Bounds bounds = new Bounds(transform.TransformPoint(center), Vector3.zero);
			for (int i = 0; i < 8; i++)
				bounds.Encapsulate(transform.TransformPoint(center + Vector3.Scale(extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
			return bounds;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override bool WorldBounds(out Bounds bounds) { bounds = Box(center, size * 0.5f); return true; }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override bool WorldBounds(out Bounds bounds) { bounds = Box(center, Vector3.one * radius); return true; }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;

		internal override bool WorldBounds(out Bounds bounds)
		{
			float half = Mathf.Max(radius, height * 0.5f);
			bounds = Box(center, new Vector3(direction == 0 ? half : radius, direction == 1 ? half : radius, direction == 2 ? half : radius));
			return true;
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
	}

	// Keeps its motion state; a force acts through the mass for one physics step and changes the
	// velocities at once, the body itself is not moved.
	public class Rigidbody : Component
	{
		internal static readonly List<Rigidbody> s_Bodies = new List<Rigidbody>();

		public Rigidbody() { s_Bodies.Add(this); }

		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float maxAngularVelocity = 7f;
		public bool useGravity = true;

		public void AddForce(Vector3 force)
		{
			velocity += force / mass * Time.fixedDeltaTime;
		}

		public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z)); }

		public void AddTorque(Vector3 torque)
		{
			angularVelocity += torque / mass * Time.fixedDeltaTime;
			float m = angularVelocity.magnitude;
			if (m > maxAngularVelocity)
				angularVelocity = angularVelocity / m * maxAngularVelocity;
		}
	}

	// No shapes are moved; the layer pairs set to ignore each other are kept, and meet in no trigger.
	public static class Physics
	{
		static readonly HashSet<int> s_IgnoredPairs = new HashSet<int>();
		static readonly HashSet<KeyValuePair<Collider, Collider>> s_Inside = new HashSet<KeyValuePair<Collider, Collider>>();

		// The physics step, before the scripts' FixedUpdate, on where the frames left the bodies: each collider of a body in
		// the scene against each enabled trigger collider of another object; a pair newly overlapping sends OnTriggerEnter
		// to the scripts of both.
		internal static void Step()
		{
			Rigidbody.s_Bodies.RemoveAll(b => b.m_Destroyed);
			List<Collider> bodies = new List<Collider>();
			foreach (Rigidbody body in Rigidbody.s_Bodies)
				if (body.gameObject.activeInHierarchy && !body.gameObject.isAsset)
					foreach (Collider c in body.gameObject.GetComponents<Collider>())
						if (c.enabled) bodies.Add(c);
			HashSet<KeyValuePair<Collider, Collider>> inside = new HashSet<KeyValuePair<Collider, Collider>>();
			if (bodies.Count > 0)
				foreach (Object o in Scene.FindAll(typeof(Collider)))
				{
					Collider trigger = (Collider)o;
					Bounds area, shape;
					if (!trigger.enabled || !trigger.isTrigger || !trigger.WorldBounds(out area)) continue;
					foreach (Collider c in bodies)
					{
						if (c.gameObject == trigger.gameObject || s_IgnoredPairs.Contains(Pair(c.gameObject.layer, trigger.gameObject.layer))
							|| !c.WorldBounds(out shape) || !Overlap(area, shape)) continue;
						KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(trigger, c);
						inside.Add(pair);
						if (s_Inside.Contains(pair)) continue;
						Messages.Send(trigger.gameObject, "OnTriggerEnter", c);
						Messages.Send(c.gameObject, "OnTriggerEnter", trigger);
					}
				}
			s_Inside.Clear();
			s_Inside.UnionWith(inside);
		}

		static bool Overlap(Bounds a, Bounds b)
		{
			return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;
		}

		// The key of a pair of layers, either way round.
		static int Pair(int layer1, int layer2)
		{
			return System.Math.Min(layer1, layer2) * 32 + System.Math.Max(layer1, layer2);
		}

		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			if (layer1 < 0 || layer1 > 31 || layer2 < 0 || layer2 > 31)
			{
				Debug.LogError("layer numbers must be between 0 and 31");
				return;
			}
			s_IgnoredPairs.Add(Pair(layer1, layer2));
		}
	}
}
