/*
 * Shrinks a prepared mesh explosion by keeping only a share of its front triangles, given by the
 * FragmentPercentage of the scene's MeshSimplifier. simplify keeps every divInt-th triangle's
 * normal and centroid. It copies each kept triangle's block of six consecutive vertices, with
 * whichever normal, tangent, UV and colour channels the source mesh has. It builds a new Mesh from
 * these and writes the reduced data back into the preparation.
 */
using System;
using UnityEngine;

public class MeshSimplifier : MonoBehaviour
{
	private static MeshSimplifier _instance;

	[Range(1, 100)] public float FragmentPercentage = 100;

	/// <summary>
	/// Looks up the scene's MeshSimplifier once and caches it. With none in the scene it yields 1,
	/// which makes simplify a no-op.
	/// </summary>
	private static float div
	{
		get
		{
			if (!_instance)
				_instance = FindObjectOfType<MeshSimplifier>();

			if (_instance)
				return _instance.FragmentPercentage / 100f;

			return 1;
		}
	}

	public static MeshExploder.MeshExplosionPreparation simplify(MeshExploder.MeshExplosionPreparation prep)
	{
		// Covers both 100% and the case where no MeshSimplifier exists.
		if (div == 1)
			return prep;

		var newTotalFrontTriangles = (int) (prep.totalFrontTriangles * div);
		// The stride is truncated. At 25%, divInt is 4, so 100 triangles keep 0, 4, 8 … 96 (25 in
		// all). At 30%, 1/0.3 truncates to 3, so 30 triangles are kept: 0, 3 … 87.
		var divInt = (int) (1 / div);

		var newTriangleNormals = new Vector3[newTotalFrontTriangles];
		var newTriangleCentroids = new Vector3[newTotalFrontTriangles];

		var mesh = prep.startMesh;
		var vertices = mesh.vertices;
		var triangles = mesh.triangles;
		var normals = mesh.normals;
		var tangents = mesh.tangents;
		var uv = mesh.uv;
		var uv2 = mesh.uv2;
		var colors = mesh.colors;

		// Six vertex and index slots per kept triangle.
		var newN = newTotalFrontTriangles * 3 * 2;

		var newVertices = new Vector3[newN];
		var newTriangles = new int[newN];
		// Channels missing from the source stay null, so they are skipped in the loop and never
		// assigned.
		var newNormals = (normals == null || normals.Length == 0) ? null : new Vector3[newN];
		var newTangents = (tangents == null || tangents.Length == 0) ? null : new Vector4[newN];
		var newUv = (uv == null || uv.Length == 0) ? null : new Vector2[newN];
		var newUv2 = (uv2 == null || uv2.Length == 0) ? null : new Vector2[newN];
		var newColors = (colors == null || colors.Length == 0) ? null : new Color[newN];

		for (int i = 0; i < newTotalFrontTriangles; i++)
		{
			newTriangleNormals[i] = prep.triangleNormals[i * divInt];
			newTriangleCentroids[i] = prep.triangleCentroids[i * divInt];

			for (int n = 0; n < 6; n++)
			{
				var ni = 6 * i + n;
				// Source index of the same slot in the kept triangle's six-vertex block.
				var ti = 6 * i * divInt + n;

				newVertices[ni] = vertices[ti];
				newTriangles[ni] = triangles[ni];

				if (newNormals != null)
					newNormals[ni] = normals[ti];

				if (newTangents != null)
					newTangents[ni] = tangents[ti];

				if (newUv != null)
					newUv[ni] = uv[ti];

				if (newUv2 != null)
					newUv2[ni] = uv2[ti];

				if (newColors != null)
					newColors[ni] = colors[ti];
			}
		}

		var n_mesh = new Mesh();
		n_mesh.vertices = newVertices;
		n_mesh.triangles = newTriangles;
		if (newNormals != null) n_mesh.normals = newNormals;
		if (newTangents != null) n_mesh.tangents = newTangents;
		if (newUv != null) n_mesh.uv = newUv;
		if (newUv2 != null) n_mesh.uv2 = newUv2;
		if (newColors != null) n_mesh.colors = newColors;
		
		prep.triangleNormals = newTriangleNormals;
		prep.triangleCentroids = newTriangleCentroids;
		prep.totalFrontTriangles = newTotalFrontTriangles;
		prep.startMesh = n_mesh;

		return prep;
	}
}
