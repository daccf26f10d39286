// The engine's stand-in: colliders and rigidbodies that keep their settings, and a physics world with nothing to hit.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class CapsuleCollider : Collider
	{
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
	}

	// Keeps its motion state; a force acts through the mass for one physics step and changes the
	// velocities at once, the body itself is not moved.
	public class Rigidbody : Component
	{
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

	// No shapes are simulated; the layer pairs set to ignore each other are kept.
	public static class Physics
	{
		static readonly HashSet<int> s_IgnoredPairs = new HashSet<int>();

		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			if (layer1 < 0 || layer1 > 31 || layer2 < 0 || layer2 > 31)
			{
				Debug.LogError("layer numbers must be between 0 and 31");
				return;
			}
			s_IgnoredPairs.Add(System.Math.Min(layer1, layer2) * 32 + System.Math.Max(layer1, layer2));
		}
	}
}
