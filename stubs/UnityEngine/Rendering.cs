// Stand-in for the Unity engine's meshes, materials and 2D physics shapes: plain holders of what
// the game sets. Nothing is drawn; Host.cs tests the boxes for overlaps.
namespace UnityEngine
{
	public class Material : Object
	{
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public int[] triangles;
		public Vector2[] uv;

		public void MarkDynamic()
		{
		}

		public void Clear()
		{
			vertices = null;
			triangles = null;
			uv = null;
		}

		public void Optimize()
		{
		}

		public void RecalculateNormals()
		{
		}

		public void RecalculateBounds()
		{
		}
	}

	public class MeshRenderer : Component
	{
		public Material sharedMaterial;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class Collision2D
	{
		// The other object.
		public GameObject gameObject;
	}

	// A box of the given size centred on its object and turned with it.
	public class BoxCollider2D : Component
	{
		public Vector2 size = new Vector2(1, 1);

		internal bool Overlaps(BoxCollider2D other)
		{
			Vector3[] axes = { Axis(1, 0), Axis(0, 1), other.Axis(1, 0), other.Axis(0, 1) };
			Vector3 d = other.transform.position - transform.position;
			d.z = 0;
			foreach (Vector3 axis in axes)
			{
				if (System.Math.Abs(Vector3.Dot(d, axis)) > Extent(axis) + other.Extent(axis))
				{
					return false;
				}
			}
			return true;
		}

		private Vector3 Axis(float x, float y)
		{
			return transform.rotation * new Vector3(x, y, 0);
		}

		private float Extent(Vector3 axis)
		{
			return System.Math.Abs(Vector3.Dot(Axis(size.x / 2, 0), axis)) + System.Math.Abs(Vector3.Dot(Axis(0, size.y / 2), axis));
		}
	}
}
