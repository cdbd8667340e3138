// Stand-in for the MeshExploder asset (an asset-store mesh explosion effect), compiled with the
// game's scripts as Unity compiles an asset's scripts. Its explosion prepares the object's mesh as
// the asset does, passes the preparation through the game's MeshSimplifier and logs what it would
// throw. It renders nothing and throws no fragments.
using UnityEngine;

public class MeshExploder : MonoBehaviour
{
	public class MeshExplosionPreparation
	{
		public Mesh startMesh;
		public int totalFrontTriangles;
		public Vector3[] triangleNormals;
		public Vector3[] triangleCentroids;
	}

	/// <summary>The mesh of the last explosion's fragments, as the simplifier left it.</summary>
	Mesh explosionMesh;

	/// <summary>Explodes the object's mesh: one fragment for each triangle the simplifier keeps.</summary>
	public void Explode()
	{
		var prep = MeshSimplifier.simplify(Prepare(GetComponent<MeshFilter>().mesh));
		explosionMesh = prep.startMesh;
		Debug.Log("MeshExploder " + name + ": " + prep.totalFrontTriangles + " fragments, mesh of " + explosionMesh.vertices.Length + " vertices");
	}

	/// <summary>
	/// Six vertex slots for each triangle, its front face then its back face, numbered in order,
	/// with one normal and one centroid for each triangle.
	/// </summary>
	static MeshExplosionPreparation Prepare(Mesh source)
	{
		var tris = source.triangles;
		int count = tris.Length / 3;
		bool hasNormals = source.normals.Length > 0, hasUv = source.uv.Length > 0;
		var mesh = new Mesh { vertices = new Vector3[count * 6], triangles = new int[count * 6] };
		if (hasNormals) mesh.normals = new Vector3[count * 6];
		if (hasUv) mesh.uv = new Vector2[count * 6];
		var prep = new MeshExplosionPreparation { startMesh = mesh, totalFrontTriangles = count,
			triangleNormals = new Vector3[count], triangleCentroids = new Vector3[count] };

		for (int i = 0; i < count; i++)
		{
			Vector3 a = source.vertices[tris[3 * i]], b = source.vertices[tris[3 * i + 1]], c = source.vertices[tris[3 * i + 2]];
			prep.triangleNormals[i] = Vector3.Cross(b - a, c - a).normalized;
			prep.triangleCentroids[i] = (a + b + c) / 3f;

			for (int n = 0; n < 6; n++)
			{
				// The back face takes the corners the other way round.
				int corner = tris[3 * i + (n < 3 ? n : 5 - n)], slot = 6 * i + n;
				mesh.vertices[slot] = source.vertices[corner];
				mesh.triangles[slot] = slot;
				if (hasNormals) mesh.normals[slot] = n < 3 ? source.normals[corner] : -source.normals[corner];
				if (hasUv) mesh.uv[slot] = source.uv[corner];
			}
		}
		return prep;
	}
}
