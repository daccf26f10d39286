// The engine's stand-in: colliders and rigidbodies that keep their settings, and a physics world with nothing to hit.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Impulse = 1,
		VelocityChange = 2,
		Acceleration = 5
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
	}

	// Keeps its motion state; forces change the velocities at once, the body itself is not moved.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float maxAngularVelocity = 7f;
		public bool useGravity = true;
		public bool isKinematic;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic)
				return;
			velocity += Change(force, mode);
		}

		public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
		public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z), ForceMode.Force); }

		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			if (isKinematic)
				return;
			angularVelocity += Change(torque, mode);
			float m = angularVelocity.magnitude;
			if (m > maxAngularVelocity)
				angularVelocity = angularVelocity / m * maxAngularVelocity;
		}

		// A force acts for one physics step; an impulse at once; both through the mass.
		Vector3 Change(Vector3 f, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: return f / mass * Time.fixedDeltaTime;
				case ForceMode.Impulse: return f / mass;
				case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
				default: return f;
			}
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	// No shapes are simulated, so a ray or cast never hits anything.
	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		static readonly HashSet<int> s_IgnoredPairs = new HashSet<int>();

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) { return new RaycastHit[0]; }

		public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			if (layer1 < 0 || layer1 > 31 || layer2 < 0 || layer2 > 31)
			{
				Debug.LogError("layer numbers must be between 0 and 31");
				return;
			}
			int key = System.Math.Min(layer1, layer2) * 32 + System.Math.Max(layer1, layer2);
			if (ignore)
				s_IgnoredPairs.Add(key);
			else
				s_IgnoredPairs.Remove(key);
		}

		public static bool GetIgnoreLayerCollision(int layer1, int layer2)
		{
			return s_IgnoredPairs.Contains(System.Math.Min(layer1, layer2) * 32 + System.Math.Max(layer1, layer2));
		}
	}
}
